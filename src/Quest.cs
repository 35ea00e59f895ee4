/*
 * Serializable quest data: giver, texts, gold reward and goal. giveReward adds the gold to the
 * player named Grog.
 */
using UnityEngine;

[System.Serializable]
public class Quest
{
    public string questGiver;
    public bool isActive;

    public string title;
    public string description;
    public int goldReward;

    public QuestGoal goal;
    

    public void giveReward()
    {
        GameObject.Find("Grog").GetComponent<Player>().money += goldReward;
    }
}
