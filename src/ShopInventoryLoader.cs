/*
 * Runs the shop window: the player's 30 inventory slots are mirrored into invSlots, and shopslots
 * are filled from the current Shopkeeper sk. transfer generates fresh stock, while transferLite
 * shows again the stock stashed on sk from an earlier visit. Closing calls UnTransferLite, which
 * copies invSlots back into the inventory and saves what remains in the shop slots to
 * sk.stashedWeapons. reroll pays 5 money to destroy the current stock and generate new stock. Each
 * slot loop indexes 30 entries, so slots, invSlots and shopslots each need at least 30.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopInventoryLoader : MonoBehaviour
{
    public InventorySlot[] slots;
    public ShopInventorySlot[] invSlots;
    public ShopInventorySlot[] shopslots;
    public Shopkeeper sk;
    public generateItem gen;
    public List<GameObject> GenItems;
    public Dialogue currentDialogue;
    public GameObject costText;
    public Image reroller;

    private bool closedByKey;

    private void Update()
    {

        // Player.Update reads the same keys. Closing by key takes the other dialogue index in
        // CloseTheWindow.
        if (Input.GetKeyDown("tab"))
        {
            closedByKey = true;
            CloseTheWindow();
        }

        if (Input.GetKeyDown("t"))
        {
            closedByKey = true;
            CloseTheWindow();
        }


        // Money is read from the object named Grog every frame. The reroll button turns green at 5
        // or more, which is the reroll price.
        costText.GetComponent<Text>().text = GameObject.Find("Grog").GetComponent<Player>().money.ToString();

        if (GameObject.Find("Grog").GetComponent<Player>().money >= 5)
        {
            reroller.color = Color.green;
        }
        else
        {
            reroller.color = Color.red;
        }
    }

    public void reroll()
    {
        // The stash is cleared before UnTransfer so the old stock is not kept. UnTransfer destroys
        // the shop items and returns the inventory, then transfer generates new stock and mirrors
        // the inventory again.
        if (GameObject.Find("Grog").GetComponent<Player>().money >= 5)
        {
            sk.stashedWeapons.Clear();
            UnTransfer();
            transfer();
            // Refreshes every mirrored inventory slot's display after the swap.
            for (int i = 0; i < 30; i++)
            {
                invSlots[i].onSwap();
            }
            GameObject.Find("Grog").GetComponent<Player>().money -= 5;
        }
    }

    public void transfer()
    {
        // Random.Range with ints excludes the maximum, so the +1 makes the count run from
        // numOfItems − flux to numOfItems + flux inclusive; 5 and 2 give 3 to 7 items.
        int itemNum = UnityEngine.Random.Range(sk.numOfItems - sk.numOfItemsFlux, sk.numOfItems + sk.numOfItemsFlux + 1);
        // Copies the shopkeeper's settings into the generator before any item is made.
        gen.prefabs = sk.weaponTypes;
        gen.prefix = sk.prefix;
        gen.baseDamage = sk.damage;
        gen.baseSpeed = sk.speed;
        gen.baseRange = sk.range;
        gen.baseKnockback = sk.knockBack;
        gen.baseCleave = sk.cleave;
        gen.baseDefense = sk.defense;
        gen.baseMaxHP = sk.maxHp;
        gen.baseRegen = sk.HpRegen;
        gen.baseMoveSpeed = sk.MoveSpeed;
        gen.baseJump = sk.JumpHeight;
        gen.spawnColor = sk.color;
        gen.baseCost = sk.cost;
        for (int i = 0; i < itemNum; i++)
        {
            gen.generateTheItem();
            // Each generated object is moved under GlobalInventory and collected in GenItems.
            gen.TheItem.transform.parent = GameObject.Find("GlobalInventory").transform;
            GenItems.Add(gen.TheItem);
        }
        for (int i = 0; i < GenItems.Count; i++)
        {
            // Objects without an Item component are treated as Armor.
            if (GenItems[i].GetComponent<Item>() != null)
            {
                shopslots[i].currentItem = GenItems[i].GetComponent<Item>();
            }
            else
            {
                shopslots[i].currentArmor = GenItems[i].GetComponent<Armor>();
            }
            shopslots[i].onSwap();
        }

        for (int i = 0; i < 30; i++)
        {
            // Both references are cleared first, so a slot that is now empty keeps no item from an
            // earlier mirror.
            invSlots[i].currentItem = null;
            invSlots[i].currentArmor = null;
            if (slots[i].hasItem)
            {
                invSlots[i].currentItem = slots[i].currentItem;
                invSlots[i].onSwap();
            }
            else if (slots[i].hasArmor)
            {
                invSlots[i].currentArmor = slots[i].currentArmor;
                invSlots[i].onSwap();
            }
            else
            {
                invSlots[i].onSwap();
            }
        }

        // The new stock is kept on the shopkeeper, and GenItems is emptied for the next call.
        foreach (GameObject obj in GenItems)
        {
            sk.stashedWeapons.Add(obj);
        }

        GenItems.Clear();
    }
    /// <summary>
    /// Reopens the shop without generating: it mirrors the inventory, empties all 30 shop slots,
    /// then refills them in order from sk.stashedWeapons.
    /// </summary>
    public void transferLite()
    {
        for (int i = 0; i < 30; i++)
        {
            if (slots[i].hasItem)
            {
                invSlots[i].currentItem = slots[i].currentItem;
                invSlots[i].onSwap();
            }
            else if (slots[i].hasArmor)
            {
                invSlots[i].currentArmor = slots[i].currentArmor;
                invSlots[i].onSwap();
            }
            else
            {
                invSlots[i].onSwap();
            }


            shopslots[i].currentItem = null;
            shopslots[i].currentArmor = null;
            shopslots[i].onSwap();

        }
        for (int i = 0; i < sk.stashedWeapons.Count; i++)
        {
            if (sk.stashedWeapons[i].GetComponent<Item>() != null)
            {
                shopslots[i].currentItem = sk.stashedWeapons[i].GetComponent<Item>();
            }
            else
            {
                shopslots[i].currentArmor = sk.stashedWeapons[i].GetComponent<Armor>();
            }
            shopslots[i].onSwap();
        }
    }
    /// <summary>
    /// Returns the mirrored inventory to the real slots and destroys the GameObject of every item
    /// still in a shop slot, leaving the shop empty.
    /// </summary>
    public void UnTransfer()
    {
        for (int i = 0; i < 30; i++)
        {
            slots[i].currentArmor = null;
            slots[i].currentItem = null;
            slots[i].onSwap();
            if (invSlots[i].hasItem)
            {
                slots[i].currentItem = invSlots[i].currentItem;
                slots[i].onSwap();
            }
            else if (invSlots[i].hasArmor)
            {
                slots[i].currentArmor = invSlots[i].currentArmor;
                slots[i].onSwap();
            }
            else
            {
                slots[i].currentItem = invSlots[i].currentItem;
                slots[i].currentArmor = invSlots[i].currentArmor;
                slots[i].onSwap();
            }

            if (shopslots[i].hasItem)
            {
                Destroy(shopslots[i].currentItem.gameObject);
                shopslots[i].currentItem = null;
                shopslots[i].onSwap();
            }
            else if (shopslots[i].hasArmor)
            {
                Destroy(shopslots[i].currentArmor.gameObject);
                shopslots[i].currentArmor = null;
                shopslots[i].onSwap();
            }

            if (invSlots[i].hasItem)
            {
                invSlots[i].currentItem = null;
                invSlots[i].onSwap();
            }
            else if (invSlots[i].hasArmor)
            {
                invSlots[i].currentArmor = null;
                invSlots[i].onSwap();
            }

            GenItems.Clear();
        }
    }

    /// <summary>
    /// Returns the inventory the same way as UnTransfer but keeps the shop items. Each item still
    /// in a shop slot is added by its thisObj to the rebuilt stash, in slot order, so transferLite
    /// later shows the same stock.
    /// </summary>
    public void UnTransferLite()
    {
        sk.stashedWeapons.Clear();
        for (int i = 0; i < 30; i++)
        {
            slots[i].currentArmor = null;
            slots[i].currentItem = null;
            slots[i].onSwap();
            if (invSlots[i].hasItem)
            {
                slots[i].currentItem = invSlots[i].currentItem;
                slots[i].onSwap();
            }
            else if (invSlots[i].hasArmor)
            {
                slots[i].currentArmor = invSlots[i].currentArmor;
                slots[i].onSwap();
            }
            else
            {
                slots[i].currentItem = invSlots[i].currentItem;
                slots[i].currentArmor = invSlots[i].currentArmor;
                slots[i].onSwap();
            }

            if (shopslots[i].hasItem)
            {
                sk.stashedWeapons.Add(shopslots[i].currentItem.thisObj);
                shopslots[i].currentItem = null;
                shopslots[i].onSwap();
            }
            else if (shopslots[i].hasArmor)
            {
                sk.stashedWeapons.Add(shopslots[i].currentArmor.thisObj);
                shopslots[i].currentArmor = null;
                shopslots[i].onSwap();
            }

            if (invSlots[i].hasItem)
            {
                invSlots[i].currentItem = null;
                invSlots[i].onSwap();
            }
            else if (invSlots[i].hasArmor)
            {
                invSlots[i].currentArmor = null;
                invSlots[i].onSwap();
            }
        }
    }

    public void CloseTheWindow()
    {
        // The inventory and stash are saved before the window is hidden. The two menuOpen calls
        // leave the menu flag as it was; starting from false, the second call closes the menu and
        // quest panels and relocks the cursor.
        UnTransferLite();
        if (!closedByKey)
        {
            gameObject.SetActive(false);
            GameObject.Find("Grog").GetComponent<Player>().menuOpen();
            GameObject.Find("Grog").GetComponent<Player>().menuOpen();
            // Index is set before NextLine. The normal close advances to the last line, and the
            // key branch uses Length - 1, past the second-to-last line.
            currentDialogue.index = currentDialogue.lines.Length - 2;
            sk = null;
            currentDialogue.NextLine();
        }
        else
        {
            gameObject.SetActive(false);
            GameObject.Find("Grog").GetComponent<Player>().menuOpen();
            GameObject.Find("Grog").GetComponent<Player>().menuOpen();
            currentDialogue.index = currentDialogue.lines.Length - 1;
            sk = null;
            currentDialogue.NextLine();
            // Reset so the next close counts as a normal one unless a key sets it again.
            closedByKey = false;
        }
    }
}
