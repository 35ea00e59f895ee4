/*
 * Gun weapon that shows the third base model and holds the Gun1Hold animator pose while equipped,
 * then hides the model on unequip. Its R stats trade damage for range.
 */
using UnityEngine;

public class Gun1 : Item
{
    public override void onSwap(){
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[2];
        ani = GameObject.Find("Hands").GetComponent<Animator>();
        ani.SetBool("Gun1Hold", true);
        ani.speed = attackSpeed;

        // Any alpha below 1 picks texture2 and otherwise texture, and the color is applied after
        // either choice.
        if(color.a < 1)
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

    public override void updateStats(){
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[2];
        ani = GameObject.Find("Hands").GetComponent<Animator>();

        DamageR = Damage *.7f;
        // Range and knockback are scaled in place, so each call compounds: a range of 2 becomes 8,
        // then 32 on a second call.
        attackRange *= 4;
        attackRangeR = attackRange;
        knockback *= .1f;
        knockbackR = knockback;

        cleave = .001f;
        cleaveR = cleave;
    }

    public override void offSwap(){
        ani.SetBool("Gun1Hold", false);

        WeaponModel.SetActive(false);
    }


    public override void playAnimation() {
        ani.SetTrigger("Gun1");
    }
    public override void playAnimationR()
    {
        ani.SetTrigger("Gun1R");
    }
}
