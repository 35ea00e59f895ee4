/*
 * Handles the yes/no choice at an option line. Dialogue fills its fields and calls updateOptions,
 * which labels the buttons. For a cutscene dialogue, updateOptions skips the choice: it relocks
 * the cursor, advances the dialogue and starts the named scene. optionYes opens the shop or the
 * quest offer, or otherwise continues. optionNo always relocks the cursor and calls NextLine, and
 * QuestMenu reuses it to close its own flow.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueOptions : MonoBehaviour
{
    public GameObject parent;
    public string button1;
    public Text button1txt;
    public string button2;
    public Text button2txt;
    public bool quest;
    public Quest q;
    public bool shop;
    public Dialogue CurrentTarget;
    public GameObject Shopmenu;
    public GameObject QuestMenu;
    public GameObject cutsceneCam;
    public Shopkeeper sk;

    public void updateOptions()
    {
        button1txt.text = button1;
        button2txt.text = button2;
        if (CurrentTarget.Cutscene)
        {
            parent.SetActive(false);
            GameObject.Find("Grog").GetComponentInChildren<MouseLook>().menu = false;
            Cursor.lockState = CursorLockMode.Locked;
            // NextLine runs before the scene starts, so the dialogue has already moved on when
            // CutsceneManager hides the player.
            CurrentTarget.NextLine();
            cutsceneCam.SetActive(true);
            cutsceneCam.GetComponent<CutsceneManager>().playScene(CurrentTarget.SceneName);
        }
    }
    public void optionYes()
    {
        if (shop)
        {
            Shopmenu.SetActive(true);
            // sk and currentDialogue are set before either transfer call runs.
            Shopmenu.GetComponent<ShopInventoryLoader>().sk = sk;
            Shopmenu.GetComponent<ShopInventoryLoader>().currentDialogue = CurrentTarget;
            if (Shopmenu.GetComponent<ShopInventoryLoader>().sk.stashedWeapons.Count == 0)
            {
                Shopmenu.GetComponent<ShopInventoryLoader>().transfer();
            }
            else
            {
                Shopmenu.GetComponent<ShopInventoryLoader>().transferLite();
            }
        }
        else if (quest)
        {
            QuestMenu.SetActive(true);
            QuestMenu.GetComponent<QuestMenu>().quest = q;
            QuestMenu.GetComponent<QuestMenu>().updateMenu();
            // The option buttons stay hidden while the offer is up; QuestMenu shows them again
            // before calling optionNo.
            parent.SetActive(false);
            
        }
        else
        {
            GameObject.Find("Grog").GetComponentInChildren<MouseLook>().menu = false;
            Cursor.lockState = CursorLockMode.Locked;
            CurrentTarget.NextLine();
        }
    }
    public void optionNo()
    {
        GameObject.Find("Grog").GetComponentInChildren<MouseLook>().menu = false;
        Cursor.lockState = CursorLockMode.Locked;
        CurrentTarget.NextLine();
    }
}
