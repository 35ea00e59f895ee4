/*
 * Recomputes player stats from scratch. Base values are written first, then each filled slot among
 * the four equipped armor slots adds its own stats on top.
 */
using UnityEngine;

public class ArmorStatUpdate : MonoBehaviour
{
    public Player player;
    public void UpdateTheStats()
    {
        // The reset matters because updatePlayerStats only adds; without it, each call would stack
        // armor bonuses again.
        player.jumpHeight = 3;
        player.moveSpeed = 15;
        player.defense = 0;
        player.MaxHealth = 10;
        player.Regen = 0.1f;

        if (player.equippedArmor[0] != null)
        {
            player.equippedArmor[0].updatePlayerStats();
        }
        if (player.equippedArmor[1] != null)
        {
            player.equippedArmor[1].updatePlayerStats();
        }
        if (player.equippedArmor[2] != null)
        {
            player.equippedArmor[2].updatePlayerStats();
        }
        if (player.equippedArmor[3] != null)
        {
            player.equippedArmor[3].updatePlayerStats();
        }
    }
}
