/*
 * Loads the Overworld scene by name, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuSceneSwap : MonoBehaviour
{
    public void SceneSwitcharoo()
    {
        SceneManager.LoadScene("Overworld");
    }
}
