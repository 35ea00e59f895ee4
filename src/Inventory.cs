/*
 * Holds fixed arrays of thirty items and four equipped items.
 */
using UnityEngine;

public class Inventory : MonoBehaviour
{
    public Item[] items = new Item[30];
    public Item[] equippedItems = new Item[4];
}
