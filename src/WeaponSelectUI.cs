/*
 * OnSelectionChange hides every entry in currentSelection and then shows only the chosen index.
 * While active, Update counts timer down and, when it reaches zero, fires the animator's timedOut
 * trigger once.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSelectUI : MonoBehaviour
{
    public float timer;
    public bool active;
    public Animator ani;
    public GameObject[] currentSelection = new GameObject[4];

    public void OnSelectionChange(int selection)
    {
        foreach (GameObject g in currentSelection)
        {
            g.SetActive(false);
        }
        currentSelection[selection].SetActive(true);
    }

    private void Update()
    {
        if (active)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
            {
                ani.SetTrigger("timedOut");
                active = false;
            }
        }
    }
}
