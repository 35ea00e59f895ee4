/*
 * Mirrors the four weapon and four armor equip slots into the Player's equipped arrays and into
 * the on-screen slot images, then has ArmorStatUpdate recompute the stats. Slots request this by
 * setting refreshes, and Update performs at most one refresh per frame before clearing the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipSlots : MonoBehaviour
{
    public GameObject[] weaponSlots;
    public GameObject[] armorSlots;
    public GameObject Player;
    public Image[] images;
    public bool refreshes;

    /// <summary>
    /// Expects each slot object to hold an InventorySlot in its children and images to have at
    /// least four entries. Item colors are read from currentItem, which onSwap has already replaced
    /// with Empty when it was null.
    /// </summary>
    public void refresh(){
        Player.GetComponent<Player>().equippedItems[0] = weaponSlots[0].GetComponentInChildren<InventorySlot>().currentItem;
        images[0].sprite = weaponSlots[0].GetComponentInChildren<InventorySlot>().imageDisplayed.sprite;
        images[0].color = weaponSlots[0].GetComponentInChildren<InventorySlot>().currentItem.color;
        Player.GetComponent<Player>().equippedItems[1] = weaponSlots[1].GetComponentInChildren<InventorySlot>().currentItem;
        images[1].sprite = weaponSlots[1].GetComponentInChildren<InventorySlot>().imageDisplayed.sprite;
        images[1].color = weaponSlots[1].GetComponentInChildren<InventorySlot>().currentItem.color;
        Player.GetComponent<Player>().equippedItems[2] = weaponSlots[2].GetComponentInChildren<InventorySlot>().currentItem;
        images[2].sprite = weaponSlots[2].GetComponentInChildren<InventorySlot>().imageDisplayed.sprite;
        images[2].color = weaponSlots[2].GetComponentInChildren<InventorySlot>().currentItem.color;
        Player.GetComponent<Player>().equippedItems[3] = weaponSlots[3].GetComponentInChildren<InventorySlot>().currentItem;
        images[3].sprite = weaponSlots[3].GetComponentInChildren<InventorySlot>().imageDisplayed.sprite;
        images[3].color = weaponSlots[3].GetComponentInChildren<InventorySlot>().currentItem.color;

        Player.GetComponent<Player>().equippedArmor[0] = armorSlots[0].GetComponentInChildren<InventorySlot>().currentArmor;
        Player.GetComponent<Player>().equippedArmor[1] = armorSlots[1].GetComponentInChildren<InventorySlot>().currentArmor;
        Player.GetComponent<Player>().equippedArmor[2] = armorSlots[2].GetComponentInChildren<InventorySlot>().currentArmor;
        Player.GetComponent<Player>().equippedArmor[3] = armorSlots[3].GetComponentInChildren<InventorySlot>().currentArmor;
        // Runs last so the recompute sees all four armor pieces just assigned.
        Player.GetComponent<ArmorStatUpdate>().UpdateTheStats();
    }

    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // Deferring through this flag lets several slots change in one frame yet cause a single
        // refresh.
        if(refreshes){
            refresh();
            refreshes = false;
        }
            
    }
}
