/*
 * Runs the round's HUD: a coroutine counts seconds, each frame refreshes time, kills and score
 * text, and checks restart and pause keys. GameOver and Victory freeze time, show their screen,
 * allow restart with R and save the best score to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{

    public Text Timer;
    public Text KillCount;
    public Text ScoreText;
    public Text BestScoreText;

    public int CurrentTime;
    public int Kills = 0;
    public int BestScore;
    public int Score;

    public GameObject GameOverScreen;
    public GameObject VictoryScreen;
    public GameObject PauseMenuScreen;

    public bool CanRestart;
    void Start()
    {
        // WaitForSeconds uses scaled time, so the count stops while timeScale is 0.
        StartCoroutine(AddSecond());

        GameOverScreen.SetActive(false);
        VictoryScreen.SetActive(false);

        CanRestart = false;
        BestScore = PlayerPrefs.GetInt("HighScore", 0);
        BestScoreText.text = "B e s t  S c o r e : " + BestScore;
        PauseMenuScreen.SetActive(false);
    }

    private void Update()
    {
        Timer.text = "T i m e : " + CurrentTime;

        // Past 100 seconds the round ends; GameOver then runs on each frame while the count stays
        // above 100.
        if (CurrentTime > 100)
        {
            GameOver();
        }

        KillCount.text = "K i l l s : " + Kills;
        Restartable();

        UpdateScore();

        PauseMenu();
    }

    private IEnumerator AddSecond()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            CurrentTime += 1;
        }
    }

    public void GameOver()
    {
        Time.timeScale = 0;
        GameOverScreen.SetActive(true);
        CanRestart = true;
        HighScore();

        PlayerPrefs.SetInt("HighScore", BestScore);

    }

    public void Victory()
    {
        Time.timeScale = 0;
        VictoryScreen.SetActive(true);
        CanRestart = true;
        HighScore();

        PlayerPrefs.SetInt("HighScore", BestScore);
    }

    public void AddOneKill()
    {
        Kills++;
    }

    public void Restartable()
    {
        if(CanRestart)
            {
                if (Input.GetKeyDown(KeyCode.R))
                {
                    SceneManager.LoadScene(0);
                    CanRestart = false;
                    // timeScale persists across scene loads, so it is reset here after freezing.
                    Time.timeScale = 1;
                }
            }
    }

    public void HighScore()
    {
        
        // Ties also rewrite the best score and its text.
        if(Score >= BestScore)
        {
            BestScore = Score;
            BestScoreText.text = "B e s t  S c o r e : " + BestScore;
        }
        
    }

    public void UpdateScore()
    {

        // Each kill adds 100 and each second takes 2: 5 kills at 30 s gives 500 - 60 = 440; the
        // score can go negative.
        Score = (Kills * 100) - (CurrentTime *2);
        ScoreText.text = "S c o r e : " + Score;
    }

    public void PauseMenu()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            PauseMenuScreen.SetActive(true);
            Time.timeScale = 0;
        }
    }
    public void Resume()
    {
        PauseMenuScreen.SetActive(false);
        Time.timeScale = 1;
    }
        public void QuitToMenu()
    {
        // Scene 1 is loaded here, while restart and Play load scene 0.
        SceneManager.LoadScene(1);
        Time.timeScale = 1;

    }
}
