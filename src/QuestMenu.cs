/*
 * Shows a quest offer and handles the answer. updateMenu fills the title, description and gold
 * texts. Accept marks the quest active, adds it to ActiveQuests and sets the dialogue's
 * questAccepted. Both Accept and Decline hide this menu, restore the option panel and continue the
 * dialogue through optionNo.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestMenu : MonoBehaviour
{
    public Quest quest;
    public GameObject aq;
    public Text title;
    public Text description;
    public Text itemReward;
    public Text goldReward;
    public GameObject DialogueOptions;

    public void updateMenu()
    {
        title.text = quest.title;
        description.text = quest.description;
        goldReward.text = quest.goldReward.ToString();
    }

    public void Accept()
    {
        quest.isActive = true;
        aq.GetComponent<ActiveQuests>().activeQuests.Add(quest);
        gameObject.SetActive(false);
        DialogueOptions.SetActive(true);
        DialogueOptions.GetComponent<DialogueOptions>().parent.SetActive(true);
        // questAccepted takes effect only when NextLine reaches the conversation's last line.
        DialogueOptions.GetComponent<DialogueOptions>().CurrentTarget.questAccepted = true;
        DialogueOptions.GetComponent<DialogueOptions>().optionNo();
    }

    public void Decline()
    {
        
        gameObject.SetActive(false);
        DialogueOptions.SetActive(true);
        DialogueOptions.GetComponent<DialogueOptions>().parent.SetActive(true);
        DialogueOptions.GetComponent<DialogueOptions>().optionNo();
    }
}
