/*
 * Holds the player's active and completed quests and advances kill goals. updateActiveKillQuests
 * gets a killed enemy's type and species, and each matching active quest gains one count. Any
 * active quest that has reached its required amount moves to completedQuests. Outside the
 * SlimeySurvival scene, its giver's conversation is also advanced.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ActiveQuests : MonoBehaviour
{
    public List<Quest> activeQuests = new List<Quest>();
    public List<Quest> completedQuests = new List<Quest>();
    private List<Quest> tempQuest = new List<Quest>();
    public string[] activeTypes;
    public string[] activeSpecies;
    /// <summary>
    /// KillSpecies goals compare EnemyType with species, KillType goals with type; e.g. a goal of 3
    /// standing at 2 reaches 3 on the next match and is moved.
    /// </summary>
    public void updateActiveKillQuests(string type, string species)
    {
        foreach (Quest q in activeQuests)
        {
            if (q.goal.goalType == GoalType.KillSpecies)
            {
                if (q.goal.EnemyType == species)
                {
                    
                    q.goal.currentAmount += 1;
                    
                }
            }else if (q.goal.goalType == GoalType.KillType)
            {
                if (q.goal.EnemyType == type)
                {
                    
                    q.goal.currentAmount += 1;
                    
                }
            }
            if (q.goal.currentAmount >= q.goal.requiredAmount)
            {
                if (SceneManager.GetActiveScene().name != "SlimeySurvival")
                {
                    // The giver's object is found by the quest's questGiver string.
                    GameObject.Find(q.questGiver).GetComponentInChildren<NPCManager>().ConvoNum++;
                }
                completedQuests.Add(q);
                // Finished quests are gathered in tempQuest and removed after the loop, because
                // removing from activeQuests while iterating it would throw.
                tempQuest.Add(q);
            }
        }

        foreach (Quest q in tempQuest)
        {
            activeQuests.Remove(q);
        }
        tempQuest.Clear();
    }
}
