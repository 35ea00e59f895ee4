/*
 * Checks walking, weapon switching, melee and bow combat, slime behaviour, health and glove
 * materials. Each test loads the Overworld scene, sends typed commands through Run, then reads the
 * state of objects found by name. Because time passes only through the wait commands, expected
 * values are ranges or are checked at set points in time. Several tests set fields directly first,
 * such as attack range, defense, damage or disabled slime movement, to build a case the scene
 * alone would not give.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : GameTest
{
    /// <summary>
    /// Moves, jumps and looks, then opens the menu with tab and checks that the same commands leave
    /// position, facing and camera pitch as they were.
    /// </summary>
    [Fact]
    public void WalkJumpAndLookMoveGrogExceptWithTheMenuOpen()
    {
        Overworld();
        Transform grog = GameObject.Find("Grog").transform, cam = GameObject.Find("PlayerCamera").transform;
        Run("move 0 1 1");
        // The half-unit window around 15 allows for frame timing in one second of forward input.
        Assert.InRange(grog.position.z, 14.5f, 15.5f);
        Run("move 1 0 1");
        Assert.InRange(grog.position.x, 14.5f, 15.5f);
        Run("jump", "wait 0.2");
        // 0.2 s into the jump Grog is near the top, and 1.5 s later he is back at y = 1, where he
        // stands.
        Assert.InRange(grog.position.y, 2.5f, 3.1f);
        Run("wait 1.5");
        Assert.Equal(1, grog.position.y, 2);
        Run("look 54 0");
        Assert.Equal(1, grog.forward.x, 2);
        // A pitch of -200 goes past straight down, so a camera forward pinned at y = -1 shows the
        // pitch is clamped, not wrapped.
        Run("look 0 -200");
        Assert.Equal(-1, cam.forward.y, 2);

        // With the menu open these three commands change nothing, so the checks below repeat the
        // values reached before tab.
        Run("key tab", "move 0 1 1", "look 30 30");
        Assert.InRange(grog.position.z, 14.5f, 15.5f);
        Assert.Equal(1, grog.forward.x, 2);
        Assert.Equal(-1, cam.forward.y, 2);
    }

    /// <summary>
    /// Four weapons give four slots. Three scrolls from Gun wrap back to Sword, and one scroll down
    /// from Sword wraps to Gloves.
    /// </summary>
    [Fact]
    public void ScrollingSwitchesWeaponsWithWrapAndTheSelectorFollows()
    {
        Overworld();
        Run("goto Sword", "goto Gun", "goto Bow", "goto Gloves");
        Animator selector = Get<Animator>("UISelector"), hands = Get<Animator>("Hands");
        Run("scroll 1");
        Assert.Equal("Gun", Grog.currentitem.itemType);
        Assert.True(hands.GetBool("Gun1Hold"));
        Assert.NotNull(GameObject.Find("GunModel"));
        // The selection highlight follows the slot: Selection1 is present and Selection0 is gone.
        Assert.NotNull(GameObject.Find("Selection1"));
        Assert.Null(GameObject.Find("Selection0"));
        Run("scroll 1", "scroll 1", "scroll 1");
        Assert.Equal("Sword", Grog.currentitem.itemType);
        Assert.False(hands.GetBool("Gun1Hold"));
        Assert.Null(GameObject.Find("GunModel"));
        // Switching back removes the gun model and its hold pose and shows the sword model with
        // its own material.
        Assert.Equal("Sword", Get<Renderer>("SwordModel").sharedMaterial.name);
        Run("scroll -1");
        Assert.Equal("Gloves", Grog.currentitem.itemType);
        // Five scrolls have produced one Scrolled trigger, so the selector does not fire it again
        // until it has timed out.
        Assert.Single(selector.triggers, "Scrolled");
        Run("wait 5.1");
        Assert.Contains("timedOut", selector.triggers);
        // After the 5.1 s wait set timedOut, this scroll from Gloves to Bow fires Scrolled a
        // second time.
        Run("scroll -1");
        Assert.Equal(2, selector.triggers.Count(t => t == "Scrolled"));

        // With the menu open the scroll is ignored and the weapon stays Bow.
        Run("key tab", "scroll 1");
        Assert.Equal("Bow", Grog.currentitem.itemType);
    }

    /// <summary>
    /// The sword's damage lands between 0.2 s and 0.5 s after the click: health is still 10 at 0.2
    /// s and 7 at 0.5 s, a 3-point hit.
    /// </summary>
    [Fact]
    public void SwordHitsAfterItsHitTimeWithDamageFlashAndKnockback()
    {
        Overworld();
        Equip("Sword");
        Slime slime = Get<Slime>("Slime");
        Run("goto Slime 2.5", "click 0", "wait 0.2");
        Assert.Equal(10, slime.currentHealth);
        // Measured before the hit, so the later comparison shows the knockback pushed the slime
        // away from Grog.
        float before = (slime.transform.position - GameObject.Find("Grog").transform.position).magnitude;
        Run("wait 0.3");
        Assert.Equal(7, slime.currentHealth);
        Assert.Equal("3", Get<Text>("HitText").text);
        Assert.Equal("SlimeDamaged", slime.model.GetComponent<Renderer>().sharedMaterial.name);
        // One particle burst for the one hit.
        Assert.Equal(1, slime.p.plays);
        Assert.True((slime.transform.position - GameObject.Find("Grog").transform.position).magnitude > before);
        // 0.25 s later the damage flash has ended and the material is back to Slime.
        Run("wait 0.25");
        Assert.Equal("Slime", slime.model.GetComponent<Renderer>().sharedMaterial.name);

        // The right click deals 3.9, leaving 7 - 3.9 = 3.1, and the hit text rounds 3.9 to 4.
        Run("goto Slime 2.5", "click 1", "wait 0.6");
        Assert.Equal(3.1f, slime.currentHealth, 3);
        Assert.Equal("4", Get<Text>("HitText").text);
    }

    /// <summary>
    /// The slimes are kept still and the far one is set 2 units behind the near one, so with the
    /// starting item's range raised to 4 both are in reach. That item still hits only the nearest
    /// (10 to 9), while the gun takes 6 from each.
    /// </summary>
    [Fact]
    public void CleaveZeroHitsOnlyTheNearestWhileAWiderSweepHitsAllAndMultiHitRepeats()
    {
        Overworld();
        Slime near = Get<Slime>("Slime (1)"), far = Get<Slime>("Slime");
        near.GetComponent<SlimeMovement>().enabled = far.GetComponent<SlimeMovement>().enabled = false;
        far.transform.position = near.transform.position - new Vector3(0, 0, 2);
        Grog.currentitem.attackRange = 4;
        Run("goto Slime (1) 2.5", "click 0", "wait 0.5");
        Assert.Equal(9, near.currentHealth);
        Assert.Equal(10, far.currentHealth);

        Equip("Gun");
        Run("goto Slime (1) 2.5", "click 0", "wait 0.5");
        Assert.Equal(3, near.currentHealth);
        Assert.Equal(4, far.currentHealth);
    }

    /// <summary>
    /// Two clicks before the attack time has passed give one hit, 10 to 9, not 8.
    /// </summary>
    [Fact]
    public void ASecondClickBeforeTheAttackTimeHasPassedDoesNothing()
    {
        Overworld();
        Slime slime = Get<Slime>("Slime");
        Run("goto Slime 2.5", "click 0", "click 0", "wait 0.5");
        Assert.Equal(9, slime.currentHealth);
    }

    /// <summary>
    /// Holding the left button keeps an arrow under BowModel with gravity off, and releasing it
    /// detaches and enables it.
    /// </summary>
    [Fact]
    public void TheBowHoldsAChargingArrowThenFiresItScaledByTheCharge()
    {
        Overworld();
        Equip("Bow");
        Slime slime = Get<Slime>("Slime (1)");
        // A right-click swing left unfinished by scrolling to the bow still runs out.
        Run("scroll 1", "click 1", "scroll -1", "wait 1");
        Run("goto Slime (1) 6");
        Engine.mouse[0] = true;
        Run("wait 0.5");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        Assert.Equal("BowModel", arrow.transform.parent.name);
        Assert.False(arrow.GetComponent<Rigidbody>().useGravity);
        Engine.mouse[0] = false;
        Run("wait 0.02");
        Assert.Null(arrow.transform.parent);
        Assert.True(arrow.GetComponent<Arrow>().enabled);
        // The expected values are base knockback 8 and speed 20, each times 29/60 for this hold,
        // e.g. 8 * 29 / 60 ≈ 3.867.
        Assert.Equal(8 * 29 / 60f, arrow.GetComponent<Arrow>().knockBack, 3);
        Assert.Equal(20 * 29 / 60f, arrow.GetComponent<Rigidbody>().velocity.magnitude, 1);
        Run("wait 0.5");
        // The arrow hit for 4 (10 to 6) and was destroyed on impact.
        Assert.Equal(6, slime.currentHealth);
        Assert.True(arrow == null);

        // The slime comes back into the next held arrow, which touches nothing until it is fired.
        Run("look 0 -30", "hold 0 1.5", "wait 0.2");
        // The fall from 6 to 2 is one more 4-point hit, from the fired arrow only.
        Assert.Equal(2, slime.currentHealth);
    }

    [Fact]
    public void AMissedArrowSticksInTheGroundAndTheNextShotWaitsTheAttackTime()
    {
        Overworld();
        Equip("Bow");
        Run("look 0 -20", "hold 0 2", "wait 0.5");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        // A grounded arrow turns off its collider, becomes kinematic and stays tilted down. The
        // two-second hold gives the unscaled knockback 8.
        Assert.False(arrow.GetComponent<BoxCollider>().enabled);
        Assert.True(arrow.GetComponent<Rigidbody>().isKinematic);
        Assert.True(arrow.transform.forward.y < -0.1f);
        Assert.Equal(8, arrow.GetComponent<Arrow>().knockBack);
        Engine.mouse[0] = true;
        // With the button held again, a second arrow is not there at 0.3 s; by 0.7 s the attack
        // time has passed and it is.
        Run("wait 0.3");
        Assert.Single(Object.FindObjectsOfType<Arrow>());
        Run("wait 0.4");
        Assert.Equal(2, Object.FindObjectsOfType<Arrow>().Length);
        Engine.mouse[0] = false;
        // The stuck arrow is removed within 5 s.
        Run("wait 5");
        Assert.True(arrow == null);

        // A short shot looking down meets the ground on the frame it is fired, after its Start.
        Run("look 0 -30", "hold 0 0.3", "wait 0.2", "look 0 30");
        Assert.True(GameObject.Find("Arrow(Clone)").GetComponent<Rigidbody>().isKinematic);

        // Scrolling to a melee weapon straight after a shot swings nothing until clicked.
        Slime slime = Get<Slime>("Slime");
        Run("hold 0 0.2", "scroll 1", "goto Slime 2.5", "look 0 20", "wait 1");
        Assert.Equal(10, slime.currentHealth);
        Run("click 0", "wait 0.5");
        Assert.Equal(9, slime.currentHealth);
    }

    [Fact]
    public void SlimesChaseAndHurtGrogThenDieOnceWhenSlain()
    {
        Overworld();
        Equip("Sword");
        Slime slime = Get<Slime>("Slime");
        ActiveQuests quests = Get<ActiveQuests>("ActiveQuests");
        quests.activeQuests.Add(new Quest { questGiver = "Slimebert", goal = new QuestGoal { goalType = GoalType.KillType, EnemyType = "Slime", requiredAmount = 5 } });
        Grog.defense = 30;
        // The slime closes in within 0.3 s. 1.4 s later Grog's health is about 9 despite defense
        // 30, and impact shows he was knocked back.
        Run("goto Slime 5", "wait 0.3");
        Assert.True((slime.transform.position - GameObject.Find("Grog").transform.position).magnitude < 4.5f);
        Run("wait 1.4");
        Assert.InRange(Grog.currentHealth, 9, 9.1f);
        Assert.True(GameObject.Find("Grog").GetComponent<PlayerMovement>().impact.magnitude > 0);

        slime = Get<Slime>("Slime (1)");
        // At 1 HP a single sword hit kills.
        slime.currentHealth = 1;
        Run("goto Slime (1) 2.5", "click 0", "wait 0.5");
        Assert.True(slime.isDead);
        Assert.Contains("Dying", slime.GetComponentInChildren<Animator>().triggers);
        // The coin dropped is worth 1 to 4, and the KillType quest counted the kill.
        Assert.InRange(GameObject.Find("Coin(Clone)").GetComponent<CoinPickup>().money, 1, 4);
        Assert.Equal(1, quests.activeQuests[0].goal.currentAmount);

        float health = Grog.currentHealth;
        // Clicking on the corpse again costs Grog nothing, apart from up to 0.1 of regeneration.
        // The death sound has played, and the quest count stays 1, so a slime dies only once.
        Run("goto Slime (1) 0.5", "click 0", "wait 0.4");
        Assert.InRange(Grog.currentHealth, health, health + 0.1f);
        Assert.Contains("SlimeDies", slime.GetComponentInChildren<AudioSource>().played.Select(c => c.name));
        Assert.Equal(1, quests.activeQuests[0].goal.currentAmount);
        // 0.6 s later the slime object is destroyed, and show no longer lists it.
        Run("wait 0.6");
        Assert.True(slime == null);
        Assert.DoesNotContain("enemy Slime (1):", Run("show"));
    }

    [Fact]
    public void HealthRegeneratesShowsOnTheHudAndAtZeroTheDeathOverlayFadesIn()
    {
        Overworld();
        Grog.currentHealth = 5;
        Run("wait 1");
        // One second of regeneration lifts 5 to about 5.08.
        Assert.InRange(Grog.currentHealth, 5.05f, 5.11f);
        // The bar maps health h to h / 10 * 0.81 + 0.19, so 5.08 gives 0.601 and 0 health would
        // still show 0.19.
        Assert.Equal(Grog.currentHealth / 10 * 0.81f + 0.19f, Get<Slider>("HealthBar").value, 3);
        Assert.Equal(Grog.currentHealth.ToString("0.0") + "/10.0", Get<Text>("HealthText").text);
        // Regeneration stops at the maximum: 9.9995 plus 0.1 s gives exactly 10.
        Grog.currentHealth = 9.9995f;
        Run("wait 0.1");
        Assert.Equal(10, Grog.currentHealth);

        // A damage of 20 is more than Grog's 10 HP, so one slime hit kills him. Two seconds later
        // the death overlay's alpha is 0.9 to 1.
        Get<Slime>("Slime").attackDamage = 20;
        Assert.Contains("Grog has been slain.", Run("goto Slime 1"));
        Run("wait 2");
        Assert.InRange(Get<RawImage>("RawImageDead").color.a, 0.9f, 1);
    }

    [Fact]
    public void GlovesWearTheOpaqueMaterialUnlessTheirColourIsTranslucent()
    {
        Overworld();
        Gloves gloves = Get<Gloves>("Gloves");
        Equip("Gloves");
        Renderer[] parts = GameObject.Find("BowModel").GetComponentsInChildren<Renderer>();
        Assert.All(parts, r => Assert.Equal("Gloves", r.sharedMaterial.name));
        // After the colour change, re-equipping by scrolling away and back swaps every renderer
        // under BowModel to the translucent material, with alpha 0.5.
        gloves.color = new Color(1, 1, 1, 0.5f);
        Run("scroll 1", "scroll -1");
        Assert.All(parts, r => Assert.Equal("Gloves translucent", r.sharedMaterial.name));
        Assert.Equal(0.5f, parts[0].sharedMaterial.color.a);
    }
}
