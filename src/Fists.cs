/*
 * Bare-hand weapon that uses the first base model from the Grog Player, drives the Hands animator
 * at attackSpeed, and derives its R stats from the base ones.
 */
using UnityEngine;

public class Fists : Item
{
    public override void onSwap(){
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[0];
        ani = GameObject.Find("Hands").GetComponent<Animator>();
        ani.speed = attackSpeed;

    }

    public override void updateStats(){
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[0];
        ani = GameObject.Find("Hands").GetComponent<Animator>();

        // For example, Damage 10 gives DamageR 13 and knockback 3 gives knockbackR 6, while cleave
        // is zero for both.
        DamageR = Damage * 1.3f;
        attackRangeR = attackRange;
        knockbackR = knockback * 2;
        cleave = 0;
        cleaveR = cleave;
    }

    public override void offSwap(){

    }


    public override void playAnimation() {
        ani.SetTrigger("Punch1");
    }
    public override void playAnimationR()
    {
        ani.SetTrigger("Punch1R");
    }
}
