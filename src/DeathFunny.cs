using UnityEngine;
using UnityEngine.UI;

public class DeathFunny : MonoBehaviour
{
    public RawImage rawImage;
    private Color CurrentColor;
    private Color NewColor;
    // Start is called before the first frame update
    void Start()
    {
        // Keeps the starting color, usually transparent, so the overlay fades in from whatever
        // alpha the image was set to.
        CurrentColor = rawImage.color;
        NewColor = CurrentColor;
    }

    public void OnDeath()
    {
        NewColor.a = 1;
    }
    // Update is called once per frame
    void Update()
    {
        // Frame-rate independent easing: each frame closes about 2*deltaTime of the remaining gap,
        // so alpha approaches 1 but only reaches it asymptotically.
        CurrentColor = Color.Lerp(CurrentColor, NewColor, 2 * Time.deltaTime);
        rawImage.color = CurrentColor;

    }
}
