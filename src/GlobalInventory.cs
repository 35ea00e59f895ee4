/*
 * Keeps the lists of picked-up items and armor and places each new pickup into the first empty
 * inventory slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalInventory : MonoBehaviour
{
    public List<Item> GlobalItemList = new List<Item>();
    public List<Armor> GlobalArmorList = new List<Armor>();

    public Modifier[] mods;

    public InventorySlot[] slotsInOrder;
    public GameObject equipSlots;


    public void UpdateList(Item newItem){
        for(int i = 0; i < slotsInOrder.Length; i++){
            if(!slotsInOrder[i].hasItem && !slotsInOrder[i].hasArmor){
            slotsInOrder[i].currentItem = newItem;
            slotsInOrder[i].onSwap();
            // Indexes 0 to 3 feed EquipSlots, so filling one of them refreshes the equipped items
            // immediately.
            if(i < 4){
                equipSlots.GetComponent<EquipSlots>().refresh();
            }
            // Setting i to 100 ends the search after one placement, given at most 100 slots.
            i = 100;
            }
        }
        

    }
    public void UpdateList(Armor newArmor){
        // Armor skips indexes 0 to 3.
        for(int i = 4; i < slotsInOrder.Length; i++){
            if(!slotsInOrder[i].hasItem && !slotsInOrder[i].hasArmor){
            slotsInOrder[i].currentArmor = newArmor;
            slotsInOrder[i].onSwap();
            i = 100;
            }
        }
        
    }
}
