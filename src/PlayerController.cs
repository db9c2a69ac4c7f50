/*
 * Moves the player from keyboard axes, turns it toward the mouse cursor on the ground, and starts
 * or stops its gun with the left mouse button.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    public float _moveSpeed;

    private Rigidbody  myRigidBody;

    private Vector3 moveInput;
    private Vector3 moveVelocity;

    private Camera mainCamera;

    public Gun theGun;

    private Animator _anim;

    // Start is called before the first frame update
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody>();
        mainCamera = FindObjectOfType<Camera>();

        _anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Raw axes are -1, 0 or 1, so diagonal input (1,0,1) gives a speed about 1.41 times
        // _moveSpeed.
        moveInput = new Vector3(Input.GetAxisRaw("Horizontal"), 0f, Input.GetAxisRaw("Vertical"));
        moveVelocity = moveInput * _moveSpeed;

        _anim.SetFloat("Vertical", Input.GetAxis("Vertical"), 0, Input.GetAxis("Horizontal"));
        _anim.SetFloat("Vertical2", Input.GetAxis("Vertical"), 0, Input.GetAxis("Horizontal"));

        Ray cameraRay = mainCamera.ScreenPointToRay(Input.mousePosition);
        // The ground is taken as the plane y = 0; Raycast returns false when the cursor ray misses
        // it, and the player keeps its facing.
        Plane groundPlane = new Plane(Vector3.up, Vector3.zero);
        float rayLength;

        if (groundPlane.Raycast(cameraRay, out rayLength))
        {
            Vector3 pointToLook = cameraRay.GetPoint(rayLength);

            Debug.DrawLine(cameraRay.origin, pointToLook, Color.blue);

            // Using the player's own height keeps the turn to yaw only.
            transform.LookAt(new Vector3(pointToLook.x, transform.position.y, pointToLook.z));
        }

        if(Input.GetMouseButtonDown(0))
        {
            theGun.isFiring = true;
        }
        if(Input.GetMouseButtonUp(0))
        {
            theGun.isFiring = false;
        }

       
    }

    private void FixedUpdate()
    {
        myRigidBody.velocity = moveVelocity;
    }
}
