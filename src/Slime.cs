/*
 * Slime-specific Enemy behaviour. Player.attack lowers currentHealth and then calls hurt, which
 * plays hit effects, swaps in the damaged material for hurtDuration and calls die once health is
 * at or below zero. attack routes damage through Player.takeDamage, so the player's defense
 * applies, and knockBack forwards to SlimeMovement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Slime : Enemy
{
    public ParticleSystem p;
    public ParticleSystem HitNum;
    private AudioSource soundEffect;
    public AudioClip hit;

    public GameObject model;
    public Material damaged;
    public Material defaut;
    private bool triggerHurt;

    private float hurtDuration = 0.2f;

    public override void attack(Player player)
    {
        player.takeDamage(attackDamage);
    }

    public override void die()
    {
        // isDead limits the drop and the quest update to the first death; the visual steps repeat
        // on later calls.
        if (!isDead)
        {
            GetComponent<ItemDrop>().spawnItem();
            updateQuests();
        }
        enemyMesh.enabled = false;
        GetComponentInChildren<Animator>().SetTrigger("Dying");
        GetComponent<SlimeMovement>().enabled = false;
        isDead = true;
        this.enabled = false;
    }

    public override void updateQuests()
    {
        GameObject.Find("ActiveQuests").GetComponent<ActiveQuests>().updateActiveKillQuests(EnemyType, EnemySpecies);
    }

    public override void knockBack(Vector3 dir, float kb)
    {
        GetComponent<SlimeMovement>().addKnockback(dir, kb);
    }

    public override void hurt()
    {
        p.Play();
        HitNum.Play();
        model.GetComponent<MeshRenderer>().material = damaged;
        soundEffect.PlayOneShot(hit);
        triggerHurt = true;
        StartCoroutine(updateModel());
        if (currentHealth <= 0)
        {
            die();
        }
    }

    /// <summary>
    /// Started on each hurt with triggerHurt just set, so every run waits hurtDuration (0.2 s) and
    /// then restores the default material.
    /// </summary>
    private IEnumerator updateModel()
    {
        if (triggerHurt)
        {
            triggerHurt = false;
            yield return new WaitForSeconds(hurtDuration);
            model.GetComponent<MeshRenderer>().material = defaut;
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        soundEffect = GetComponentInChildren<AudioSource>();
    }
}
