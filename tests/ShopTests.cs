/*
 * Drives the shop through scripted input commands and checks money, slot contents, price colours
 * and stock that survives closing. OpenShop walks to the shopkeeper, talks, clicks through the
 * dialogue and accepts, then returns the menu's loader. Both tests seed Random with 7 first, so
 * the shop's stock is the same on every run. Cost and Goods read a slot's item when hasItem is set
 * and its armor otherwise.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// The commands run in order, and the menu can only be fetched by name once the final yes has
    /// opened it.
    /// </summary>
    ShopInventoryLoader OpenShop()
    {
        Run("goto Shopkeeper 2", "key e", "click 0", "click 0", "click 0", "button OptionsBox optionYes");
        return Get<ShopInventoryLoader>("ShopMenu");
    }

    /// <summary>
    /// A slot with no item is read as armor, so call these only on filled slots.
    /// </summary>
    static int Cost(ShopInventorySlot s) => s.hasItem ? s.currentItem.cost : s.currentArmor.cost;
    static Object Goods(ShopInventorySlot s) => s.hasItem ? s.currentItem : s.currentArmor;

    [Fact]
    public void TheShopBuysSellsSwapsRerollsAndKeepsItsStock()
    {
        Overworld();
        Random.InitState(7);
        Run("goto Sword");
        ShopInventoryLoader shop = OpenShop();
        // Later steps index slots 0 to stock-1, so they rely on the filled slots coming first.
        int stock = shop.shopslots.Count(s => s.hasItem || s.hasArmor);
        Assert.InRange(stock, 3, 7);
        Assert.Equal(stock, Get<Shopkeeper>("Shopkeeper").stashedWeapons.Count);
        Assert.Equal("Sword", shop.invSlots[0].currentItem.itemType);
        Assert.Equal("20", Get<Text>("ShopMoney").text);
        Assert.Equal(Color.green.ToString(), shop.reroller.color.ToString());

        // This picks the index of the lowest-priced filled slot, so the 20 starting money can
        // cover the purchase.
        int cheapest = Enumerable.Range(0, stock).OrderBy(i => Cost(shop.shopslots[i])).First();
        Object bought = Goods(shop.shopslots[cheapest]);
        int price = Cost(shop.shopslots[cheapest]);
        Run($"hover Shop{cheapest}");
        Assert.Equal(price.ToString(), Get<Text>("PriceText").text);
        Assert.Equal(Color.black.ToString(), Get<Text>("PriceText").color.ToString());
        Assert.Contains(" Speed\n", Get<Text>("ItemStats").text);
        Run($"unhover Shop{cheapest}", $"drag Shop{cheapest} ShopInv5");
        Assert.Equal(20 - price, Grog.money);
        Assert.Same(bought, Goods(shop.invSlots[5]));
        Assert.False(shop.shopslots[cheapest].hasItem || shop.shopslots[cheapest].hasArmor);

        Run("hover ShopInv0");
        Assert.Equal(Color.green.ToString(), Get<Text>("PriceText").color.ToString());
        // Selling the Sword brings money to 30 - price. With a price of 4, that is 16 after buying
        // and 26 after the sale, so the Sword fetches 10.
        Run($"unhover ShopInv0", $"drag ShopInv0 Shop{cheapest}");
        Assert.Equal(30 - price, Grog.money);

        int other = Enumerable.Range(0, stock).First(i => i != cheapest);
        Object swapped = Goods(shop.shopslots[other]);
        int otherPrice = Cost(shop.shopslots[other]);
        // Dropping owned goods onto a stocked slot swaps them. The bought goods return price and
        // the other goods cost otherPrice: 30 - price + price - otherPrice.
        Run($"drag ShopInv5 Shop{other}");
        Assert.Equal(30 - otherPrice, Grog.money);
        Assert.Same(swapped, Goods(shop.invSlots[5]));
        Assert.Same(bought, Goods(shop.shopslots[other]));

        Object[] before = shop.shopslots.Take(stock).Select(Goods).ToArray();
        // A reroll costs 5. Afterwards, none of the stashed weapons may be goods that were shown
        // before it.
        Run("button ShopMenu reroll");
        Assert.Equal(25 - otherPrice, Grog.money);
        Assert.Empty(Get<Shopkeeper>("Shopkeeper").stashedWeapons.Intersect(before.Select(g => ((Component)g).gameObject)));
        Object[] stocked = Get<Shopkeeper>("Shopkeeper").stashedWeapons.ToArray();

        // The wait lets the menu close before the inventory and equipment are checked.
        Run("button ShopMenu CloseTheWindow", "wait 1");
        Assert.Null(GameObject.Find("ShopMenu"));
        Assert.Same(swapped, shop.slots[5].hasItem ? shop.slots[5].currentItem : shop.slots[5].currentArmor);
        Assert.Equal("Come again!", Get<Text>("DialogueLine").text);
        // The Sword was sold, so the first slot falls back to Fists, and equipment mirrors the
        // first four slots.
        Assert.Equal("Fists", Grog.equippedItems[0].itemType);
        Assert.Equal(shop.slots.Take(4).Select(s => s.currentItem), Grog.equippedItems);
        Run("click 0");

        OpenShop();
        // Reopening must show the same rerolled weapons in the same order.
        Assert.Equal(stocked, shop.shopslots.Where(s => s.hasItem || s.hasArmor).Select(s => ((Component)Goods(s)).gameObject));
        Run("key tab");
        Assert.Null(GameObject.Find("ShopMenu"));
        Assert.Null(GameObject.Find("DialogueBox"));
        Assert.False(Grog.inDialogue);
    }

    [Fact]
    public void WhatGrogCannotPayForChangesNothing()
    {
        Overworld();
        Random.InitState(7);
        Run("goto Sword");
        // Money is zeroed before opening, so the reroll button starts red.
        Grog.money = 0;
        ShopInventoryLoader shop = OpenShop();
        Assert.Equal(Color.red.ToString(), shop.reroller.color.ToString());
        Object[] stock = shop.shopslots.Where(s => s.hasItem || s.hasArmor).Select(Goods).ToArray();
        // A cost above 10 matters because the Sword sells for 10. Swapping it for such goods would
        // still need money Grog lacks.
        int dear = System.Array.FindIndex(shop.shopslots, s => (s.hasItem || s.hasArmor) && Cost(s) > 10);
        Run($"hover Shop{dear}");
        Assert.Equal(Color.red.ToString(), Get<Text>("PriceText").color.ToString());
        Run($"unhover Shop{dear}", "drag Shop0 ShopInv5", $"drag ShopInv0 Shop{dear}", "button ShopMenu reroll");
        Assert.Equal(0, Grog.money);
        Assert.False(shop.invSlots[5].hasItem || shop.invSlots[5].hasArmor);
        Assert.Equal("Sword", shop.invSlots[0].currentItem.itemType);
        Assert.Equal(stock, shop.shopslots.Where(s => s.hasItem || s.hasArmor).Select(Goods));
    }
}
