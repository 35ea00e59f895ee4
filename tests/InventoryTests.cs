/*
 * Checks picking up coins and items, generated loot stats, the item limit, the inventory screen,
 * and dragging items and armour between slots. Slot finds an InventorySlot by its parent object's
 * name, while Inv indexes GlobalInventory.slotsInOrder. In these tests weapons picked up land from
 * Inv0 on and armour from Inv4 on, and HelmetSlot, PantsSlot and BootsSlot are the equip slots.
 * Most drags are checked both on the slots and on Grog's equippedItems, equippedArmor or stats.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    static InventorySlot Slot(string name) => GameObject.Find(name).GetComponentInChildren<InventorySlot>();
    static InventorySlot Inv(int index) => Get<GlobalInventory>("GlobalInventory").slotsInOrder[index];

    [Fact]
    public void CoinsPayOnceAndPickupsFillTheFirstFreeSlots()
    {
        Overworld();
        // A fixed seed makes the drop repeat on every run, and a drop rate of 0 keeps an item out
        // of it.
        Random.InitState(3);
        Get<generateItem>("Slime").dropRate = 0;
        Get<ItemDrop>("Slime").spawnItem();
        int value = Get<CoinPickup>("Coin(Clone)").money;
        Run("goto Coin(Clone) 0");
        // Grog starts with 20 money. The coin pays its value once and is then gone, so a second
        // goto finds no object.
        Assert.Equal(20 + value, Grog.money);
        Assert.Contains("no object named Coin(Clone)", Run("goto Coin(Clone) 0"));

        Item sword = Get<Item>("Sword");
        Armor helmet = Get<Armor>("Helmet");
        // The sword becomes Inv0 and Grog's first weapon, the gun his second, and the helmet goes
        // to Inv4. The sword is moved under GlobalInventory and deactivated.
        Run("goto Sword", "goto Helmet", "goto Gun");
        Assert.Equal("GlobalInventory", sword.transform.parent.name);
        Assert.False(sword.gameObject.activeSelf);
        Assert.Contains(sword, Get<GlobalInventory>("GlobalInventory").GlobalItemList);
        Assert.Same(sword, Inv(0).currentItem);
        Assert.Same(sword, Grog.equippedItems[0]);
        Assert.Equal("Gun", Grog.equippedItems[1].itemType);
        Assert.Same(helmet, Inv(4).currentArmor);
        Run("key tab");
        // With the menu open the selector shows the current weapon's inventory image.
        Assert.Same(sword.inventoryImage, GameObject.Find("UISelector").GetComponentInChildren<Image>().sprite);
    }

    [Fact]
    public void GeneratedLootTakesTheModifiersNameAndStatsAndArmourIsScaledBySlot()
    {
        Overworld();
        generateItem gen = Get<generateItem>("Slime");
        GameObject[] prefabs = gen.prefabs;
        gen.dropRate = 0;
        gen.generateTheItem();
        // With drop rate 0 no item is generated.
        Assert.True(gen.TheItem == null);

        gen.dropRate = 1;
        gen.prefabs = new[] { prefabs[0] };
        gen.generateTheItem();
        Item sword = gen.TheItem.GetComponent<Item>();
        // A generated name puts the modifier title first. A sword's damage is 3 * damageAMP, its
        // DamageR is 1.3 times that, and its cost truncates 10 * costAMP, e.g. a costAMP of 1.25
        // gives 12.
        Assert.Equal(gen.modifier.title + " Sword", sword.itemName);
        Assert.Equal(3 * gen.modifier.damageAMP, sword.Damage);
        Assert.Equal(sword.Damage * 1.3f, sword.DamageR);
        Assert.Equal((int)(10 * gen.modifier.costAMP), sword.cost);

        gen.prefabs = new[] { prefabs[4] };
        gen.generateTheItem();
        Armor helmet = gen.TheItem.GetComponent<Armor>();
        Assert.Equal(gen.modifier.title + " Helmet", helmet.armorName);
        // Helmet stats are halved for the slot: defense is 5 * defenseAMP * 0.5, and cost is
        // halved after truncating, e.g. 1.25 gives 12, then 6.
        Assert.Equal(5 * gen.modifier.defenseAMP * 0.5f, helmet.defense);
        Assert.Equal((int)((int)(10 * gen.modifier.costAMP) * 0.5f), helmet.cost);

        // Opaque gloves and boots, dropped, wear their material on every part.
        foreach (GameObject prefab in new[] { prefabs[3], prefabs[7] })
        {
            gen.prefabs = new[] { prefab };
            Get<ItemDrop>("Slime").spawnItem();
            Assert.All(gen.TheItem.GetComponentsInChildren<Renderer>(), r => Assert.Equal(prefab.name, r.sharedMaterial.name));
        }
    }

    [Fact]
    public void AWeaponIsNotTakenOnceThirtyItemsAreHeld()
    {
        Overworld();
        GlobalInventory inventory = Get<GlobalInventory>("GlobalInventory");
        // Thirty entries fill the inventory, so the sword is left in the world, still active, and
        // Inv0 stays empty.
        inventory.GlobalItemList.AddRange(Enumerable.Repeat(Grog.equippedItems[0], 30));
        Item sword = Get<Item>("Sword");
        Run("goto Sword");
        Assert.DoesNotContain(sword, inventory.GlobalItemList);
        Assert.True(sword.gameObject.activeSelf);
        Assert.False(Inv(0).hasItem);
    }

    [Fact]
    public void TheInventoryScreenShowsStatsAndEquippedArmourAddsToGrog()
    {
        Overworld();
        Run("goto Helmet", "goto Leggings", "goto Boots", "key tab");
        // Opening the menu frees the cursor and sets MouseLook's menu flag.
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(GameObject.Find("PlayerCamera").GetComponent<MouseLook>().menu);
        Run("hover Inv5");
        Assert.Equal("Leggings", Get<Text>("HoverTitle").text);
        // Hover text puts each stat on its own line with two decimals. Unhovering empties the
        // title and stats.
        Assert.Equal("4.00 Defense\n+2.00 Max HP\n+0.08 HP Regen\n0.80 Move Speed\n0.40 Jump Height\n", Get<Text>("HoverItemStats").text);
        Run("hover Inv4");
        Assert.StartsWith("3.00 Defense\n1.00 Max HP", Get<Text>("HoverItemStats").text);
        Run("unhover Inv4");
        Assert.Equal("", Get<Text>("HoverTitle").text + Get<Text>("HoverItemStats").text);

        // Equipping the three pieces adds to Grog's stats. Defense 8 includes the helmet's 3 and
        // the leggings' 4 shown on hover, and max health rises from 10 to 13.4.
        Assert.Contains("defense 8 speed 17.9 jump 3.95 regen 0.28", Run("drag Inv4 HelmetSlot", "drag Inv5 PantsSlot", "drag Inv6 BootsSlot", "show"));
        Assert.Contains("health 10.0/13.4", Run("show"));
        // equippedArmor runs helmet, an empty second place, leggings, boots.
        Assert.Equal(new[] { "Helmet", null, "Leggings", "Boots" }, Grog.equippedArmor.Select(a => a == null ? null : a.armorName));

        // The tabs switch between Menu and QuestUI, and tab then closes the menu and locks the
        // cursor again.
        Run("button QuestsTab ToQuests");
        Assert.NotNull(GameObject.Find("QuestUI"));
        Assert.Null(GameObject.Find("Menu"));
        Run("button InventoryTab ToInventory", "key tab");
        Assert.Null(GameObject.Find("Menu"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void EquipSlotsTurnAwayWhatDoesNotFitThem()
    {
        Overworld();
        Run("goto Sword", "goto Helmet", "goto Boots", "key tab");
        // The helmet slot turns away the boots and the sword, and weapon slot Inv1 turns away the
        // helmet. Each stays where it was, and defense stays 0.
        Run("drag Inv5 HelmetSlot", "drag Inv0 HelmetSlot", "drag Inv4 Inv1");
        Assert.False(Slot("HelmetSlot").hasArmor);
        Assert.Equal("Boots", Slot("Inv5").currentArmor.armorType);
        Assert.Equal("Sword", Slot("Inv0").currentItem.itemType);
        Assert.False(Slot("Inv1").hasArmor);
        Assert.Equal(0, Grog.defense);
        // The helmet fits, which raises defense to 3.
        Run("drag Inv4 HelmetSlot");
        Assert.Equal("Helmet", Grog.equippedArmor[0].armorType);
        Assert.Equal(3, Grog.defense);

        // Dragged out of an equip slot, it takes back only what fits it.
        Run("drag Inv0 Inv5", "drag Inv0 Inv10", "drag HelmetSlot Inv10", "drag HelmetSlot Inv5");
        // The sword cannot swap with the boots in Inv5 but moves into empty Inv10. The helmet
        // cannot swap with the sword or the boots, so it stays equipped.
        Assert.Equal("Boots", Slot("Inv5").currentArmor.armorType);
        Assert.Equal("Sword", Slot("Inv10").currentItem.itemType);
        Assert.Equal("Helmet", Slot("HelmetSlot").currentArmor.armorType);
        // An empty slot takes the helmet, and defense falls back to 0.
        Run("drag HelmetSlot Inv11");
        Assert.Equal("Helmet", Slot("Inv11").currentArmor.armorType);
        Assert.Equal(0, Grog.defense);
    }

    [Fact]
    public void DragsSwapItemsAndArmourOrMoveIntoAnEmptySlot()
    {
        Overworld();
        Run("goto Sword", "goto Gun", "goto Helmet", "goto Boots", "key tab");
        Run("drag Inv0 Inv1");
        // Swapping Inv0 and Inv1 also swaps Grog's first two weapons.
        Assert.Equal(new[] { "Gun", "Sword" }, Grog.equippedItems.Take(2).Select(i => i.itemType));
        Run("drag Inv4 Inv5");
        Assert.Equal("Boots", Slot("Inv4").currentArmor.armorType);
        // Moving the sword to empty Inv10 leaves Fists as the second weapon.
        Run("drag Inv1 Inv10");
        Assert.Equal("Fists", Grog.equippedItems[1].itemType);
        // The boots in Inv4 dropped on the sword in Inv10 swap with it, so Inv4 then holds the
        // sword and Inv10 only the boots.
        Run("drag Inv4 Inv10");
        Assert.Equal("Sword", Slot("Inv4").currentItem.itemType);
        Assert.True(Slot("Inv10").hasArmor && !Slot("Inv10").hasItem);
        Assert.Equal("Boots", Slot("Inv10").currentArmor.armorType);
    }
}
