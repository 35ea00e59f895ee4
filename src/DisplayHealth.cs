using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows player health as a bar and as text.
/// </summary>
public class DisplayHealth : MonoBehaviour
{
    Player player;
    public Text text;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Grog").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Maps health into 0.19 to 1, so empty still shows a sliver; 5/10 gives 0.5*0.81+0.19 =
        // 0.595.
        GetComponent<Slider>().value = player.currentHealth / player.MaxHealth*(1-0.19f)+0.19f;
        text.text = player.currentHealth.ToString("0.0") + "/" + player.MaxHealth.ToString("0.0");
    }
}
