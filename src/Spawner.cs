/*
 * An enemy that neither attacks nor takes knockback; from Start it spawns SpawnTarget 0.4 units
 * above itself at once and again every 7 seconds. hurt swaps the model to the damaged material and
 * Update restores it about 0.1 seconds later. Update calls die once currentHealth is zero or less.
 * die reports the kill to ActiveQuests only while isDead is still false and then destroys the
 * object, which also stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : Enemy
{

    public ParticleSystem HitNum;
    private AudioSource soundEffect;
    public AudioClip hit;
    public GameObject model;
    public GameObject SpawnTarget;

    public override void attack(Player player)
    {

    }

    public void Spawn()
    {
        StartCoroutine(SlimeSpawn());
    }

    IEnumerator SlimeSpawn()
    {

        // Spawn every 7 Seconds
        while (true)
        {

            Vector3 spawnPosition = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z);
            Instantiate(SpawnTarget, spawnPosition, Quaternion.identity);
            yield return new WaitForSeconds(7f);
        }
    }
    public override void die()
    {
        if (!isDead)
            updateQuests();

        enemyMesh.enabled = false;

        isDead = true;
        Destroy(this.gameObject);
    }
    public override void updateQuests()
    {
        GameObject.Find("ActiveQuests").GetComponent<ActiveQuests>().updateActiveKillQuests(EnemyType, EnemySpecies);
    }

    public override void knockBack(Vector3 dir, float kb)
    {
    }

    public Material damaged;
    public Material defaut;
    /// <summary>
    /// This counts down only while triggerHurt is set and resets to 0.1 when the material is
    /// restored, so a second hit during the flash does not restart it.
    /// </summary>
    float hurtDuration = 0.1f;
    public override void hurt()
    {
        HitNum.Play();
        model.GetComponent<MeshRenderer>().material = damaged;
        triggerHurt = true;
    }
    bool triggerHurt = false;

    void Update()
    {
        if (triggerHurt)
        {
            if (hurtDuration > 0)
            {

                hurtDuration -= Time.deltaTime;
            }
            else
            {
                model.GetComponent<MeshRenderer>().material = defaut;
                hurtDuration = 0.1f;
                triggerHurt = false;
            }
        }

        if (currentHealth <= 0)
        {
            die();
        }
    }

    void Start()
    {
        Spawn();
        soundEffect = GetComponentInChildren<AudioSource>();
    }
}
