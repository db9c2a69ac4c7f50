using UnityEngine;

public class DestroyAfterSeconds : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys this holder as soon as it has no children, including one that starts empty.
        if (transform.childCount <= 0)
        {
            Destroy(gameObject);
        }
    }
}
