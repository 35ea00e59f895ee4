/*
 * Picks up armor on player contact. The object is reparented under GlobalInventory and added to
 * its GlobalArmorList. It is then hidden before being passed to UpdateList.
 */
using UnityEngine;

public class ArmorCollide : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            gameObject.transform.parent = GameObject.Find("GlobalInventory").transform;
            GameObject.Find("GlobalInventory").GetComponent<GlobalInventory>().GlobalArmorList.Add(gameObject.GetComponent<Armor>());
            gameObject.SetActive(false);
            GameObject.Find("GlobalInventory").GetComponent<GlobalInventory>().UpdateList(gameObject.GetComponent<Armor>());
        }
    }
}
