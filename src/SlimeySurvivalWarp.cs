using UnityEngine;
using UnityEngine.SceneManagement;

public class SlimeySurvivalWarp : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any collider entering the trigger loads SlimeySurvival, whether or not it belongs to the
    /// player.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        SceneManager.LoadScene("SlimeySurvival");    
    }
}
