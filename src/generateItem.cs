using UnityEngine;

/// <summary>
/// Rolls whether to drop, then makes one random prefab with a random modifier scaling its base
/// stats.
/// </summary>
public class generateItem : MonoBehaviour
{
    //the set of prefab items that generateItem can pull from
    public GameObject[] prefabs;

    //the chosen item that will be spawned by generateItem
    public GameObject TheItem;

    //the modifier that is randomly chosen by the generateModifier to be applied to TheItem
    public Modifier modifier;

    //String that is concatanated with TheItem's name to make it clear this is a modified item
    public string prefix;

    //the chance that this item will actually be spawned
    public float dropRate;

    //the base values for a given Item that will be modified by the modifier
    public float baseDamage;
    float modDamage;
    public float baseSpeed;
    float modSpeed;
    public float baseRange;
    float modRange;
    public float baseKnockback;
    float modKB;
    public float baseCleave;
    float modCleave;
    public float baseDefense;
    float modDefense;
    public float baseMaxHP;
    float modHP;
    public float baseRegen;
    float modRegen;
    public float baseMoveSpeed;
    float modMoveSpeed;
    public float baseJump;
    float modJump;

    public int baseCost;
    int modCost;
    public Color spawnColor;

    void Start()
    {
          

     }

    //generateTheItem() randomly chooses if it will create an item, and then generates a random item if it will.
    public void generateTheItem()
    {
        
        //if this is randomly chosen to create an item it will do so, else it will not
        //drop rate must be set to its max value to always create an item
        if(Random.value < dropRate)
        {

        //Chooses which item to spawn from an array of possible items
        TheItem = Instantiate(prefabs[Random.Range(0,prefabs.Length)]);
        //generates the modifier to be applied to TheItem
        generateModifier();
        // The new item starts inactive; enabling it is left to whoever uses TheItem.
        TheItem.SetActive(false);

        //the item name is modified to include the prefix and the modifier's title
        //notice that the type of item is pulled from the prefab's name, so DO NOT CHANGE THE PREFABS' NAMES
        if(TheItem.GetComponent<Item>() != null)
        {
            // The name is the modifier title, then prefix, then the prefab's item type, e.g.
            // "Sharp" + "" + " " + "Sword".
            TheItem.GetComponent<Item>().itemName = modifier.title + prefix + " " + TheItem.GetComponent<Item>().itemType;
            // Only the weapon stats are copied to an Item; armour stats computed by
            // generateModifier are ignored.
            TheItem.GetComponent<Item>().Damage = modDamage;
            TheItem.GetComponent<Item>().attackSpeed = modSpeed;
            TheItem.GetComponent<Item>().attackRange = modRange;
            TheItem.GetComponent<Item>().knockback = modKB;
            TheItem.GetComponent<Item>().cleave = modCleave;
            TheItem.GetComponent<Item>().color = spawnColor;
            TheItem.GetComponent<Item>().cost = modCost;

            TheItem.GetComponent<Item>().updateStats();
        }
        else
        {
            // Prefabs without an Item are taken to have an Armor component.
            TheItem.GetComponent<Armor>().armorName = modifier.title + prefix + " " + TheItem.GetComponent<Armor>().armorType;
            TheItem.GetComponent<Armor>().defense = modDefense;
            TheItem.GetComponent<Armor>().maxHp = modHP;
            TheItem.GetComponent<Armor>().HpRegen = modRegen;
            TheItem.GetComponent<Armor>().moveSpeed = modMoveSpeed;
            TheItem.GetComponent<Armor>().jumpHeight = modJump;
            TheItem.GetComponent<Armor>().color = spawnColor;
            TheItem.GetComponent<Armor>().cost = modCost;

            TheItem.GetComponent<Armor>().updateStats();

        }
        }
    }

    //We chose to place Modifier variables and logic in a separate script, here we find a random Modifier to be applied to 
    //an item and apply that modifier's multipliers to an item's base values
    private void generateModifier()
    {
        // A modifier is picked at random from GlobalInventory's mods, which must hold at least one
        // entry.
        modifier = GameObject.Find("GlobalInventory").GetComponent<GlobalInventory>().mods[Random.Range(0, GameObject.Find("GlobalInventory").GetComponent<GlobalInventory>().mods.Length)];
        modDamage = baseDamage * modifier.damageAMP;
        modSpeed = baseSpeed * modifier.speedAMP;
        modRange = baseRange * modifier.rangeAMP;
        modKB = baseKnockback * modifier.knockBackAMP;
        modCleave = baseCleave * modifier.cleaveAMP;
        modDefense = baseDefense * modifier.defenseAMP;
        modHP = baseMaxHP * modifier.HPAMP;
        modRegen = baseRegen * modifier.regenAMP;
        modMoveSpeed = baseMoveSpeed * modifier.movespeedAMP;
        modJump = baseJump * modifier.jumpAMP;
        // Cost is truncated toward zero, e.g. 15 times 1.5 gives 22.
        modCost = (int)(baseCost * modifier.costAMP);
    }



    // Update is called once per frame
    void Update()
    {

    }
}
