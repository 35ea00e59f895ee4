/*
 * Picks up an item when the player touches it. The object moves under GlobalInventory and, while
 * fewer than 30 items are listed, joins the list, is hidden and gets slotted.
 */
using UnityEngine;

public class ItemCollide : MonoBehaviour
{
    void OnTriggerEnter(Collider other){
        if(other.tag == "Player"){
                gameObject.transform.parent = GameObject.Find("GlobalInventory").transform;
                if(GameObject.Find("GlobalInventory").GetComponent<GlobalInventory>().GlobalItemList.Count < 30){
                    GameObject.Find("GlobalInventory").GetComponent<GlobalInventory>().GlobalItemList.Add(gameObject.GetComponent<Item>());
                    gameObject.SetActive(false);
                    GameObject.Find("GlobalInventory").GetComponent<GlobalInventory>().UpdateList(gameObject.GetComponent<Item>());
            }
        }
    }

       
}
