/*
 * Chestplate armor: updateStats keeps defense, health, regen and cost at full value and halves
 * movement and jump. updatePlayerStats adds the results to the player named Grog.
 */
using UnityEngine;

public class Chestplate : Armor
{
    public override void updateStats()
    {
        defense *= 1;
        maxHp *= 1;
        moveSpeed *= 0.5f;
        // e.g. moveSpeed 4 becomes 2 and jumpHeight 1 becomes 0.5; calling updateStats again
        // halves them again.
        jumpHeight *= 0.5f;
        HpRegen *= 1;
        cost = (int)(cost * 1f);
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
