/*
 * Makes contact between this hitbox and a living Enemy-tagged collider trigger that enemy's attack
 * on the parent Player, and pushes the player away by the enemy's knockback value.
 */
using UnityEngine;

public class DetectHit : MonoBehaviour
{

private Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = this.gameObject.GetComponentInParent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Enemy" && !collision.gameObject.GetComponentInParent<Enemy>().isDead)
        {
            collision.gameObject.GetComponentInParent<Enemy>().attack(player);
            // GetComponentInParent checks the object itself first, so the push points from the
            // enemy collider toward this hitbox.
            gameObject.GetComponentInParent<PlayerMovement>().addKnockback(gameObject.GetComponentInParent<Transform>().position - collision.gameObject.GetComponentInParent<Transform>().position, collision.gameObject.GetComponentInParent<Enemy>().knockback);
        }
    }
}
