using UnityEngine;

public class Enemy : MonoBehaviour
{
    Rigidbody myRB;
    public float moveSpeed;
    public PlayerController thePlayer;

    // Start is called before the first frame update
    void Start()
    {
        myRB = GetComponent<Rigidbody>();

        thePlayer = FindObjectOfType<PlayerController>();
    }

    private void FixedUpdate()
    {
        // Drives straight along the facing set in Update, so the chase comes from LookAt.
        myRB.velocity = transform.forward * moveSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // Aims 1 unit above the player's pivot.
        transform.LookAt(thePlayer.transform.position + new Vector3(0, 1, 0));
    }
}
