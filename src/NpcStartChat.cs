using UnityEngine;

/// <summary>
/// Trigger zone that lets the player start talking to this NPC.
/// </summary>
public class NpcStartChat : MonoBehaviour
{
    private void OnTriggerEnter(Collider collision)
    {
        if(collision.tag == "Player")
        {
            collision.GetComponentInParent<Player>().currentNPC = gameObject;
            collision.GetComponentInParent<Player>().canDialogue = true;
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.tag == "Player")
        {
            // Leaving any NPC zone disables dialogue, but only the NPC being left is cleared as
            // current.
            collision.GetComponentInParent<Player>().canDialogue = false;
            if (collision.GetComponentInParent<Player>().currentNPC == gameObject)
            {
                collision.GetComponentInParent<Player>().currentNPC = null;
            }
        }
    }
}
