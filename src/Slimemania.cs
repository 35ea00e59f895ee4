using UnityEngine;
using UnityEngine.SceneManagement;

public class Slimemania : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // Checked every frame. Once exactly one quest is completed, the scene changes to
        // Overworld.
        if(this.gameObject.GetComponent<ActiveQuests>().completedQuests.Count == 1)
        {
            SceneManager.LoadScene("Overworld");
        }
    }
}
