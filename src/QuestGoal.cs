/*
 * Serializable goal counter; a required amount of zero counts as reached from the start.
 */
using UnityEngine;

[System.Serializable]
public class QuestGoal
{
    public GoalType goalType;

    public string EnemyType;
    public Item reqItem;
    public Armor reqArmor;
    public int requiredAmount;
    public int currentAmount;

    public bool IsReached()
    {
        return (currentAmount >= requiredAmount);
    }
}
