using UnityEngine;

public class BulletController : MonoBehaviour
{
    public float _speed;
    public int damagerToGive;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.forward * _speed * Time.deltaTime);
        // Schedules destruction 5 seconds out; rescheduled each frame, so the bullet's lifetime
        // rests on this call.
        Destroy(gameObject, 5);
    }

    private void OnCollisionEnter(Collision other)
    {
        // Only hits tagged "Enemy" destroy the bullet; other collisions leave it flying.
        if (other.collider.tag == "Enemy")
        {
            // Assumes every "Enemy"-tagged collider carries EnemyHealthManager on the same object.
            other.gameObject.GetComponent<EnemyHealthManager>().HurtEnemy(damagerToGive);
            Destroy(gameObject);
        }
    }
}
