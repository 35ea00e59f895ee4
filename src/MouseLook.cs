using UnityEngine;

/// <summary>
/// Pitch is applied to this transform, the camera, and yaw to the player body.
/// </summary>
public class MouseLook : MonoBehaviour
{

    public float mouseSenstitivity = 100f; //mouse senstitivty
    public Transform playerBody;

    private float xRotation = 0f;

    public bool menu;
    // Start is called before the first frame update
    void Start()
    {
        // Locks and hides the cursor; menus must unlock it themselves.
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        // While menu is true, mouse movement is ignored so the view stays still.
        if(!menu){

        // * track axis given in unity through the mouse
        float mouseX = Input.GetAxis("Mouse X") * mouseSenstitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSenstitivity * Time.deltaTime;

        // Subtracted so that moving the mouse up tilts the view up.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -90f, 90f); //clamps the xrotation between 90 and -90 to stop the camera from going all the way around
        transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);

        // Yaw turns the whole body around the world up axis, so movement follows the direction
        // being looked at.
        playerBody.Rotate(Vector3.up * mouseX);
        
    }
    }
}
