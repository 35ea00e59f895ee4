/*
 * Abstract base for enemies that holds tuning values and state other scripts read, such as isDead
 * and knockback on contact and the gold range used for drops, while subclasses supply the
 * behaviour.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour
{
    public string EnemyType;
    public string EnemySpecies;
    public float attackDamage;
    public float moveSpeed;
    public float agroRange;
    public float MaxHealth;
    public float currentHealth;
    public float knockback;
    public int goldRewardHigh;
    public int goldRewardLow;
    public bool isDead;
    public MeshCollider enemyMesh;

    public abstract void attack(Player player);

    public abstract void knockBack(Vector3 dir, float kb);

    public abstract void die();

    public abstract void hurt();

    public abstract void updateQuests();
    
}
