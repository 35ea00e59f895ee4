/*
 * Base for armor pieces. Subclasses scale the shared stat fields in updateStats and add them onto
 * the player in updatePlayerStats. Awake records the owning GameObject in thisObj.
 */
using UnityEngine;

public abstract class Armor : MonoBehaviour
{
    public string armorType;
    public string armorName;
    public int cost;
    public float defense;
    public float jumpHeight;
    public float moveSpeed;
    public float maxHp;
    public float HpRegen;
    public Renderer Rend1;
    public Renderer Rend2Boots;
    public Sprite inventoryImage;
    public Material texture;
    public Material texture2;
    public Color color;
    public GameObject thisObj;

    public abstract void updateStats();

    public abstract void updatePlayerStats();

    private void Awake()
    {
        thisObj = gameObject;
    }
}
