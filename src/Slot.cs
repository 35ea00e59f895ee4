/*
 * Handles a drop onto a slot by swapping contents between the dragged InventorySlot and this
 * slot's child InventorySlot. It first refuses drops that would put the wrong kind of thing into
 * an equip slot. It checks the target and, when the drag starts in an equip slot, also the source.
 * It then picks one of four swaps from the hasArmor and hasItem flags of both sides and moves
 * currentItem and currentArmor across. Finally it calls onSwap on both sides.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// These hold the value being swapped, and each is read only within the OnDrop call that writes
    /// it.
    /// </summary>
    Item tempItem;
    Armor tempArmor;
    public void OnDrop(PointerEventData eventData)
    {
        // A slot without a child has no InventorySlot to swap with, so the drop is ignored.
        if (transform.childCount > 0)
        {

            //when item is dragged onto or into and equip slot, these checks ensure only the correct item goes into each
            if (GetComponentInChildren<InventorySlot>().equipSlot)
            {
                // A weapon slot refuses only armor, so an item or an empty source passes.
                if (GetComponentInChildren<InventorySlot>().equipType == "Weapon")
                {
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor)
                        return;
                }
                else if (GetComponentInChildren<InventorySlot>().equipType == "Helmet")
                {
                    // Each armor slot refuses an item, a source holding no armor, and armor of
                    // another type; the Chest and Pants slots expect Chestplate and Leggings.
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().hasItem)
                        return;
                    if (!eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor)
                        return;
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor.armorType != "Helmet")
                        return;
                }
                else if (GetComponentInChildren<InventorySlot>().equipType == "Chest")
                {
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().hasItem)
                        return;
                    if (!eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor)
                        return;
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor.armorType != "Chestplate")
                        return;
                }
                else if (GetComponentInChildren<InventorySlot>().equipType == "Pants")
                {
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().hasItem)
                        return;
                    if (!eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor)
                        return;
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor.armorType != "Leggings")
                        return;
                }
                else if (GetComponentInChildren<InventorySlot>().equipType == "Boots")
                {
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().hasItem)
                        return;
                    if (!eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor)
                        return;
                    if (eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor.armorType != "Boots")
                        return;
                }
            }

            // Dragged out of an equip slot, the slot takes the target's contents back, so they must
            // fit it too: armour slots take no item and only their own armour, a weapon slot no armour.
            if (eventData.pointerDrag.GetComponent<InventorySlot>().equipSlot)
            {
                string type = eventData.pointerDrag.GetComponent<InventorySlot>().equipType;
                // The source's equipType is mapped to the armor type it accepts: Chest becomes
                // Chestplate, Pants becomes Leggings, and other types stay unchanged. For example,
                // dragging from the Pants slot onto a slot holding a Chestplate compares Leggings
                // with Chestplate, so the drop is refused.
                if (type == "Weapon")
                {
                    if (GetComponentInChildren<InventorySlot>().hasArmor)
                        return;
                }
                else if (GetComponentInChildren<InventorySlot>().hasItem)
                    return;
                else if (GetComponentInChildren<InventorySlot>().hasArmor && GetComponentInChildren<InventorySlot>().currentArmor.armorType != (type == "Chest" ? "Chestplate" : type == "Pants" ? "Leggings" : type))
                    return;
            }

            // Past the checks, the swap is chosen by what the source and the target hold.
            if (eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor)
            {
                if (GetComponentInChildren<InventorySlot>().hasItem)
                {
                    // Armor onto an item: the item is saved first because the target is
                    // overwritten next, and then both flag pairs are flipped to match the new
                    // contents.
                    tempItem = GetComponentInChildren<InventorySlot>().currentItem;
                    GetComponentInChildren<InventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor;
                    eventData.pointerDrag.GetComponent<InventorySlot>().currentItem = tempItem;

                    GetComponentInChildren<InventorySlot>().currentItem = null;
                    GetComponentInChildren<InventorySlot>().hasItem = false;
                    GetComponentInChildren<InventorySlot>().hasArmor = true;

                    eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor = null;
                    eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor = false;
                    eventData.pointerDrag.GetComponent<InventorySlot>().hasItem = true;

                    // onSwap runs on both sides only after all fields and flags are set, so each
                    // sees its final contents.
                    GetComponentInChildren<InventorySlot>().onSwap();
                    eventData.pointerDrag.GetComponent<InventorySlot>().onSwap();
                    //swap armor with item
                }
                else
                {
                    // Armor onto anything but an item: only currentArmor is exchanged, and hasItem
                    // and hasArmor are left as they were.
                    tempArmor = GetComponentInChildren<InventorySlot>().currentArmor;
                    GetComponentInChildren<InventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor;
                    eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor = tempArmor;

                    GetComponentInChildren<InventorySlot>().onSwap();
                    eventData.pointerDrag.GetComponent<InventorySlot>().onSwap();
                    //swap armor with armor
                }
            }
            else if (GetComponentInChildren<InventorySlot>().hasItem)
            {
                // No armor in the source and an item in the target: the two currentItem values are
                // exchanged, and the flags are left unchanged.
                tempItem = GetComponentInChildren<InventorySlot>().currentItem;
                GetComponentInChildren<InventorySlot>().currentItem = eventData.pointerDrag.GetComponent<InventorySlot>().currentItem;
                eventData.pointerDrag.GetComponent<InventorySlot>().currentItem = tempItem;

                GetComponentInChildren<InventorySlot>().onSwap();
                eventData.pointerDrag.GetComponent<InventorySlot>().onSwap();
                //swap item with item
            }
            else
            {
                // In the remaining case the target's armor is saved before being cleared, so the
                // source can receive it while the target takes the source's item.
                tempArmor = GetComponentInChildren<InventorySlot>().currentArmor;
                GetComponentInChildren<InventorySlot>().currentItem = eventData.pointerDrag.GetComponent<InventorySlot>().currentItem;
                eventData.pointerDrag.GetComponent<InventorySlot>().currentArmor = tempArmor;

                GetComponentInChildren<InventorySlot>().currentArmor = null;
                GetComponentInChildren<InventorySlot>().hasItem = true;
                GetComponentInChildren<InventorySlot>().hasArmor = false;

                eventData.pointerDrag.GetComponent<InventorySlot>().currentItem = null;
                eventData.pointerDrag.GetComponent<InventorySlot>().hasArmor = true;
                eventData.pointerDrag.GetComponent<InventorySlot>().hasItem = false;

                GetComponentInChildren<InventorySlot>().onSwap();
                eventData.pointerDrag.GetComponent<InventorySlot>().onSwap();
                //swap item with armor
            }
        }
    }
}
