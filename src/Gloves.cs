/*
 * Glove weapon built on Item. onSwap reuses the player's baseItems slot 3 model, sets the hands
 * animator speed to attackSpeed and paints every child renderer. offSwap hides the model, and the
 * play methods fire the Glove and GloveR triggers.
 */
using UnityEngine;

public class Gloves : Item
{
    public override void onSwap()
    {
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[3];
        ani = GameObject.Find("Hands").GetComponent<Animator>();
        ani.speed = attackSpeed;

        Renderer[] renderers = WeaponModel.GetComponentsInChildren<Renderer>();

        // A translucent color uses texture2, as for the world model and the drop.
        if (color.a < 1)
        {
            foreach (Renderer rend in renderers)
            {
                rend.material = texture2;
            }
        }
        else
        {
            foreach (Renderer rend in renderers)
            {
                rend.material = texture;
            }
        }
        // Materials are assigned before the color, so the color lands on the newly set material.
        foreach (Renderer rend in renderers)
        {
            rend.material.color = color;
        }
        WeaponModel.SetActive(true);
    }

    public override void updateStats()
    {
        WeaponModel = GameObject.Find("Grog").GetComponent<Player>().baseItems[3];
        ani = GameObject.Find("Hands").GetComponent<Animator>();
        // DamageR takes the full damage before Damage is halved, e.g. 10 gives DamageR 10 and
        // Damage 5. The alternate attack gets 10% more range and knockback, while the main
        // knockback drops to a tenth.
        DamageR = Damage;
        Damage *= .5f;
        attackRangeR = attackRange * 1.1f;
        knockbackR = knockback * 1.1f;
        knockback = knockback * .1f;
        cleave = 0.001f;
        cleaveR = cleave;
    }

    public override void offSwap()
    {
        WeaponModel.SetActive(false);
    }

    public override void playAnimation()
    {
        ani.SetTrigger("Glove");
    }

    public override void playAnimationR()
    {
        ani.SetTrigger("GloveR");
    }
}
