using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ExitGameFromMenu()
    {
        Application.Quit();
    }
    public void Play()
    {
        // Scene index 0 is the game scene; QuitToMenu loads index 1.
        SceneManager.LoadScene(0);
    }
}
