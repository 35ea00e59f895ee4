using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialogue : MonoBehaviour
{
    public Transform parent;
    public Player player;
    public string npcName;
    /// <summary>
    /// lines, options and audioLines are read with the same index and are filled by
    /// NPCManager.UpdateDialogue.
    /// </summary>
    public string[] lines;
    public bool[] options;
    public AudioSource audios;
    public AudioClip[] audioLines;
    public float textSpeed;
    /// <summary>
    /// Position of the line being shown; StartDialogue resets it to 0.
    /// </summary>
    public int index;
    public Text textcomponent;
    public Text namecomponent;
    public GameObject dialogueBox;
    public GameObject OptionsBox;
    public GameObject AcceptQuest;
    public string yesOption;
    public string noOption;
    public bool shop;
    public bool quest;
    public bool questAccepted;
    public bool questTurnIn;
    public bool Cutscene;
    public string SceneName;
    public Quest q;
    /// <summary>
    /// This NPC's own flag; clicks count only while both it and the player's inDialogue are set.
    /// </summary>
    public bool inDialogue;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Grog").GetComponent<Player>();
        inDialogue = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (player.inDialogue)
        {
            if (inDialogue)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    audios.Stop();
                    // A finished line equals lines[index]; any other text means typing is still
                    // running.
                    if (textcomponent.text == lines[index])
                    {
                        // A finished line with options waits for a button, so clicks do nothing
                        // there.
                        if (!options[index])
                        {
                            NextLine();
                            return;
                        }
                    }
                    else
                    {
                        // Stopping the coroutine ends typing early, so the options box must be
                        // opened here because TypeLine will never reach its own check.
                        StopAllCoroutines();
                        if (options[index])
                        {
                            Cursor.lockState = CursorLockMode.None;
                            player.GetComponentInChildren<MouseLook>().menu = true;
                            OptionsBox.SetActive(true);
                            OptionsBox.GetComponent<DialogueOptions>().CurrentTarget = this;
                            OptionsBox.GetComponent<DialogueOptions>().shop = shop;
                            OptionsBox.GetComponent<DialogueOptions>().quest = quest;
                            OptionsBox.GetComponent<DialogueOptions>().q = q;
                            OptionsBox.GetComponent<DialogueOptions>().sk = gameObject.GetComponent<Shopkeeper>();
                            OptionsBox.GetComponent<DialogueOptions>().button1 = yesOption;
                            OptionsBox.GetComponent<DialogueOptions>().button2 = noOption;
                            OptionsBox.GetComponent<DialogueOptions>().updateOptions();
                        }
                        // With the full line shown, the next click takes the finished-line branch.
                        textcomponent.text = lines[index];
                    }
                }
            }
        }
    }
    
    public void StartDialogue()
    {
        inDialogue = true;
        parent.LookAt(player.transform);
        dialogueBox.SetActive(true);
        OptionsBox.SetActive(false);
        index = 0;
        namecomponent.text = "" + npcName;
        audios.clip = audioLines[index];
        audios.Play();
        // TypeLine appends to the text, so it is emptied first.
        textcomponent.text = "";
        StartCoroutine(TypeLine());
    }

    /// <summary>
    /// Adds one character per textSpeed seconds, e.g. 20 characters at 0.05 take about one second,
    /// then opens the options box if the line is flagged.
    /// </summary>
    IEnumerator TypeLine()
    {
        foreach (char c in lines[index].ToCharArray())
        {
            textcomponent.text += c;
            yield return new WaitForSeconds(textSpeed);
        }
        if (options[index])
        {
            Cursor.lockState = CursorLockMode.None;
            player.GetComponentInChildren<MouseLook>().menu = true;
            OptionsBox.SetActive(true);
            OptionsBox.GetComponent<DialogueOptions>().CurrentTarget = this;
            OptionsBox.GetComponent<DialogueOptions>().shop = shop;
            OptionsBox.GetComponent<DialogueOptions>().quest = quest;
            OptionsBox.GetComponent<DialogueOptions>().q = q;
            OptionsBox.GetComponent<DialogueOptions>().sk = gameObject.GetComponent<Shopkeeper>();
            OptionsBox.GetComponent<DialogueOptions>().button1 = yesOption;
            OptionsBox.GetComponent<DialogueOptions>().button2 = noOption;
            OptionsBox.GetComponent<DialogueOptions>().updateOptions();
        }
    }

    public void NextLine()
    {
        // In turn-in mode the line does not advance; AcceptQuestMenu takes over, and its Accept or
        // Decline clears questTurnIn and calls back here.
        if (questTurnIn)
        {
            Cursor.lockState = CursorLockMode.None;
            player.GetComponentInChildren<MouseLook>().menu = true;
            AcceptQuest.SetActive(true);
            AcceptQuest.GetComponent<AcceptQuestMenu>().currentTarget = gameObject;
            AcceptQuest.GetComponent<AcceptQuestMenu>().updateMenu();
            OptionsBox.GetComponent<DialogueOptions>().parent.SetActive(false);
        }
        else
        {
            textcomponent.text = "";
            // e.g. with 3 lines, index 0 and 1 advance; at index 2 the conversation ends.
            if (index < lines.Length - 1)
            {
                index++;
                // Panels left over from the previous line are hidden before the next one types.
                OptionsBox.SetActive(false);
                AcceptQuest.SetActive(false);
                audios.clip = audioLines[index];
                audios.Play();
                textcomponent.text = string.Empty;
                StartCoroutine(TypeLine());
            }
            else
            {
                // questAccepted is set by QuestMenu.Accept; the conversation moves on only after
                // its last line has been read.
                if (questAccepted)
                {
                    gameObject.GetComponent<NPCManager>().ConvoNum += 1;
                    questAccepted = false;
                    
                }
                GameObject.Find("Grog").GetComponent<Player>().inDialogue = false;
                dialogueBox.SetActive(false);
                AcceptQuest.SetActive(false);
                inDialogue = false;
            }
        }
    }
    
}
