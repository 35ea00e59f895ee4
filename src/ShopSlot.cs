/*
 * Receives drops of ShopInventorySlot cells and turns each drop between the shop side and the
 * player side into a sale, a purchase or a trade. The dragged cell and this slot's child cell
 * exchange or hand over their Item and Armor references, their has flags are set by hand, and
 * onSwap is called on both so the icons follow. Money lives on the Player component of the object
 * named Grog. It is updated before the contents move. A trade that would leave it below zero is
 * refused and nothing changes. Drops between two slots with the same shop flag do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ShopSlot : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// Scratch holders for the target cell's old item or armor while references are swapped; they
    /// matter only within one OnDrop call.
    /// </summary>
    Item tempItem;
    Armor tempArmor;

    /// <summary>
    /// Marks the shopkeeper's side; false means the player's side. The cells' hover text also reads
    /// it to choose price colours.
    /// </summary>
    public bool shop = false;
    /// <summary>
    /// Every money formula below is written from the player's view. When this slot is on the shop
    /// side, the player is selling the dragged thing, so its cost is added and the target's cost is
    /// subtracted. When this slot is on the player's side, the signs flip. GetComponentInChildren
    /// returns the first ShopInventorySlot found on this object or below it.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        // A slot with no child has no cell to receive contents, so the drop is ignored.
        if (transform.childCount > 0)
        {
            // The dragged cell's parent field is its home ShopSlot from Awake, not the drag-time
            // parent, so this compares the two sides. Equal flags mean a move within one side,
            // which is ignored.
            if (shop != eventData.pointerDrag.GetComponent<ShopInventorySlot>().parent.GetComponent<ShopSlot>().shop)
            {
                // Armor in the dragged cell is tested before items. If the dragged cell reports
                // neither, nothing happens.
                if (eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasArmor)
                {
                    // The target holds an item and the dragged cell holds armor, so the two swap
                    // and each cell changes kind.
                    if (this.GetComponentInChildren<ShopInventorySlot>().hasItem)
                    {
                       
                        if (shop)
                        {
                            // Example: money 10, dragged armor cost 5, target item cost 12 gives
                            // 10 + (5 - 12) = 3, which is not negative, so the trade goes ahead
                            // and money becomes 3. With money 6 the result would be -1 and the
                            // trade is refused.
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost - this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost) >= 0)
                            {
                                // Money changes first, but only inside the check, so a refused
                                // trade moves neither money nor contents.
                                GameObject.Find("Grog").GetComponent<Player>().money += (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost - this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost);
                                // The target's item is saved before its field is nulled below;
                                // otherwise the dragged cell would receive null.
                                tempItem = this.GetComponentInChildren<ShopInventorySlot>().currentItem;
                                this.GetComponentInChildren<ShopInventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = tempItem;

                                // The target becomes an armor cell. With currentItem null, its
                                // onSwap reaches the armor block and sets hasArmor itself.
                                this.GetComponentInChildren<ShopInventorySlot>().currentItem = null;
                                this.GetComponentInChildren<ShopInventorySlot>().hasItem = false;

                                this.GetComponentInChildren<ShopInventorySlot>().hasArmor = true;
                                // The dragged cell's hasArmor must be cleared here, because once
                                // onSwap finds its new item it skips the armor block and would
                                // leave the flag true.
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = null;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasArmor = false;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasItem = true;

                                // onSwap runs last, after every field is written, so each icon
                                // reflects the final contents.
                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                        else
                        {
                            // On the player's side, the player buys the dragged armor and hands
                            // over the target's item, so the item's cost is credited and the
                            // armor's cost debited. Example: money 4, item 10, armor 12 gives 2.
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost) >= 0)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money += (this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost);
                                // Same reference shuffle as the shop-side branch above; only the
                                // sign of the money change differs.
                                tempItem = this.GetComponentInChildren<ShopInventorySlot>().currentItem;
                                this.GetComponentInChildren<ShopInventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = tempItem;

                                this.GetComponentInChildren<ShopInventorySlot>().currentItem = null;
                                this.GetComponentInChildren<ShopInventorySlot>().hasItem = false;

                                this.GetComponentInChildren<ShopInventorySlot>().hasArmor = true;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = null;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasArmor = false;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasItem = true;

                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                       
                    } else if (this.GetComponentInChildren<ShopInventorySlot>().hasArmor)
                    {
                        // Armor for armor: only the references swap. Both cells keep hasArmor
                        // true, and onSwap redraws them from their new armor.
                        if (shop)
                        {
                            // Example: money 0, dragged armor 8, target armor 3 gives 5, so the
                            // sale of the dearer piece for the cheaper one pays the difference.
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost - this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost) >= 0)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money += (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost - this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost);
                                tempArmor = this.GetComponentInChildren<ShopInventorySlot>().currentArmor;
                                this.GetComponentInChildren<ShopInventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = tempArmor;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                        else
                        {
                            // Player side: the target's armor is credited and the dragged armor
                            // debited, refusing any result below zero.
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost) >= 0)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money += (this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost);
                                tempArmor = this.GetComponentInChildren<ShopInventorySlot>().currentArmor;
                                this.GetComponentInChildren<ShopInventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = tempArmor;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }

                        }
                    }else
                    {
                        // The target cell is empty. A shop-side drop is then a plain sale and
                        // needs no money check, since it only adds.
                        if (shop)
                        {
                            GameObject.Find("Grog").GetComponent<Player>().money += eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost;
                            this.GetComponentInChildren<ShopInventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor;

                            this.GetComponentInChildren<ShopInventorySlot>().hasArmor = true;
                            // Clearing the dragged cell's reference and flag leaves it empty; its
                            // onSwap then makes it transparent.
                            eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = null;
                            eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasArmor = false;


                            this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                            eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();

                        }
                        else
                        {
                            // A plain purchase is allowed when the cost is at most the current
                            // money, e.g. cost 20 with money 20 passes and leaves 0.
                            if (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost <= GameObject.Find("Grog").GetComponent<Player>().money)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money -= eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor.cost;
                                this.GetComponentInChildren<ShopInventorySlot>().currentArmor = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor;

                                this.GetComponentInChildren<ShopInventorySlot>().hasArmor = true;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = null;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasArmor = false;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                    }
                }
                else if (eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasItem)
                {
                    // Item for item has the same shape as armor for armor: the references swap and
                    // the flags stay true.
                    if (this.GetComponentInChildren<ShopInventorySlot>().hasItem)
                    {
                        if (shop)
                        {
                            // Example: money 3, dragged item 7, target item 9 gives 1, so the
                            // trade goes ahead and money becomes 1.
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost - this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost) >= 0)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money += (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost - this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost);
                                tempItem = this.GetComponentInChildren<ShopInventorySlot>().currentItem;
                                this.GetComponentInChildren<ShopInventorySlot>().currentItem = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = tempItem;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                        else
                        {
                            // Player side: the target's item cost is credited and the dragged
                            // item's cost debited.
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost) >= 0)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money += (this.GetComponentInChildren<ShopInventorySlot>().currentItem.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost);
                                tempItem = this.GetComponentInChildren<ShopInventorySlot>().currentItem;
                                this.GetComponentInChildren<ShopInventorySlot>().currentItem = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = tempItem;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                    }
                    else if (this.GetComponentInChildren<ShopInventorySlot>().hasArmor)
                    {
                        // Dragged item onto target armor mirrors the armor-onto-item case: the
                        // target becomes an item cell and the dragged cell an armor cell.
                        if (shop)
                        {
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost - this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost) >= 0)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money += (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost - this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost);
                                // The target's armor is saved before its field is nulled below.
                                tempArmor = this.GetComponentInChildren<ShopInventorySlot>().currentArmor;
                                this.GetComponentInChildren<ShopInventorySlot>().currentItem = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = tempArmor;

                                this.GetComponentInChildren<ShopInventorySlot>().currentArmor = null;
                                // The target's hasArmor has to be cleared here, because once
                                // onSwap finds the new item it skips the armor block.
                                this.GetComponentInChildren<ShopInventorySlot>().hasArmor = false;
                                this.GetComponentInChildren<ShopInventorySlot>().hasItem = true;
                                // Nulled only after the item was copied to the target, so the
                                // target keeps it.
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = null;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasArmor = true;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasItem = false;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                        else
                        {
                            // Player side: the target's armor is credited and the dragged item
                            // debited; the same zero floor applies.
                            if (GameObject.Find("Grog").GetComponent<Player>().money + (this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost) >= 0)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money += (this.GetComponentInChildren<ShopInventorySlot>().currentArmor.cost - eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost);
                                tempArmor = this.GetComponentInChildren<ShopInventorySlot>().currentArmor;
                                this.GetComponentInChildren<ShopInventorySlot>().currentItem = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentArmor = tempArmor;


                                this.GetComponentInChildren<ShopInventorySlot>().currentArmor = null;
                                this.GetComponentInChildren<ShopInventorySlot>().hasArmor = false;
                                this.GetComponentInChildren<ShopInventorySlot>().hasItem = true;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = null;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasArmor = true;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasItem = false;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                    }
                    else
                    {
                        // Empty target on the shop side: a plain item sale with no money check.
                        if (shop)
                        {
                            // The player's money rises by the full item cost before the item moves
                            // to the shop cell.
                            GameObject.Find("Grog").GetComponent<Player>().money += eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost;
                            this.GetComponentInChildren<ShopInventorySlot>().currentItem = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem;

                            this.GetComponentInChildren<ShopInventorySlot>().hasItem = true;
                            eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = null;
                            eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasItem = false;


                            this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                            eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();

                        }
                        else
                        {
                            // Empty target on the player's side: the purchase needs cost at most
                            // money; otherwise the drop leaves everything unchanged.
                            if (eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost <= GameObject.Find("Grog").GetComponent<Player>().money)
                            {
                                GameObject.Find("Grog").GetComponent<Player>().money -= eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem.cost;
                                this.GetComponentInChildren<ShopInventorySlot>().currentItem = eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem;

                                this.GetComponentInChildren<ShopInventorySlot>().hasItem = true;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().currentItem = null;
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().hasItem = false;


                                this.GetComponentInChildren<ShopInventorySlot>().onSwap();
                                eventData.pointerDrag.GetComponent<ShopInventorySlot>().onSwap();
                            }
                        }
                    }
                }
            }
        }
    }
}
