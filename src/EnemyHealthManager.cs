/*
 * Tracks an enemy's health, lowered by HurtEnemy, and each frame checks for death, then plays
 * detached effects, counts a kill on the Canvas UIManager and removes the enemy.
 */
using UnityEngine;

public class EnemyHealthManager : MonoBehaviour
{
    public int health;
    private int currentHealth;

    public ParticleSystem _deathfx;
    public Component _deathfxobject;
    public GameObject uimanager;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = health;

        _deathfx = GetComponentInChildren<ParticleSystem>();
        _deathfxobject = GetComponentInChildren<DeathFX>();
        uimanager = GameObject.Find("Canvas");
    }

    // Update is called once per frame
    void Update()
    {
        OnEnemyDeath();
    }

    public void HurtEnemy(int damage)
    {
        currentHealth -= damage;
    }

    public void OnEnemyDeath()
    {
        if (currentHealth <= 0)
        {
            _deathfx.Play();
            // Unparenting lets the particles keep playing after this object is deactivated and
            // destroyed.
            _deathfx.transform.parent = null;
            _deathfxobject.transform.GetComponent<DeathFX>().DestroyPlz = true;
           
            // Deactivating stops Update, so the kill is counted once.
            gameObject.SetActive(false);
            uimanager.GetComponent<UIManager>().AddOneKill();
            Destroy(gameObject, 3f);
            
        }
    }
}
