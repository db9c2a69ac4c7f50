using UnityEngine;

public class CopyPosition : MonoBehaviour
{
    [SerializeField] private Transform Copy;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Follows Copy on x and z but pins height at 3.
        transform.position = new Vector3(Copy.transform.position.x, 3, Copy.transform.position.z);

    }
}
