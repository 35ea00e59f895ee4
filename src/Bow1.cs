/*
 * Bow weapon built on Item. onSwap shows the shared model from the player's baseItems slot 3 with
 * this bow's material and color, and sets the hands animator speed. offSwap hides the model, and
 * the play methods fire the Bow1 and Bow1R triggers.
 */
using UnityEngine;


public class Bow1 : Item
{
    public override void onSwap()
    {
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[3];
        ani = GameObject.Find("Hands").GetComponent<Animator>();
        ani.speed = attackSpeed;
        WeaponModel.GetComponent<Renderer>().material = texture;
        WeaponModel.GetComponent<Renderer>().material.color = color;
        WeaponModel.SetActive(true);
    }

    public override void updateStats()
    {
        // Timings are divided by attackSpeed, e.g. attackTime 1 at speed 2 becomes 0.5, matching
        // the animator speed set in onSwap.
        attackTime /= attackSpeed;
        attackTimeR /= attackSpeed;
        hitTime /= attackSpeed;
        hitTimeR /= attackSpeed;
        multiHitSpacing /= attackSpeed;
        multiHitSpacingR /= attackSpeed;
        // The alternate attack deals 30% more, e.g. Damage 10 gives DamageR 13; range is
        // quadrupled and shared by both attacks, and both have zero cleave.
        DamageR = Damage*1.3f;
        attackRange *= 4;
        attackRangeR = attackRange;
        knockbackR = knockback;
        cleave = 0.0f;
        cleaveR = cleave;

    }

    public override void offSwap()
    {
        WeaponModel.SetActive(false);
    }

    public override void playAnimation()
    {
        ani.SetTrigger("Bow1");
    }
    public override void playAnimationR()
    {
        ani.SetTrigger("Bow1R");
    }
}
