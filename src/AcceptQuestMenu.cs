/*
 * Runs the turn-in panel for a finished quest. Dialogue.NextLine opens it when questTurnIn is set,
 * stores the NPC as currentTarget and calls updateMenu, which pauses that NPC's dialogue and picks
 * the completed quest whose giver matches the NPC's name. Accept pays the reward, removes the
 * quest from the completed list and advances the NPC's conversation. Decline only reloads the
 * current conversation. Both then relock the cursor, clear the menu flag and resume dialogue with
 * NextLine.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AcceptQuestMenu : MonoBehaviour
{
    public Quest quest;
    public GameObject aq;
    public Text title;
    public Text description;
    public Text itemReward;
    public Text goldReward;
    public GameObject currentTarget;

    public void updateMenu()
    {
        // inDialogue is cleared so clicks don't advance lines while the panel is open.
        currentTarget.GetComponent<Dialogue>().inDialogue = false;
        foreach (Quest q in aq.GetComponent<ActiveQuests>().completedQuests)
        {
            // If several completed quests share this giver, the last one in list order wins; if
            // none match, quest keeps its previous value.
            if(q.questGiver == currentTarget.GetComponent<Dialogue>().npcName)
            {
                quest = q;
            }
        }
        
        
        title.text = quest.title;
        description.text = quest.description;
        goldReward.text = quest.goldReward.ToString();
    }

    public void Accept()
    {
        quest.giveReward();
        aq.GetComponent<ActiveQuests>().completedQuests.Remove(quest);
        // questTurnIn is cleared before NextLine so that call types the next line instead of
        // reopening this panel.
        currentTarget.GetComponent<Dialogue>().questTurnIn = false;
        GameObject.Find("Grog").GetComponentInChildren<MouseLook>().menu = false;
        Cursor.lockState = CursorLockMode.Locked;
        currentTarget.GetComponent<Dialogue>().inDialogue = true;
        currentTarget.GetComponent<Dialogue>().NextLine();
        // Raising ConvoNum makes NPCManager.Update load the next conversation on its next frame.
        currentTarget.GetComponent<NPCManager>().ConvoNum++;
    }

    public void Decline()
    {
        currentTarget.GetComponent<Dialogue>().questTurnIn = false;
        GameObject.Find("Grog").GetComponentInChildren<MouseLook>().menu = false;
        Cursor.lockState = CursorLockMode.Locked;
        currentTarget.GetComponent<Dialogue>().inDialogue = true;
        currentTarget.GetComponent<Dialogue>().NextLine();
        // UpdateDialogue reloads the current conversation, so its questTurnIn flag is set again
        // for a later visit.
        currentTarget.GetComponent<NPCManager>().UpdateDialogue();
    }
}
