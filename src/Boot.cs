/*
 * Boot armor: updateStats scales the base stats down to a boot's share, and updatePlayerStats adds
 * the scaled values to the player named Grog.
 */
using UnityEngine;

public class Boot : Armor
{
    public override void updateStats()
    {
        // Scaling is in place, so each call compounds; e.g. defense 10 becomes 2, then 0.4.
        defense *= 0.2f;
        maxHp *= 0.2f;
        moveSpeed *= (1);
        jumpHeight *= (1);
        HpRegen *= 0.5f;
        // Cost is truncated toward zero, e.g. 7 * 0.4 = 2.8 becomes 2.
        cost = (int)(cost * 0.4f);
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
