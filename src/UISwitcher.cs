/*
 * Switches between the quest and inventory menus, keeping one active, and tells the quest menu's
 * BuildQuests when it opens or closes.
 */
using UnityEngine;

public class UISwitcher : MonoBehaviour
{
    public GameObject questmenu;
    public GameObject inventorymenu;

    public void ToQuests()
    {
        questmenu.SetActive(true);
        questmenu.GetComponent<BuildQuests>().QuestUiOpened();
        inventorymenu.SetActive(false);
    }
    public void ToInventory()
    {
        questmenu.SetActive(false);
        questmenu.GetComponent<BuildQuests>().QuestUiClosed();
        inventorymenu.SetActive(true);
    }
}
