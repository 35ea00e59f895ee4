/*
 * Three goal kinds: killing by type, killing by species, or gathering.
 */
using UnityEngine;

public enum GoalType
{
    KillType, KillSpecies, Gather
}
