/*
 * One row in the quest log. Clicking it writes the quest's title, description and a progress line
 * into the shared detail texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestUIBar : MonoBehaviour
{
    public Quest quest;
    public Text title;
    public Text description;
    public Text ToDo;
    public void OnClick()
    {
        title.text = quest.title;
        description.text = quest.description;
        // Overshooting the goal counts as reached too.
        if (quest.goal.IsReached())
        {
            ToDo.text = "Speak to " + quest.questGiver + " to claim your reward.";
        }else if (quest.goal.goalType == GoalType.KillType)
        {
            // e.g. 2 of 5 killed shows "Kill 2/5" followed by the enemy type.
            ToDo.text = "Kill " + quest.goal.currentAmount.ToString() + "/" + quest.goal.requiredAmount.ToString() + " " + quest.goal.EnemyType;
        }else if(quest.goal.goalType == GoalType.KillSpecies)
        {
            ToDo.text = "Kill " + quest.goal.currentAmount.ToString() + "/" + quest.goal.requiredAmount.ToString() + " " + quest.goal.EnemyType;
        }else if (quest.goal.goalType == GoalType.Gather)
        {
            ToDo.text = "Obtain " + quest.goal.currentAmount.ToString() + "/" + quest.goal.requiredAmount.ToString() + " ";
        }
    }
}
