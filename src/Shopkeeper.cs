/*
 * Holds inspector-set values: item counts, an array of weapon prefabs, stat fields, a colour, a
 * cost and a list of stashed weapon objects; nothing here reads or writes them.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shopkeeper : MonoBehaviour
{

    public int numOfItems;
    public int numOfItemsFlux;

    public GameObject[] weaponTypes;

    public string prefix;
    public float damage;
    public float speed;
    public float range;
    public float knockBack;
    public float cleave;
    public float defense;
    public float maxHp;
    public float HpRegen;
    public float MoveSpeed;
    public float JumpHeight;
    public Color color;
    public int cost;

    public List<GameObject> stashedWeapons = new List<GameObject>();
}
