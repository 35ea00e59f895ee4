/*
 * Marks an NPC as the one the player can talk to while the player stands inside its trigger.
 */
using UnityEngine;

public class NpcStartChat : MonoBehaviour
{
    private void OnTriggerEnter(Collider collision)
    {
        if(collision.tag == "Player")
        {
            // Entering a new zone replaces any current NPC, even if the player is still inside
            // another zone.
            collision.GetComponentInParent<Player>().currentNPC = gameObject;
            collision.GetComponentInParent<Player>().canDialogue = true;
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.tag == "Player")
        {
            // Only leaving the current NPC's zone disables dialogue and clears it as current.
            if (collision.GetComponentInParent<Player>().currentNPC == gameObject)
            {
                collision.GetComponentInParent<Player>().canDialogue = false;
                collision.GetComponentInParent<Player>().currentNPC = null;
            }
        }
    }
}
