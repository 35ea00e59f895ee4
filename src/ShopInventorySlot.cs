/*
 * Drives one draggable cell of the shop screen. It shows the icon of whatever Item or Armor it
 * holds, fills shared title, stats and cost texts while the pointer hovers over it, and follows
 * the mouse while dragged. The ShopSlot it sat under at Awake is remembered in parent.
 * ShopSlot.OnDrop reads that slot's shop flag, rewrites currentItem, currentArmor and the has
 * flags on both cells, then calls onSwap on each so their icons match the new contents. The hover
 * text and OnDrop both branch on hasItem and hasArmor, so these must stay in step with the held
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShopInventorySlot : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler 
{

    /// <summary>
    /// Set true by onSwap only for a Sword, Gun, Bow or Gloves item; ShopSlot also writes it
    /// directly during a trade.
    /// </summary>
    public bool hasItem = false;
    /// <summary>
    /// Consulted only when hasItem is false; onSwap sets it from currentArmor's type, and ShopSlot
    /// writes it during trades.
    /// </summary>
    public bool hasArmor = false;

    public Item currentItem;
    public Armor currentArmor;

    RectTransform rectTransform;

    CanvasGroup canvasGroup;

    Image imageDisplayed;

    /// <summary>
    /// The cell is reparented under this while dragged so it leaves its slot's layout; Awake looks
    /// it up by name.
    /// </summary>
    public Transform HighPrioParent;

    /// <summary>
    /// The holder slot captured at Awake. It keeps that value while the cell is reparented for a
    /// drag, so OnDrop and the hover colouring can still read which side the cell belongs to.
    /// </summary>
    public Transform parent;

    /// <summary>
    /// Sibling position inside parent, restored at the end of each drag so the cell returns to the
    /// same place among its siblings.
    /// </summary>
    int index;

    public GameObject titleText;

    public GameObject statsText;

    /// <summary>
    /// Unlike titleText and statsText, this is not looked up in Awake, so it must be assigned
    /// before the pointer first enters.
    /// </summary>
    public GameObject costText;

    void Awake()
    {
        // GameObject.Find returns only active objects with exactly these names; if one is absent,
        // the later GetComponent calls on it throw.
        titleText = GameObject.Find("ItemTitle");
        statsText = GameObject.Find("ItemStats");
        HighPrioParent = GameObject.Find("ShopMenu").transform;
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        imageDisplayed = GetComponent<Image>();
        parent = gameObject.transform.parent;

        // Taken once, before any drag, while the cell still sits in its home slot.
        index = rectTransform.GetSiblingIndex();
    }

    void OnEnable()
    {
        // Rebuilds the icon and the has flags from currentItem and currentArmor each time the cell
        // becomes active.
        onSwap();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Starts empty so that Fists, an unmatched type, or an empty cell leave the stats text
        // blank.
        string statsString = "";
        if (hasItem)
        {
            titleText.GetComponent<Text>().text = currentItem.itemName;

            costText.GetComponent<Text>().text = currentItem.cost.ToString();
           
            // On the shop side, the price turns red only when it exceeds the player's money, e.g.
            // cost 15 with money 10; an affordable shop price keeps the colour the text already
            // had. Prices on the player's side are always green.
            if(parent.GetComponent<ShopSlot>().shop == true)
            {
                if(currentItem.cost > GameObject.Find("Grog").GetComponent<Player>().money)
                {
                    costText.GetComponent<Text>().color = Color.red;
                } 
            }
            else
            {
               
                costText.GetComponent<Text>().color = Color.green;
            }

            // Each stat is printed with two decimals, so 1.5 shows as 1.50. Guns, bows and gloves
            // list the same four stats; Sword adds Cleave.
            if (currentItem.itemType == "Gun" || currentItem.itemType == "Bow")
            {
               
                statsString = currentItem.Damage.ToString("0.00") + " Damage\n" +
                              currentItem.attackSpeed.ToString("0.00") + " Attack Speed\n" +
                              currentItem.attackRange.ToString("0.00") + " Range\n" +
                              currentItem.knockback.ToString("0.00") + " Knockback\n";
                              
                              
            }

            if (currentItem.itemType == "Sword")
            {

                statsString = currentItem.Damage.ToString("0.00") + " Damage\n" +
                              currentItem.attackSpeed.ToString("0.00") + " Attack Speed\n" +
                              currentItem.attackRange.ToString("0.00") + " Range\n" +
                              currentItem.knockback.ToString("0.00") + " Knockback\n" +
                              currentItem.cleave.ToString("0.00") + " Cleave\n";

            }

            if (currentItem.itemType == "Gloves")
            {

                statsString = currentItem.Damage.ToString("0.00") + " Damage\n" +
                              currentItem.attackSpeed.ToString("0.00") + " Attack Speed\n" +
                              currentItem.attackRange.ToString("0.00") + " Range\n" +
                              currentItem.knockback.ToString("0.00") + " Knockback\n";


            }

            if (currentItem.itemType == "Fists")
            {
                statsString = "";
            }

        }
        else if (hasArmor)
        {
            // Mirrors the item branch: the same cost colouring, then five stats for each of the
            // four known armor types.
            titleText.GetComponent<Text>().text = currentArmor.armorName;

            costText.GetComponent<Text>().text = currentArmor.cost.ToString();

            if (parent.GetComponent<ShopSlot>().shop == true)
            {
                if (currentArmor.cost > GameObject.Find("Grog").GetComponent<Player>().money)
                {
                    costText.GetComponent<Text>().color = Color.red;
                }
            }
            else
            {

                costText.GetComponent<Text>().color = Color.green;
            }

            if (currentArmor.armorType == "Helmet")
            {
                statsString = currentArmor.defense.ToString("0.00") + " Defense\n" +
                              currentArmor.maxHp.ToString("0.00") + " Max HP\n" +
                              currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" +
                              currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" +
                              currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";
            }

            if (currentArmor.armorType == "Chestplate")
            {
                statsString = currentArmor.defense.ToString("0.00") + " Defense\n" +
                              currentArmor.maxHp.ToString("0.00") + " Max HP\n" +
                              currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" +
                              currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" +
                              currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";
            }

            // Leggings and Boots put a plus sign before Max HP and HP Regen; Helmet and Chestplate
            // do not.
            if (currentArmor.armorType == "Leggings")
            {
                statsString = currentArmor.defense.ToString("0.00") + " Defense\n" +
                              "+" + currentArmor.maxHp.ToString("0.00") + " Max HP\n" +
                              "+" + currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" +
                              currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" +
                              currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";
            }

            if (currentArmor.armorType == "Boots")
            {
                statsString = currentArmor.defense.ToString("0.00") + " Defense\n" +
                              "+" + currentArmor.maxHp.ToString("0.00") + " Max HP\n" +
                              "+" + currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" +
                              currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" +
                              currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";
            }
        }

        // Written once at the end, so a cell with neither flag clears the stats text but leaves
        // the title and cost as they were.
        statsText.GetComponent<Text>().text = statsString;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Resets all three texts. The black colour undoes the red or green set on enter.
        titleText.GetComponent<Text>().text = "";
        statsText.GetComponent<Text>().text = "";
        costText.GetComponent<Text>().text = "0";
        costText.GetComponent<Text>().color = Color.black;
    }

    public void OnPointerDown(PointerEventData eventData)
    {

        // Shrinks the cell while the pointer is held; OnPointerUp sets a slightly smaller 0.6
        // scale.
        gameObject.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

    }

    public void OnBeginDrag(PointerEventData eventData)
    {

        // With raycast blocking off, the pointer hits the ShopSlot beneath the dragged cell, so
        // that slot's OnDrop receives the drop.
        canvasGroup.blocksRaycasts = false;

        // Takes the cell out of its slot so it can move freely over the menu.
        transform.SetParent(HighPrioParent);

    }

    public void OnDrag(PointerEventData eventData)
    {

        // Puts the cell's pivot at the mouse position, in screen pixels, on every drag event.
        transform.position = Input.mousePosition;

    }

    public void OnEndDrag(PointerEventData eventData)
    {

        // The cell always goes back to its own slot, because a trade in OnDrop exchanges contents,
        // not cells.
        canvasGroup.blocksRaycasts = true;

        transform.SetParent(parent);

        // Restores the order captured in Awake; SetParent alone would append the cell as the last
        // child.
        rectTransform.SetSiblingIndex(index);

        // A fixed local offset inside the home slot, independent of where the drag ended.
        transform.localPosition = new Vector3(3f, 2.8f, 0);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
    }

    /// <summary>
    /// Syncs the sprite, the tint and the has flags with the held objects. Items are tried first;
    /// armor is examined only if that leaves hasItem false, so a cell holding both references shows
    /// the item.
    /// </summary>
    public void onSwap()
    {
       

        // A null item clears the sprite but not the tint; the armor block below then sets the
        // tint.
        if(currentItem == null)
        {
            imageDisplayed.sprite = null;
            hasItem = false;
        }
        else if(currentItem.itemType == "Fists")
        {
            imageDisplayed.sprite = null;
            // Fists draw nothing: the sprite is removed and the renderer is made fully
            // transparent.
            gameObject.GetComponent<CanvasRenderer>().SetColor(new Color(0, 0, 0, 0));
            hasItem = false;
        }
        else if(currentItem.itemType == "Sword")
        {
            // Each of the four weapon types shows its inventory sprite, tinted with the item's
            // colour.
            imageDisplayed.sprite = currentItem.inventoryImage;
            GetComponent<CanvasRenderer>().SetColor(currentItem.color);
            hasItem = true;
        }
        else if(currentItem.itemType == "Gun")
        {
            imageDisplayed.sprite = currentItem.inventoryImage;
            GetComponent<CanvasRenderer>().SetColor(currentItem.color);
            hasItem = true;
        }
        else if (currentItem.itemType == "Bow")
        {
            imageDisplayed.sprite = currentItem.inventoryImage;
            GetComponent<CanvasRenderer>().SetColor(currentItem.color);
            hasItem = true;
        }
        else if (currentItem.itemType == "Gloves")
        {
            imageDisplayed.sprite = currentItem.inventoryImage;
            GetComponent<CanvasRenderer>().SetColor(currentItem.color);
            hasItem = true;
        }
        // An item type matching no branch leaves hasItem unchanged, so this block runs only if it
        // was already false. A shown item skips this block and leaves hasArmor as callers set it.
        if(hasItem == false)
        {
            if (currentArmor == null)
            {
                // No item and no armor leaves an invisible, empty cell.
                imageDisplayed.sprite = null;
                gameObject.GetComponent<CanvasRenderer>().SetColor(new Color(0, 0, 0, 0));
                hasArmor = false;
                
            }
            else if (currentArmor.armorType == "Boots")
            {
                // All four armor types display the same way: the armor's sprite and colour.
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }
            else if (currentArmor.armorType == "Leggings")
            {
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }
            else if (currentArmor.armorType == "Chestplate")
            {
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }
            else if (currentArmor.armorType == "Helmet")
            {
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }
        }
    }
}
