/*
 * Keeps this object's world position equal to its parent's each frame, reading the parent once in
 * Start.
 */
using UnityEngine;

public class CopyPosition1 : MonoBehaviour
{
    [SerializeField] private Transform Copy;

    void Start()
    {
        Copy = transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Copy.transform.position.x,Copy.transform.position.y, Copy.transform.position.z);


    }
}
