using UnityEngine;

/// <summary>
/// Receives animation events from the slime's animator: jump sound, death effects, and final
/// destroy.
/// </summary>
public class SlimeAnimationScript : MonoBehaviour
{
    public AudioSource soundEffect;
    public AudioClip jump;
    public AudioClip dies;
    public GameObject parentObject;
    public ParticleSystem p;
    
    public void playSound()
	{
        soundEffect.PlayOneShot(jump);
    }

    public void onDeath()
    {
        soundEffect.PlayOneShot(dies);
        p.Play();
    }

    /// <summary>
    /// Destroys the whole slime through parentObject, since this script sits on the animated child.
    /// </summary>
    public void destroyTheSlime()
	{
        Destroy(parentObject);
	}

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
