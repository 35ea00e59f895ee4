/*
 * Abstract weapon base used by Fists, Gun1 and the inventory UI. It holds the base stats, a second
 * set of R-suffixed stats that Fists and Gun1 derive in updateStats, the visuals used in slots and
 * drops, and the swap and animation hooks.
 */
using UnityEngine;

public abstract class Item : MonoBehaviour
{
    public string itemType;
    public string itemName;
    public int cost;

    public float attackSpeed;
    public float Damage;
    public float attackTime;
    public float hitTime;
    public float attackRange;
    public float knockback;
    public bool melee;
    public float cleave;
    public int multiHit;
    public float multiHitSpacing;

    public float DamageR;
    public float attackTimeR;
    public float hitTimeR;
    public float attackRangeR;
    public float knockbackR;
    public bool meleeR;
    public float cleaveR;
    public int multiHitR;
    public float multiHitSpacingR;

    public GameObject WeaponModel;
    public UnityEngine.Mesh WeaponMesh;
    public GameObject CurrentProjectile;
    public GameObject ProjectileSpawnPoint;
    public Animator ani;

    public Sprite inventoryImage;

    /// <summary>
    /// Gun1 picks texture2 over texture when the alpha of color is below 1.
    /// </summary>
    public Material texture;
    public Material texture2;
    public Color color;

    public GameObject thisObj;

    void Awake()
    {
        // Caches the owning GameObject once the component wakes.
        thisObj = gameObject;
    }

    public abstract void onSwap();
    public abstract void offSwap();
    public abstract void updateStats();
    public abstract void playAnimation();
    public abstract void playAnimationR();

}
