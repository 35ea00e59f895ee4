/*
 * Adds this coin's money value to the touching player's Player component and destroys the coin.
 */
using UnityEngine;

public class CoinPickup : MonoBehaviour
{
    public int money;
    private void OnTriggerEnter(Collider collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponentInParent<Player>().money += money;
            Destroy(gameObject);
        }
    }
}
