/*
 * Turns an enemy's death into loot. generateItem builds an item or armor, and this script gives it
 * a material and the generated color and shows it just above the enemy, then spawns a coin worth a
 * random amount from the Enemy's gold range. The object needs both generateItem and Enemy
 * components. The renderers field carries the multi-part renderer list from the material step to
 * the tint step and is cleared at the end.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    public GameObject MoneyPrefab;
    public Renderer[] renderers;
    public void spawnItem(){
        gameObject.GetComponent<generateItem>().generateTheItem();
        Vector3 up;
        // When generation yields nothing, only the coin is spawned.
        if(gameObject.GetComponent<generateItem>().TheItem != null){
            // An alpha below 1 in the generated color selects texture2, otherwise texture.
            if(gameObject.GetComponent<generateItem>().spawnColor.a < 1){
                // An object without an Item component is treated as Armor.
                if(gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>() != null){
                    // Gloves use every child Renderer because their model has several parts, while
                    // other items use the single Renderer on the root.
                    if(gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>().itemType == "Gloves"){
                        renderers = gameObject.GetComponent<generateItem>().TheItem.GetComponentsInChildren<Renderer>();
                        foreach(Renderer rend in renderers)
                        {
                            rend.material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>().texture2;
                        }
                    }
                    else{
                        gameObject.GetComponent<generateItem>().TheItem.GetComponent<Renderer>().material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>().texture2;
                    }
                }
                else{
                    // Boots likewise collect every child Renderer.
                    if (gameObject.GetComponent<generateItem>().TheItem.GetComponent<Armor>().armorType == "Boots")
                    {
                        renderers = gameObject.GetComponent<generateItem>().TheItem.GetComponentsInChildren<Renderer>();
                        foreach (Renderer rend in renderers)
                        {
                            rend.material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Armor>().texture2;
                        }
                    }
                    else{
                        gameObject.GetComponent<generateItem>().TheItem.GetComponent<Renderer>().material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Armor>().texture2;
                    }
                }
            }
            else {
                if(gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>() != null){
                    // Gloves are multi-part here too.
                    if(gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>().itemType == "Gloves"){
                        renderers = gameObject.GetComponent<generateItem>().TheItem.GetComponentsInChildren<Renderer>();
                        foreach(Renderer rend in renderers)
                        {
                            rend.material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>().texture;
                        }
                    }
                    else
                    gameObject.GetComponent<generateItem>().TheItem.GetComponent<Renderer>().material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Item>().texture;
            }
                else{
                    // As are boots.
                    if(gameObject.GetComponent<generateItem>().TheItem.GetComponent<Armor>().armorType == "Boots"){
                        renderers = gameObject.GetComponent<generateItem>().TheItem.GetComponentsInChildren<Renderer>();
                        foreach(Renderer rend in renderers)
                        {
                            rend.material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Armor>().texture;
                        }
                    }
                    else
                    gameObject.GetComponent<generateItem>().TheItem.GetComponent<Renderer>().material = gameObject.GetComponent<generateItem>().TheItem.GetComponent<Armor>().texture;
            }  
            }
           
            // A filled list means gloves or boots, so every part is tinted; otherwise the root
            // Renderer gets the color.
            if(renderers != null && renderers.Length != 0)
            {
                foreach(Renderer rend in renderers)
                {
                    rend.material.color = gameObject.GetComponent<generateItem>().spawnColor;
                }
            }
            else
            {
                gameObject.GetComponent<generateItem>().TheItem.GetComponent<Renderer>().material.color = gameObject.GetComponent<generateItem>().spawnColor;
            }
            
            gameObject.GetComponent<generateItem>().TheItem.SetActive(true);
            
            // Both the item and the coin appear 0.4 units above this object, so for an enemy at y
            // 1.0 that is y 1.4.
            up = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + .4f, gameObject.transform.position.z);
            gameObject.GetComponent<generateItem>().TheItem.transform.position = up;
        }

        GameObject coin = Instantiate(MoneyPrefab);
        // The integer overload of Random.Range excludes the upper bound, so goldRewardLow 5 and
        // goldRewardHigh 10 give 5 to 9, and equal bounds give exactly that value.
        coin.GetComponent<CoinPickup>().money = Random.Range(gameObject.GetComponent<Enemy>().goldRewardLow, gameObject.GetComponent<Enemy>().goldRewardHigh);
        up = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + .4f, gameObject.transform.position.z);
        coin.transform.position = up;

        // Cleared so the next call starts with no list, and the tint step falls back to the root
        // Renderer unless gloves or boots refill it.
        renderers = null;
    }
}
