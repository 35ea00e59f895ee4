/*
 * Moves the player with a CharacterController each frame: decaying knockback impact first, then
 * walk input scaled by Player.moveSpeed, then jump and gravity. The menu flag, set by Player's
 * menu toggles, stops walking and jumping but not gravity or knockback.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public CharacterController controller;
    public Player player;

    public float gravity = -20f;

    private Vector3 Velocity;

    public Transform groundCheck;
    public float groundDistance = 0.1f;
    public LayerMask groundMask;
    public bool isGrounded;

    public Vector3 impact = Vector3.zero;

    public bool menu;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Downward pushes are flipped upward. When the normalized direction is mostly vertical (y
    /// above 0.8), nonzero x and z are forced to ±1 and the force is doubled. For example, (0.1,
    /// 0.9, 0) normalizes to about (0.11, 0.99, 0), becomes (1, 0.99, 0), and adds about (0.71,
    /// 0.70, 0) times twice the force.
    /// </summary>
    public void addKnockback(Vector3 dir, float force)
    {
        dir.Normalize();
        if (dir.y < 0)
        {
            dir.y = -dir.y;
        }
        if (dir.y > 0.8)
        {
            if (dir.x < 0)
            {
                dir.x = -1f;
            }
            else
            if (dir.x > 0)
            {
                dir.x = 1f;
            }
            if (dir.z < 0)
            {
                dir.z = -1f;
            }
            else
            if (dir.z > 0)
            {
                dir.z = 1f;
            }
            force = force * 2;
        }
        impact += dir.normalized * force;
    }

    // Update is called once per frame
    void Update()
    {
        //ground check
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);
        if (impact.magnitude > 0.2)
        {
            controller.Move(impact * Time.deltaTime);
        }
        // Impact decays toward zero each frame and stops moving the player once its magnitude is
        // 0.2 or less.
        impact = Vector3.Lerp(impact, Vector3.zero, 5 * Time.deltaTime);

        if(isGrounded && Velocity.y < 0)
        {
            Velocity.y = -2f;
        }

        if (menu == false)
        {
            float x = Input.GetAxis("Horizontal");
            float z = Input.GetAxis("Vertical");

            if (player.inDialogue == false)
            {
                Vector3 move = transform.right * x + transform.forward * z;
                controller.Move(move * player.moveSpeed * Time.deltaTime);
            }

            if (Input.GetButton("Jump") && isGrounded)
            {
                // Launch speed needed to reach the jump height: jumpHeight 1 with gravity −20
                // gives √40 ≈ 6.3.
                Velocity.y = Mathf.Sqrt(player.jumpHeight * -2f * gravity);
            }
        }

        Velocity.y += gravity * Time.deltaTime;
        controller.Move(Velocity * Time.deltaTime);
    }
}
