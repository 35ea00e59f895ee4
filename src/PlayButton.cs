/*
 * Fires the Go trigger on the assigned camera animator when clicked.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour
{
    public Animator Camera;
    public void OnClick()
    {
        Camera.SetTrigger("Go");
    }
}
