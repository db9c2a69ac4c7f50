using UnityEngine;

public class ContainThis : MonoBehaviour
{
    public GameObject Container;
  
    void Start()
    {
        // Requires an object named "EnemyContainer" in the scene, or SetParent throws.
        Container = GameObject.Find("EnemyContainer");
        transform.SetParent(Container.transform);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
