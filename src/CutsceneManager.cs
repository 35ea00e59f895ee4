/*
 * Plays scripted cutscenes from the object that holds it. playScene hides the player and canvas.
 * For "Fast And Furious" it also hides the NPC pair, plays its clip once and fires the Fast
 * trigger. resume restores the player and canvas, clears the player's current NPC and dialogue
 * permission, and deactivates this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutsceneManager : MonoBehaviour
{
    public GameObject Player;
    public GameObject Canvas;
    public AudioSource audio;
    public AudioClip Fnf;
    string currentEvent;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void playScene(string sceneName)
    {
        Player.SetActive(false);
        Canvas.SetActive(false);
        if (sceneName == "Fast And Furious")
        {
            GameObject.Find("Vin Dislime & Paul Slimer").SetActive(false);
            audio.PlayOneShot(Fnf);
            gameObject.GetComponent<Animator>().SetTrigger("Fast");
        }
    }

    public void resume()
    {
        Player.SetActive(true);
        Player.GetComponent<Player>().currentNPC = null;
        // With these cleared, the player must re-enter an NPC's trigger before talking again.
        Player.GetComponent<Player>().canDialogue = false;
        Canvas.SetActive(true);
        gameObject.SetActive(false);
    }
}
