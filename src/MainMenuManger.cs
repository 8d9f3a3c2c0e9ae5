/*
 * Drives the main menu: it shows exactly one of four panels at a time, toggles the Sound and Music
 * prefs with matching on and off icons, and starts the game scene. Each panel switch and Play also
 * plays the attached AudioSource. On start it first shows a video panel for 10 seconds when the
 * StartGame pref is 0; otherwise it opens the start panel directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManger : MonoBehaviour
{
    public GameObject Star_panel;
    public GameObject Setting_Panel;
    public GameObject About_panel;
    public GameObject Shop_panel;
    public GameObject VideoPanel;

    public GameObject Current_Imgae;

    public GameObject Sound;
    public GameObject Music;

    public Sprite offImage;
    public Sprite OnImage;

    AudioSource AS;
    // Use this for initialization
    void Start()
    {
        AS = GetComponent<AudioSource>();

        if (PlayerPrefs.GetInt("StartGame") == 0)
        {
            StartCoroutine(StarAfterVideo());
        }
        else
        {
            Open_Start();
            PlayerPrefs.SetInt("StartGame", 1);
        }
    }

 
    public void Open_Start()
    {

        Star_panel.SetActive(true);
        Setting_Panel.SetActive(false);
        About_panel.SetActive(false);
        Shop_panel.SetActive(false);
        AS.Play();
    }

    public void Open_Setting()
    {
        Star_panel.SetActive(false);
        Setting_Panel.SetActive(true);
        About_panel.SetActive(false);
        Shop_panel.SetActive(false);
        checkButtons();
        AS.Play();
    }

    public void Open_Shop()
    {
        Star_panel.SetActive(false);
        Setting_Panel.SetActive(false);
        About_panel.SetActive(false);
        Shop_panel.SetActive(true);
        AS.Play();
    }

    public void Open_About()
    {
        Star_panel.SetActive(false);
        Setting_Panel.SetActive(false);
        About_panel.SetActive(true);
        Shop_panel.SetActive(false);
        AS.Play();
    }


    public void Play()
    {
        // LoadScene finishes in the next frame, so the AudioSource call below still runs.
        SceneManager.LoadScene(1);
        AS.Play();
    }

    void checkButtons()
    {
        // A pref value of 0 means on and shows OnImage; any other value shows offImage.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            Sound.GetComponent<Image>().sprite = OnImage;
        }
        else
        {
            Sound.GetComponent<Image>().sprite = offImage;
        }

        if (PlayerPrefs.GetInt("Music") == 0)
        {
            Music.GetComponent<Image>().sprite = OnImage;
        }
        else
        {
            Music.GetComponent<Image>().sprite = offImage;
        }
    }
    /// <summary>
    /// Flips the Sound pref between 0 and 1 and swaps its icon; a stored value other than 0 or 1 is
    /// left unchanged.
    /// </summary>
    public void CheckButtonsSOUND()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            Sound.GetComponent<Image>().sprite = offImage;
        }
        else if(PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            Sound.GetComponent<Image>().sprite = OnImage;
        }
    }
    /// <summary>
    /// Same toggle for the Music pref, which GameManger reads to clear the music clip when it is 1.
    /// </summary>
    public void CheckButtonsMusic()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            Music.GetComponent<Image>().sprite = offImage;
        }
        else if(PlayerPrefs.GetInt("Music") == 1)
        {
           
            PlayerPrefs.SetInt("Music", 0);
            Music.GetComponent<Image>().sprite = OnImage;
        }
    }
 

    IEnumerator StarAfterVideo()
    {
        VideoPanel.SetActive(true);
        Current_Imgae.SetActive(false);

        // The start panel opens only after the 10 seconds, and VideoPanel is hidden again.
        yield return new WaitForSeconds(10f);
        Current_Imgae.SetActive(true);
        VideoPanel.SetActive(false);
        Open_Start();
    }

}
