/*
 * Holds the player's stats and runs combat, item switching, menus and the NPC prompt from one
 * Update. Scrolling cycles the four equipped items, calling offSwap on the old item and onSwap on
 * the new one. Melee items resolve hits on a countdown: a click sets attackCurrentCooldown and
 * HitTimeCD, and each frame the cooldown falls until it crosses HitTimeCD, when sphere casts pick
 * targets and attack applies damage to their Enemy. Bows instead charge a projectile while the
 * button is held and launch it on release. The menu flag is shared with MouseLook and
 * PlayerMovement, and scrolling and attack input are ignored while it or inDialogue is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Four slots, and the scroll code wraps currentItemNumber between 0 and 3, so every slot must
    /// hold an Item because swapping calls onSwap on the entry.
    /// </summary>
    public Item[] equippedItems = new Item[4];
    public Armor[] equippedArmor = new Armor[4];
    public float moveSpeed;
    public float jumpHeight;
    public float MaxHealth;
    public float currentHealth;
    public float defense;
    public float Regen;
    public int money;
    public Item currentitem;
    /// <summary>
    /// Index into equippedItems of currentitem, kept in step by Start and the scroll handlers.
    /// </summary>
    public int currentItemNumber;
    public GameObject[] baseItems;
    public GameObject UISelector;
    public bool canAttack;
    /// <summary>
    /// Remaining time of the current attack, counted down each frame until canAttack returns at 0;
    /// melee and bow share it.
    /// </summary>
    public float attackCurrentCooldown;
    /// <summary>
    /// Cooldown value at or below which the next melee hit lands; it is lowered after each hit to
    /// schedule the next one.
    /// </summary>
    public float HitTimeCD;
    /// <summary>
    /// Hits still to land after the current one, so an attack with multiHit 2 lands three hits in
    /// total.
    /// </summary>
    public int NumOfShot;
    /// <summary>
    /// Set after the final hit so no more hits land until the cooldown expires and clears it.
    /// </summary>
    private bool hasAttacked;
    /// <summary>
    /// Chooses between the primary stats (Damage, cleave, attackRange) and the secondary R stats
    /// when hits resolve.
    /// </summary>
    private bool leftAttack;
    public GameObject TestSpawner;

    private GameObject Proj;
    private bool ProjSpawned;
    /// <summary>
    /// Holds the countdown while charging, then at release the charge fraction from 0 to 1.
    /// </summary>
    private float magnitudeShot;

    private Camera cam;
    public LayerMask lm;

    /// <summary>
    /// Shared pause flag that tab and t both toggle; it is copied into MouseLook and
    /// PlayerMovement.
    /// </summary>
    public bool menu;
    public GameObject Menu;
    public GameObject QuestUI;

    public bool canDialogue;
    public GameObject currentNPC;
    public bool inDialogue;
    /// <summary>
    /// Records that HealthHud was already hidden for the current dialogue, so SetActive(false) is
    /// issued once per conversation.
    /// </summary>
    private bool talking;

    public GameObject HealthHud;

    public Text npcPopup;

    public Text hitText;

    /// <summary>
    /// Applies one hit to the Enemy above the struck collider: hand true uses Damage and knockback,
    /// false uses DamageR and knockbackR. Health is lowered before hurt is called, so hurt sees the
    /// new value, and Slime.hurt uses it to decide death. The knockback direction runs from the
    /// player to the struck object and is not normalized here; Slime's handler normalizes it.
    /// </summary>
    private void attack(GameObject enemy, bool hand)
    {
        if (hand)
        {
            // Shows the damage rounded to a whole number, so 12.6 shows as 13.
            hitText.text = currentitem.Damage.ToString("0");
            enemy.GetComponentInParent<Enemy>().currentHealth -= currentitem.Damage;
            // GetComponentInParent<Transform> finds the object's own Transform first, so this is
            // the struck object's position minus the player's.
            enemy.GetComponentInParent<Enemy>().knockBack((enemy.GetComponentInParent<Transform>().position - gameObject.GetComponentInParent<Transform>().position), currentitem.knockback);
            enemy.GetComponentInParent<Enemy>().hurt();
        }
        else
        {
            hitText.text = currentitem.DamageR.ToString("0");
            enemy.GetComponentInParent<Enemy>().currentHealth -= currentitem.DamageR;
            enemy.GetComponentInParent<Enemy>().knockBack((enemy.GetComponentInParent<Transform>().position - gameObject.GetComponentInParent<Transform>().position), currentitem.knockbackR);
            enemy.GetComponentInParent<Enemy>().hurt();
        }
    }

    public void takeDamage(float damage)
    {
        // Defense divides incoming damage, and each 30 points adds one to the divisor. With
        // defense 30 a 10 damage hit costs 10 / 2 = 5 health; with defense 0 it costs the full 10.
        currentHealth -= damage / (1 + (defense / 30));
        // die runs on every hit that leaves health at or below zero, not only the first.
        if (currentHealth <= 0)
        {
            die();
        }
    }

    /// <summary>
    /// Toggles the menu. The closing branch also closes the quest panel, so one call shuts
    /// whichever panel set the menu flag.
    /// </summary>
    public void menuOpen()
	{
        if (menu)
		{
            Menu.SetActive(false);
            QuestUI.GetComponent<BuildQuests>().QuestUiClosed();
            QuestUI.SetActive(false);
            menu = false;
            Cursor.lockState = CursorLockMode.Locked;
            cam.GetComponent<MouseLook>().menu = false;
            gameObject.GetComponent<PlayerMovement>().menu = false;
        }
		else
		{
			Menu.SetActive(true);
            Cursor.lockState = CursorLockMode.None;
            cam.GetComponent<MouseLook>().menu = true;
            menu = true;
            gameObject.GetComponent<PlayerMovement>().menu = true;
        }
    }
    /// <summary>
    /// The closing branch matches menuOpen, so pressing t while the main menu is open closes it
    /// rather than opening quests. Only the opening branch differs: it shows the quest panel
    /// instead of Menu.
    /// </summary>
    public void questOpen()
	{
        if (menu)
        {
            Menu.SetActive(false);
            QuestUI.GetComponent<BuildQuests>().QuestUiClosed();
            QuestUI.SetActive(false);
            menu = false;
            Cursor.lockState = CursorLockMode.Locked;
            cam.GetComponent<MouseLook>().menu = false;
            gameObject.GetComponent<PlayerMovement>().menu = false;
        }
        else
        {
            QuestUI.SetActive(true);
            QuestUI.GetComponent<BuildQuests>().QuestUiOpened();
            Cursor.lockState = CursorLockMode.None;
            cam.GetComponent<MouseLook>().menu = true;
            menu = true;
            gameObject.GetComponent<PlayerMovement>().menu = true;
        }
    }

    private void die()
    {
        // Looks up the death screen by object name on each call, so an object with that name and a
        // DeathFunny component must exist in the scene.
        GameObject.Find("RawImageDead").GetComponent<DeathFunny>().OnDeath();
        Debug.Log("Grog has been slain.");
    }

    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponentInChildren<Camera>();
        // equippedItems[0] must be set before Start, because it becomes the first held item and is
        // shown through onSwap.
        currentitem = equippedItems[0];
        currentitem.onSwap();
        canAttack = true;
        currentItemNumber = 0;


        // cam is found first because both calls use it. Two toggles leave menu as it was; starting
        // from false, the first opens the menu and the second runs the closing branch, which hides
        // the menu and quest panels and locks the cursor.
        menuOpen();
        menuOpen();
    }

    private void OnEnable()
    {
        // Starts the regen loop, which never exits by itself.
        StartCoroutine(HealthRegen());
    }

    /// <summary>
    /// Adds Regen per second, each frame's share of it. Health above MaxHealth is clamped back down.
    /// </summary>
    private IEnumerator HealthRegen()
    {
        while (true)
        {
            if (currentHealth >= MaxHealth)
            {
                currentHealth = MaxHealth;
            }
            else
            {
                currentHealth += Regen * Time.deltaTime;
            }

            yield return null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolling is blocked in menus and dialogue. Both directions wrap: up from slot 3 goes to
        // 0, and down from slot 0 goes to 3.
        if (menu == false && inDialogue == false)
        {
            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                // The old item is turned off before currentitem changes; then the new item is
                // turned on and the selector UI is given the new index.
                if (currentItemNumber == 3)
                {
                    currentitem.offSwap();
                    currentItemNumber = 0;
                    currentitem = equippedItems[currentItemNumber];
                    currentitem.onSwap();
                    UISelector.GetComponent<WeaponSelectUI>().OnSelectionChange(currentItemNumber);
                    // The Scrolled animation triggers only when the selector's active flag was
                    // false, but timer is reset to 5 on every scroll.
                    if (UISelector.GetComponent<WeaponSelectUI>().active == false)
                    {
                        UISelector.GetComponent<WeaponSelectUI>().ani.SetTrigger("Scrolled");
                    }
                    UISelector.GetComponent<WeaponSelectUI>().active = true;
                    UISelector.GetComponent<WeaponSelectUI>().timer = 5;
                }
                else
                {
                    currentitem.offSwap();
                    currentItemNumber++;
                    currentitem = equippedItems[currentItemNumber];
                    currentitem.onSwap();
                    UISelector.GetComponent<WeaponSelectUI>().OnSelectionChange(currentItemNumber);
                    if (UISelector.GetComponent<WeaponSelectUI>().active == false)
                    {
                        UISelector.GetComponent<WeaponSelectUI>().ani.SetTrigger("Scrolled");
                    }
                    UISelector.GetComponent<WeaponSelectUI>().active = true;
                    UISelector.GetComponent<WeaponSelectUI>().timer = 5;
                }
            }

            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                if (currentItemNumber == 0)
                {
                    currentitem.offSwap();
                    currentItemNumber = 3;
                    currentitem = equippedItems[currentItemNumber];
                    currentitem.onSwap();
                    UISelector.GetComponent<WeaponSelectUI>().OnSelectionChange(currentItemNumber);
                    if (UISelector.GetComponent<WeaponSelectUI>().active == false)
                    {
                        UISelector.GetComponent<WeaponSelectUI>().ani.SetTrigger("Scrolled");
                    }
                    UISelector.GetComponent<WeaponSelectUI>().active = true;
                    UISelector.GetComponent<WeaponSelectUI>().timer = 5;
                }
                else
                {
                    currentitem.offSwap();
                    currentItemNumber--;
                    currentitem = equippedItems[currentItemNumber];
                    currentitem.onSwap();
                    UISelector.GetComponent<WeaponSelectUI>().OnSelectionChange(currentItemNumber);
                    if (UISelector.GetComponent<WeaponSelectUI>().active == false)
                    {
                        UISelector.GetComponent<WeaponSelectUI>().ani.SetTrigger("Scrolled");
                    }
                    UISelector.GetComponent<WeaponSelectUI>().active = true;
                    UISelector.GetComponent<WeaponSelectUI>().timer = 5;
                }
            }
        }
        
        // Melee path. It runs after the scroll handling, so a swap made this frame already uses
        // the new item's stats.
        if (currentitem.itemType != "Bow")
		{
			Vector3 fwd = cam.transform.forward;
			Vector3 origin = cam.transform.position;
			RaycastHit[] hits = null;
			
			// Hit resolution runs regardless of menu or dialogue, so an attack in progress
			// finishes even after a menu opens.
			if (canAttack == false)
			{
				
				if (leftAttack)
				{
					attackCurrentCooldown -= Time.deltaTime;
					// Trace: attackTime 1, hitTime 0.6, attackSpeed 2, multiHit 1 and
					// multiHitSpacing 0.2 give a cooldown of 0.5 and a HitTimeCD of 0.3. The first
					// hit lands once the cooldown falls to 0.3 and HitTimeCD drops to 0.2. The
					// second hit lands at 0.2, after which hasAttacked is set. At most one hit
					// lands per frame.
					if (attackCurrentCooldown <= HitTimeCD && hasAttacked == false)
					{
						// Cleave is the sphere radius. A radius of 0 behaves as a ray and only the
						// nearest result is used; SphereCastAll returns hits in no set order.
						hits = Physics.SphereCastAll(origin, currentitem.cleave, fwd, currentitem.attackRange, lm, QueryTriggerInteraction.Ignore);
						if (currentitem.cleave == 0)
						{
							System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
							// Sorting put the nearest hit first, so a non-enemy collider in front
							// means no enemy takes damage.
							if (hits.Length >= 1 && hits[0].transform.tag == "Enemy")
							{
								attack(hits[0].transform.gameObject, true);
							}
						}
						else
						{
							// Every hit tagged Enemy takes damage, in whatever order the cast
							// returned them.
							foreach (RaycastHit hit in hits)
							{
								if (hit.transform.tag == "Enemy")
								{
									attack(hit.transform.gameObject, true);
								}
							}
						}

						if (NumOfShot > 0)
						{
							// Dividing by attackSpeed keeps the spacing in proportion to the
							// shortened attack, as in the trace above.
							HitTimeCD -= currentitem.multiHitSpacing / currentitem.attackSpeed;
							NumOfShot--;
						}
						else
						{
							hasAttacked = true;
						}
					}
				}
				else
				{
					attackCurrentCooldown -= Time.deltaTime;
					if (attackCurrentCooldown <= HitTimeCD && hasAttacked == false)
					{
						// Same flow as the primary branch but with cleaveR, attackRangeR and
						// multiHitSpacingR; attackSpeed is shared.
						hits = Physics.SphereCastAll(origin, currentitem.cleaveR, fwd, currentitem.attackRangeR, lm, QueryTriggerInteraction.Ignore);
						if (currentitem.cleaveR == 0)
						{
							System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
							if (hits.Length >= 1 && hits[0].transform.tag == "Enemy")
							{
								attack(hits[0].transform.gameObject, false);
							}
						}
						else
						{
							foreach (RaycastHit hit in hits)
							{
								if (hit.transform.tag == "Enemy")
								{
									attack(hit.transform.gameObject, false);
								}
							}
						}


						if (NumOfShot > 0)
						{
							HitTimeCD -= currentitem.multiHitSpacingR / currentitem.attackSpeed;
							NumOfShot--;
						}
						else
						{
							hasAttacked = true;
						}

					}
				}

				// Once the full attack time has passed, the next click is allowed. A hit whose
				// HitTimeCD lies below the cooldown's final value is dropped by this reset.
				if (attackCurrentCooldown <= 0)
				{
					canAttack = true;
					hasAttacked = false;
				}
				
			}

            if (menu == false && inDialogue == false)
            {
                // Left and right clicks start an attack only when none is running. The times
                // shrink as attackSpeed rises, so attackTime 1 at attackSpeed 2 lasts 0.5 s.
                if (Input.GetMouseButtonDown(0) && canAttack == true)
                {
                    currentitem.playAnimation();
                    leftAttack = true;
                    canAttack = false;
                    attackCurrentCooldown = currentitem.attackTime / currentitem.attackSpeed;
                    HitTimeCD = currentitem.hitTime / currentitem.attackSpeed;
                    NumOfShot = currentitem.multiHit;
                }

                if (Input.GetMouseButtonDown(1) && canAttack == true)
                {
                    currentitem.playAnimationR();
                    leftAttack = false;
                    canAttack = false;
                    attackCurrentCooldown = currentitem.attackTimeR / currentitem.attackSpeed;
                    HitTimeCD = currentitem.hitTimeR / currentitem.attackSpeed;
                    NumOfShot = currentitem.multiHitR;
                }
            }

            
        }

        // Bow path. Its cooldown is attackTime, not divided by attackSpeed.
        if (currentitem.itemType == "Bow")
		{

            // Counts down the cooldown set at release; it also finishes a melee cooldown left over
            // when a bow is scrolled to mid-attack.
            if (!canAttack)
            {
                attackCurrentCooldown -= Time.deltaTime;
                if (attackCurrentCooldown <= 0f)
                {
                    canAttack = true;
                    hasAttacked = false;
                }
            }
            if (menu == false && inDialogue == false)
            {
                if (Input.GetMouseButton(0) && canAttack == true)
                {
                    if (ProjSpawned)
                    {
                        // magnitudeShot counts down from hitTime while charging. Holding past
                        // hitTime takes it below zero; the charge fraction is capped at release.
                        magnitudeShot -= Time.deltaTime;
                    }
                    else
                    {
                        // On the first held frame the projectile spawns at the spawn point,
                        // parented to the weapon model so it follows aim, with gravity off until
                        // release.
                        Proj = Instantiate(currentitem.CurrentProjectile, currentitem.ProjectileSpawnPoint.transform.position, Quaternion.identity);
                        Proj.transform.parent = currentitem.WeaponModel.transform;
                        Proj.transform.rotation = cam.transform.rotation;
                        Proj.GetComponent<Rigidbody>().useGravity = false;
                        ProjSpawned = true;
                        magnitudeShot = currentitem.hitTime;
                    }

                }
                // Only a held arrow is fired; a release with none spawned does nothing.
                if (Input.GetMouseButtonUp(0) && canAttack == true && ProjSpawned)
                {
                    // Turns the remaining time into a charge fraction of at most 1. With hitTime 1 and
                    // a 0.4 s hold, this gives (1 - 0.6) / 1 = 0.4, which scales force and knockback.
                    magnitudeShot = Mathf.Clamp((currentitem.hitTime - magnitudeShot) / currentitem.hitTime, 0, 1);
                    Proj.transform.parent = null;
                    Proj.GetComponent<Rigidbody>().useGravity = true;
                    // attackRange here scales the launch force, not a reach.
                    Proj.GetComponent<Rigidbody>().AddForce(cam.transform.forward * currentitem.attackRange * magnitudeShot);
                    Proj.GetComponent<Arrow>().enabled = true;
                    Proj.GetComponent<Arrow>().damage = currentitem.Damage;
                    Proj.GetComponent<Arrow>().knockBack = currentitem.knockback * magnitudeShot;
                    Proj.GetComponent<Arrow>().player = gameObject;
                    canAttack = false;
                    leftAttack = true;
                    // The shot is this attack's hit, so a melee weapon scrolled to meanwhile lands none.
                    hasAttacked = true;
                    ProjSpawned = false;
                    attackCurrentCooldown = currentitem.attackTime;
                }
            }

        }

        // F spawns a test enemy through TestSpawner in every scene except the one named
        // SlimeySurvival.
        if (Input.GetKeyDown("f"))
		{
            if (SceneManager.GetActiveScene().name != "SlimeySurvival")
                TestSpawner.GetComponent<TestSpawn>().Spawn();
        }

        if (Input.GetKeyDown("tab"))
        {
            menuOpen();
        }

        if (Input.GetKeyDown("t"))
        {
            questOpen();
        }

        // The HUD is hidden once when dialogue begins and is shown again every frame outside
        // dialogue.
        if (inDialogue)
        {
            if (!talking)
            {
                HealthHud.SetActive(false);
                talking = true;
            }
        }
        else
        {
            HealthHud.SetActive(true);
            talking = false;
        }

        // currentNPC must carry a Dialogue whenever canDialogue is set.
        if (canDialogue && !inDialogue)
        {
            if (Input.GetKeyDown("e"))
            {
                inDialogue = true;
                currentNPC.GetComponent<Dialogue>().StartDialogue();
            }
            npcPopup.text = "Press 'e' to speak with " + currentNPC.GetComponent<Dialogue>().npcName;
        }
        // This runs after the prompt is written, so on the frame e starts dialogue the prompt is
        // also cleared.
        if (!canDialogue || inDialogue)
        {
            npcPopup.text = "";
        }
    }
}
