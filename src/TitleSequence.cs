using UnityEngine;

public class TitleSequence : MonoBehaviour
{
    public Animator title;
    public Animator butt1;
    public Animator butt2;
    public Animator butt3;
    bool buttonTimer;
    float buttonDelay = 0.5f;
    private void Start()
    {
        title.SetTrigger("Go");
        // Starts the 0.5 second delay before the three buttons animate after the title.
        buttonTimer = true;
 
    }

    private void Update()
    {
        if (buttonTimer)
        {
            if (buttonDelay <= 0)
            {
                // Once the delay has run out, the triggers are set once and the timer stops.
                butt1.SetTrigger("Go");
                butt2.SetTrigger("Go");
                butt3.SetTrigger("Go");
                buttonTimer = false;
            }
            else
            {
                buttonDelay -= Time.deltaTime;
            }
        }
    }
}
