/*
 * Spawns Enemy here at an interval fixed once per spawner.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] private GameObject Enemy;
    float ftimer;
    float fTimeIntervals = 3;
    void Start()
    {
        // The int overload gives 3 to 9 seconds; ftimer starts at 0, so the first spawn is
        // immediate.
        fTimeIntervals = Random.Range(3, 10);
        
    }

    // Update is called once per frame
    void Update()
    {
      
          ftimer -= Time.deltaTime;
          if ( ftimer <= 0 )
          {
            
              ftimer = fTimeIntervals;
               Instantiate(Enemy, transform.position, Quaternion.identity);
            
          }
    }
}
