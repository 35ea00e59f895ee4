/*
 * Chooses which conversation an NPC's Dialogue uses. UpdateDialogue copies convo[ConvoNum] into d.
 * It shows the exclamation marker for a quest offer, the question marker for a turn-in, or
 * neither. Update compares ConvoNum with the last loaded value each frame, so other scripts
 * advance the conversation just by raising ConvoNum.
 */
using UnityEngine;

public class NPCManager : MonoBehaviour
{
    private int currentNum;
    public int ConvoNum;
    public Conversation[] convo;
    public Dialogue d;
    public GameObject exclaimation;
    public GameObject question;

    private void Awake()
    {
        // currentNum starts equal so Update does not reload what Awake just loaded.
        currentNum = ConvoNum;
        UpdateDialogue();
    }

    public void UpdateDialogue()
    {
        // ConvoNum must stay below convo's length; raising it past the last entry makes this
        // indexing throw.
        d.lines = convo[ConvoNum].Lines;
        d.options = convo[ConvoNum].options;
        d.audioLines = convo[ConvoNum].audioLines;
        d.yesOption = convo[ConvoNum].yesOption;
        d.noOption = convo[ConvoNum].noOption;
        d.shop = convo[ConvoNum].shop;
        d.quest = convo[ConvoNum].quest;
        d.questTurnIn = convo[ConvoNum].questTurnIn;
        d.q = convo[ConvoNum].q;
        // A conversation flagged as both quest and questTurnIn shows only the exclamation marker.
        if(convo[ConvoNum].quest == true)
        {
            exclaimation.SetActive(true);
            question.SetActive(false);
        }
        else if(convo[ConvoNum].questTurnIn == true)
        {
            exclaimation.SetActive(false);
            question.SetActive(true);
        }
        else
        {
            exclaimation.SetActive(false);
            question.SetActive(false);
        }
    }

    private void Update()
    {
        if(ConvoNum != currentNum)
        {
            UpdateDialogue();
            currentNum = ConvoNum;
        }
    }
}
