using UnityEngine;

/// <summary>
/// Arrow that points along its flight, hits enemies and sticks in other surfaces.
/// </summary>
public class Arrow : MonoBehaviour
{
    Rigidbody rb;
    bool despawnTimer;
    public GameObject player;
    public float damage;
    public float knockBack;
    float timer = 5;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Faces along velocity while flying; a stuck (kinematic) arrow reads no velocity and keeps
        // the rotation it hit with.
        if (!rb.isKinematic)
            transform.rotation = Quaternion.LookRotation(rb.velocity);
        if (despawnTimer)
        {
            // Counts from 5 seconds after sticking, then removes the arrow.
            if(timer <= 0){
                Destroy(gameObject);
            }
            timer -= Time.deltaTime;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // A held arrow is still disabled; it ignores what it touches until released.
        if (!enabled) return;
        if(collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponentInParent<Enemy>().currentHealth -= damage;
            collision.gameObject.GetComponentInParent<Enemy>().knockBack((collision.gameObject.GetComponentInParent<Transform>().position - player.GetComponentInParent<Transform>().position), knockBack);
            collision.gameObject.GetComponentInParent<Enemy>().hurt();
            // Destroy is deferred, so the code below still runs this frame.
            Destroy(this.gameObject);
        }
        // Freezing and disabling the collider leaves the arrow stuck and stops more hits.
        GetComponent<BoxCollider>().enabled = false;
        rb.freezeRotation = true;
        rb.isKinematic = true;
        despawnTimer = true;
    }
}
