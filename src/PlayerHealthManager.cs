/*
 * Holds player health, lowered by HurtPlayer with a bite sound; once it reaches zero or less,
 * Update hides the player and ends the game through the Canvas UIManager.
 */
using UnityEngine;

public class PlayerHealthManager : MonoBehaviour
{
    public int startingHealth;
    private int currentHealth;

    public float flashLength;

    public AudioClip _bite;

    private GameObject _uimanager;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = startingHealth;
        }

    // Update is called once per frame
    void Update()
    {
        if (currentHealth <= 0)
        {
            // Deactivating stops this Update, so GameOver is reached once.
            gameObject.SetActive(false);

            _uimanager = GameObject.Find("Canvas");
                _uimanager.GetComponent<UIManager>().GameOver();
        }

    }

    public void HurtPlayer(int DamageAmount)
    {
        currentHealth -= DamageAmount;

        AudioSource.PlayClipAtPoint(_bite, transform.position);
    }
}
