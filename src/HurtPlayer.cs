/*
 * Damages the player by damagerToGive whenever a collider tagged Player enters this trigger; other
 * colliders only write a log message.
 */
using UnityEngine;

public class HurtPlayer : MonoBehaviour
{
    public int damagerToGive;

    public void OnTriggerEnter(Collider other)
    {
            if(other.gameObject.tag == "Player")
            {
                other.gameObject.GetComponent<PlayerHealthManager>().HurtPlayer(damagerToGive);
            } else
            {
                Debug.Log("Player is NULL - Tamsin Sorry");
            }
    }

}
