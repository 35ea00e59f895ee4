/*
 * Helmet armor: updateStats halves defense, health, regen and cost and keeps a tenth of movement
 * and jump. updatePlayerStats adds the results to the player named Grog.
 */
using UnityEngine;

public class Helmet : Armor
{

    public override void updateStats()
    {
        defense *= 0.5f;
        maxHp *= 0.5f;
        moveSpeed *= 0.1f;
        jumpHeight *= 0.1f;
        HpRegen *= 0.5f;
        // Scaling compounds on repeat calls; cost is truncated, e.g. 9 * 0.5 = 4.5 becomes 4.
        cost = (int)(cost * 0.5f);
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
