/*
 * Runs a minutes-and-seconds countdown for a round, shows score, money and time, and ends the
 * round with a game-over panel and a high-score check. Update ticks the seconds S down and borrows
 * a minute from D whenever S runs out. When both are spent it calls GameOver, and it keeps calling
 * it on each later frame. Score is a public field that the hit handler in cuperScript raises, and
 * the buttons reload the game scene or the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManger : MonoBehaviour
{
    [Header("Time & Score & Money UI")]
    public float D;
    public float S;

    public Text TimeText;
    public Text ScoreText;
    public Text MoneyText;
    public GameObject TimePanel;

    public GameObject ScorePanel;
    public GameObject MoneyPanel;

    [Header("GameOver_Panel")]
    public GameObject EndPanel;
    public Text FinalScorce;
    public Image BacukGroundOfpanel;
    public GameObject HighScoreImage;


    [Header("Settings")]
    public int Score;



    [Header("Sound")]
    public AudioClip gameOverSound;
    public AudioSource AS_Sound;
    public AudioSource AS_Music;
    bool playOnce;
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            AS_Music.clip = null;
        }
        playOnce = true;

        EndPanel.SetActive(false);
        TimePanel.SetActive(true);
        MoneyPanel.SetActive(true);
        ScorePanel.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        S -= Time.deltaTime;
        if (S <= 0)
        {
            if (D > 0)
            {
                // D at 2 and S dipping to -0.01 gives D 1 and S 60; the negative remainder is
                // dropped.
                D--;
                S = 60;
            }
            else
            {
                GameOver();
            }
        }

        UI();
    }

    void GameOver()
    {
        print("End");
        EndPanel.SetActive(true);
        TimePanel.SetActive(false);
        MoneyPanel.SetActive(false);
        ScorePanel.SetActive(false);
        FinalScorce.text = Score.ToString();
        AS_Music.clip = null;

        // A score equal to the stored high score matches neither branch, leaving HighScoreImage as
        // it was.
        if (Score > PlayerPrefs.GetInt("HighScore"))
        {
            PlayerPrefs.SetInt("HighScore", Score);
            HighScoreImage.SetActive(true);

        }
        else if (Score < PlayerPrefs.GetInt("HighScore"))
        {
            HighScoreImage.SetActive(false);
        }


        // playOnce keeps the sound from restarting on the repeated GameOver calls; a Sound pref of
        // 0 means sound is on.
        if (PlayerPrefs.GetInt("Sound") == 0 && playOnce)
        {
            AS_Sound.clip = gameOverSound;
            AS_Sound.Play();
            playOnce = false;
        }


    }

    public void PlayAgainButton()
    {
        SceneManager.LoadScene(1);
    }

    public void Go_To_MainMenu()
    {
        SceneManager.LoadScene(0);
        // StartGame 1 tells the menu to skip its intro video.
        PlayerPrefs.SetInt("StartGame", 1);
    }

    void UI()
    {
        ScoreText.text = " SCORE : " + Score;
        MoneyText.text = "Money : " + PlayerPrefs.GetInt("Money");
        // f0 rounds, so an S of 59.6 shows as 60.
        TimeText.text = D.ToString("f0") + " : " + S.ToString("f0");
    }
}
