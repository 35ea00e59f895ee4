/*
 * Data-only component holding a title and one amplifier value for each weapon and armor stat, from
 * damage through cost.
 */
using UnityEngine;

public class Modifier : MonoBehaviour
{
    public string title;
    public float damageAMP;
    public float speedAMP;
    public float rangeAMP;
    public float knockBackAMP;
    public float cleaveAMP;
    public float defenseAMP;
    public float HPAMP;
    public float regenAMP;
    public float movespeedAMP;
    public float jumpAMP;
    public float costAMP;
}
