/*
 * Sword item that shows baseItems[1] from the object named Grog and drives the Hands animator with
 * its triggers. The animator speed equals attackSpeed, in step with Player dividing attack times
 * by it.
 */
using UnityEngine;

public class Sword1 : Item
{
    public override void onSwap()
    {
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[1];
        ani = GameObject.Find("Hands").GetComponent<Animator>();
        ani.speed = attackSpeed;
        if (color.a < 1)
        {
            WeaponModel.GetComponent<Renderer>().material = texture2;
        }
        else
        {
            WeaponModel.GetComponent<Renderer>().material = texture;
        }
        WeaponModel.GetComponent<Renderer>().material.color = color;
        WeaponModel.SetActive(true);
    }
    public override void updateStats()
    {
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[1];
        ani = GameObject.Find("Hands").GetComponent<Animator>();
        // Secondary stats come from the primary ones: Damage 10 gives DamageR 13, and cleave 0.5
        // gives cleaveR 0.05.
        DamageR = Damage * 1.3f;
        attackRangeR = attackRange;
        knockbackR = knockback / 2;
        cleaveR = cleave / 10;
    }


    public override void offSwap()
    {
        WeaponModel.SetActive(false);
    }

    public override void playAnimation()
    {
        ani.SetTrigger("Sword1");
    }

    public override void playAnimationR()
	{
        ani.SetTrigger("Sword1R");
    }
}
