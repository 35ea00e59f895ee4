/*
 * Leggings armor: updateStats scales every stat and the cost to 80%, and updatePlayerStats adds
 * the results to the player named Grog.
 */
using UnityEngine;

public class Leggings : Armor
{
    public override void updateStats()
    {
        defense *= 0.8f;
        maxHp *= 0.8f;
        moveSpeed *= 0.8f;
        jumpHeight *= 0.8f;
        HpRegen *= 0.8f;
        // Cost is truncated, e.g. 12 * 0.8 = 9.6 becomes 9; a second call would scale again.
        cost = (int)(cost * 0.8f);
    }

    public override void updatePlayerStats()
    {
        GameObject.Find("Grog").GetComponent<Player>().defense += defense;
        GameObject.Find("Grog").GetComponent<Player>().MaxHealth += maxHp;
        GameObject.Find("Grog").GetComponent<Player>().jumpHeight += jumpHeight;
        GameObject.Find("Grog").GetComponent<Player>().moveSpeed += moveSpeed;
        GameObject.Find("Grog").GetComponent<Player>().Regen += HpRegen;
    }
}
