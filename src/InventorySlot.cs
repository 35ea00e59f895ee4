/*
 * Draggable inventory UI cell that holds an Item or an Armor, shows its sprite and tint, fills the
 * hover title and stat text, and flags EquipSlots for a refresh when it is an equip slot. onSwap
 * is the single place that turns currentItem and currentArmor into the displayed image and the
 * hasItem and hasArmor flags. GlobalInventory calls it after assigning a pickup, and OnEnable
 * calls it so a reactivated slot redraws. Dragging lifts the cell to a top-level parent and snaps
 * it back home on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventorySlot : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public bool hasItem;
    public bool hasArmor;
    public Item currentItem;
    public Armor currentArmor;

    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    public Image imageDisplayed;
    public Transform HighPrioParent;
    private Transform parent;
    private int index;

    public bool equipSlot;
    public string equipType;
    public GameObject equipHolder;

    public Item Empty;

    public GameObject titleText;
    public GameObject statsText;

    /// <summary>
    /// Scene objects are located by name, so HoverTitle, HoverItemStats, EquipSlots and
    /// InventoryBackGround must exist when the slot wakes.
    /// </summary>
    void Awake(){
        titleText = GameObject.Find("HoverTitle");
        statsText = GameObject.Find("HoverItemStats");
        equipHolder = GameObject.Find("EquipSlots");

        HighPrioParent = GameObject.Find("InventoryBackGround").transform;
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        imageDisplayed = GetComponent<Image>();
        // The original parent and sibling index are recorded here so OnEndDrag can put the cell
        // back in its exact place in the layout.
        parent = gameObject.transform.parent;
        index = rectTransform.GetSiblingIndex();

    }

    /// <summary>
    /// Awake runs before OnEnable on the same object, so the cached references exist before this
    /// redraw.
    /// </summary>
    void OnEnable(){
        onSwap();
    }

    public void OnPointerEnter(PointerEventData eventData){
        // Stays empty when the slot holds nothing or an unlisted type, which clears the stat text.
        string statString = "";
        if(hasItem){
        titleText.GetComponent<Text>().text = currentItem.itemName;
        // Gun, Bow and Gloves show four stats, Sword adds cleave, and Fists shows none but still
        // sets the title. Values use two decimals, so 1.5 reads 1.50.
        if(currentItem.itemType == "Gun" || currentItem.itemType == "Bow")
        {
            statString = currentItem.Damage.ToString("0.00") + " Damage\n" + currentItem.attackSpeed.ToString("0.00") + " Attack Speed\n" + currentItem.attackRange.ToString("0.00") + " Range\n" + currentItem.knockback.ToString("0.00") + " Knockback\n";
        }
        else if(currentItem.itemType == "Sword")
        {
            statString = currentItem.Damage.ToString("0.00") + " Damage\n" + currentItem.attackSpeed.ToString("0.00") + " Attack Speed\n" + currentItem.attackRange.ToString("0.00") + " Range\n" + currentItem.knockback.ToString("0.00") + " Knockback\n" + currentItem.cleave.ToString("0.00") + " Cleave\n";
        }
        else if (currentItem.itemType == "Gloves")
        {
            statString = currentItem.Damage.ToString("0.00") + " Damage\n" + currentItem.attackSpeed.ToString("0.00") + " Attack Speed\n" + currentItem.attackRange.ToString("0.00") + " Range\n" + currentItem.knockback.ToString("0.00") + " Knockback\n";

        }
        else if(currentItem.itemType == "Fists")
        {
                statString = "";
        }
        }
        // Checked after the item, so if both flags were set the armor title and stats win.
        if(hasArmor){
            titleText.GetComponent<Text>().text = currentArmor.armorName;
            if(currentArmor.armorType == "Helmet")
            {
                statString = currentArmor.defense.ToString("0.00") + " Defense\n" + currentArmor.maxHp.ToString("0.00") + " Max HP\n" + currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" + currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" + currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";
            }
            else if (currentArmor.armorType == "Chestplate")
            {
                statString = currentArmor.defense.ToString("0.00") + " Defense\n" + currentArmor.maxHp.ToString("0.00") + " Max HP\n" + currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" + currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" + currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";

            }
            else if (currentArmor.armorType == "Leggings")
            {
                // Leggings and Boots put a plus sign before Max HP and HP Regen, while Helmet and
                // Chestplate do not.
                statString = currentArmor.defense.ToString("0.00") + " Defense\n+" + currentArmor.maxHp.ToString("0.00") + " Max HP\n+" + currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" + currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" + currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";

            }
            else if (currentArmor.armorType == "Boots")
            {
                statString = currentArmor.defense.ToString("0.00") + " Defense\n+" + currentArmor.maxHp.ToString("0.00") + " Max HP\n+" + currentArmor.HpRegen.ToString("0.00") + " HP Regen\n" + currentArmor.moveSpeed.ToString("0.00") + " Move Speed\n" + currentArmor.jumpHeight.ToString("0.00") + " Jump Height\n";

            }
        }

        statsText.GetComponent<Text>().text = statString;
    }

    public void OnPointerExit(PointerEventData eventData){
        titleText.GetComponent<Text>().text = "";
        statsText.GetComponent<Text>().text = "";
    }

    public void OnPointerDown(PointerEventData eventData){

        // Pressing scales the cell to 0.7 and OnPointerUp returns it to 0.6, so a pressed cell
        // looks slightly larger.
        this.gameObject.transform.localScale = new Vector3(.7f, .7f, 1f);
    }

    public void OnBeginDrag(PointerEventData eventData){
        // Turning off raycast blocking lets the pointer reach the cell underneath while this one
        // follows the mouse.
        canvasGroup.blocksRaycasts = false;
        // Reparenting under the background draws the dragged cell above its neighbours.
        transform.SetParent(HighPrioParent);
    }

    public void OnDrag(PointerEventData eventData){
        transform.position = Input.mousePosition;
        

    }

    public void OnEndDrag(PointerEventData eventData){
        canvasGroup.blocksRaycasts = true;
        transform.SetParent(parent);
        rectTransform.SetSiblingIndex(index);
        // The fixed local offset is the resting spot inside the parent, and this method itself
        // does not move currentItem or currentArmor to another slot.
        transform.localPosition = new Vector3(3f,2.8f,0f);
    }

    public void OnPointerUp(PointerEventData eventData){
        this.gameObject.transform.localScale = new Vector3(.6f, .6f, 1f);
    }

    public void onSwap(){
        if(currentItem == null){
            // From here on currentItem is never null, so the type checks below and EquipSlots can
            // read it.
            currentItem = Empty;
            hasItem = false;
        }
        // A Fists item counts as no item: the sprite is cleared and the cell made fully
        // transparent so it looks empty.
        if(currentItem.itemType == "Fists"){
            imageDisplayed.sprite = null;
            gameObject.GetComponent<CanvasRenderer>().SetColor(new Color(0,0,0,0));
            hasItem = false;
        }
        else if(currentItem.itemType == "Sword"){
            imageDisplayed.sprite = currentItem.inventoryImage;
            GetComponent<CanvasRenderer>().SetColor(currentItem.color);
            hasItem = true;
        }
        else if(currentItem.itemType == "Gun"){
            imageDisplayed.sprite = currentItem.inventoryImage;
            GetComponent<CanvasRenderer>().SetColor(currentItem.color);
            hasItem = true;
        }
        else if(currentItem.itemType == "Bow"){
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
        // Armor is considered only when no item is shown, so a slot with a visible weapon ignores
        // currentArmor. An item or armor type outside the listed names leaves the flags as they
        // were.
        if(!hasItem){
            if(currentArmor == null){
                imageDisplayed.sprite = null;
                gameObject.GetComponent<CanvasRenderer>().SetColor(new Color(0,0,0,0));
                hasArmor = false;
            }
            else if(currentArmor.armorType == "Boots"){
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }
            else if(currentArmor.armorType == "Leggings"){
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }
            else if(currentArmor.armorType == "Chestplate"){
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }
            else if(currentArmor.armorType == "Helmet"){
                imageDisplayed.sprite = currentArmor.inventoryImage;
                GetComponent<CanvasRenderer>().SetColor(currentArmor.color);
                hasArmor = true;
            }

            
        }
        // Only a flag is set here, and EquipSlots applies the change on its next Update.
        if(equipSlot){
            equipHolder.GetComponent<EquipSlots>().refreshes = true;
        }
    }

    
    // Update is called once per frame
    void Update()
    {
        
    }
}
