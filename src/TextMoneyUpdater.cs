/*
 * Each frame it copies the money of the Player on the object named Grog into this object's Text.
 */
using UnityEngine;

public class TextMoneyUpdater : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        gameObject.GetComponent<UnityEngine.UI.Text>().text = GameObject.Find("Grog").GetComponent<Player>().money.ToString();
          }
}
