using UnityEngine;

public class Gun : MonoBehaviour
{
    public bool isFiring;
    public BulletController bullet;

    public float bulletSpeed;
    public float timeBetweenShots;
    private float shotCounter;

    public Transform firePoint;

    public AudioClip _shot;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Cooldown only counts down while firing.
        if(isFiring)
        {
            shotCounter -= Time.deltaTime;
            // With timeBetweenShots 0.2 a shot fires every 0.2 s of held fire.
            if (shotCounter <= 0)
            {
                shotCounter = timeBetweenShots;

                BulletController newBullet = Instantiate(bullet, firePoint.position, firePoint.rotation);
                AudioSource.PlayClipAtPoint(_shot, transform.position);

                // Speed is set after spawning; BulletController uses it from its first Update.
                newBullet._speed = bulletSpeed; 
            }
        } else
        {
            // While fire is not held the counter rests at 0, so a press fires at once.
            shotCounter = 0;
        }

    }
}
