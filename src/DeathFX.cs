using UnityEngine;

public class DeathFX : MonoBehaviour
{
    public bool DestroyPlz;

    public AudioSource boom;
    public bool isPlaying;

    // Start is called before the first frame update
    void Start()
    {
        DestroyPlz = false;
        boom = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Set from outside by EnemyHealthManager once the enemy dies.
        if (DestroyPlz == true)
        {
            DestroyThisDeathFx();
        }

    }

   public void DestroyThisDeathFx()
    {
        // Called every frame while DestroyPlz holds; the sound still plays once thanks to
        // isPlaying.
        Destroy(gameObject, 7);

        if (isPlaying == false)
        {
            boom.Play();
            isPlaying = true;
        }

    }

}
