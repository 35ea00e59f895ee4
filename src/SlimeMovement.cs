using UnityEngine;

public class SlimeMovement : MonoBehaviour
{
    public Enemy Slime;

    public CharacterController controller;

    public bool playerDetected;
    public LayerMask playerMask;

    public float gravity = -20f;
    public float turnSpeed = 1f;

    public GameObject player;

    private Vector3 Velocity;

    public Transform groundCheck;
    public float groundDistance = 0.1f;
    public LayerMask groundMask;
    public bool isGrounded;

    private Vector3 impact = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        // Overrides the inspector value. A Slime component must be on the same object.
        Slime = gameObject.GetComponent<Slime>();
        player = GameObject.FindWithTag("Player");
    }

    public void addKnockback(Vector3 dir, float force)
    {
        dir.Normalize();
        if (dir.y < 0)
        {
            dir.y = -dir.y;
        }
        impact += dir.normalized * force;
    }


    // Update is called once per frame
    void Update()
    {
        // Aggro is a sphere test around the slime using its agroRange against the player layer.
        playerDetected = Physics.CheckSphere(gameObject.transform.position, Slime.agroRange, playerMask);

        //ground check
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

        if (impact.magnitude > 0.2)
        {
            controller.Move(impact * Time.deltaTime);
        }
        impact = Vector3.Lerp(impact, Vector3.zero, 5 * Time.deltaTime);
        if (isGrounded && Velocity.y < 0)
        {
            Velocity.y = -2f;
        }

        if (playerDetected)
        {
            //rotate towards the player
            Vector3 relativePos = player.transform.position - transform.position;
            // Flattening the direction keeps the slime level. If it stands directly over the
            // player, this becomes the zero vector and the slime keeps its rotation.
            relativePos.y = 0;
            Quaternion rotation = relativePos.magnitude == 0 ? transform.rotation : Quaternion.LookRotation(relativePos);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * turnSpeed);

            //once the enemy is facing the player, move towards the player
            Vector3 playerToSlime = transform.position - player.transform.position;
            // The angle between forward and the player-to-slime direction is 180 when facing the
            // player. Vector3.Angle never exceeds 180, so this moves when within 45 degrees of
            // facing.
            float angle = Vector3.Angle(transform.forward, playerToSlime);
            if (Mathf.Abs(angle) > 135 && Mathf.Abs(angle) < 225 )
            {
                controller.Move(transform.forward * Slime.moveSpeed * Time.deltaTime);
            }
            
        }

        Velocity.y += gravity * Time.deltaTime;
        controller.Move(Velocity * Time.deltaTime);
    }
}
