/*
 * Shows an interstitial ad and then runs the rate-us cycle before choosing a game-over or
 * level-complete layout from the "LevelEnd" preference. Its buttons load the Home or GamePlay
 * scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class LevelCompleteScript : MonoBehaviour {
 	public AudioClip clickSound;
    public GameObject homeButton, RefreshButton, NextButton;
    public GameObject RateDialog;
    public GameObject RateDialogYesButton;
    public GameObject RateDialogNoButton;

   	public GameObject overText, CompleteText,dialogue;
	public GameObject TimesUptext;
	public GameObject Loading;
	void Awake()
    {
        AdNetwork.showAdMobInterstitial();
 	}

    // Use this for initialization
    void Start ()
    {
        Manage_Rate_Us();

	// Any value other than "GameOver" or "GameEnd", including a missing key, counts as a completed
	// level.
	if (PlayerPrefs.GetString ("LevelEnd").Equals ("GameOver"))
		{
			overText.SetActive (true);
			CompleteText.SetActive (false);
			NextButton.SetActive (false);

			// Only switched on here; when timeUp is not 1, the text keeps the state the scene gave
			// it.
			if (PlayerPrefs.GetInt ("timeUp") == 1)
			{
				TimesUptext.SetActive (true);
			}
			
		}else if(PlayerPrefs.GetString ("LevelEnd").Equals ("GameEnd")){
			overText.SetActive (true);
			CompleteText.SetActive (false);
			NextButton.SetActive (false);
			TimesUptext.SetActive (false);
		}
		else
		{
			overText.SetActive (false);
			TimesUptext.SetActive (false);
			CompleteText.SetActive (true);
			NextButton.SetActive (true);
            // Caps the count at 10: values 0 to 9 rise by one, so 9 becomes 10 and then stays
            // there.
            if(PlayerPrefs.GetInt("unlocking_tractor_pref")<10)
            {
                PlayerPrefs.SetInt("unlocking_tractor_pref", PlayerPrefs.GetInt("unlocking_tractor_pref") + 1);
                PlayerPrefs.Save();
            } 
        }
	}
	public void homeButton_OnClickListener()
	{
		Loading.SetActive (true);
		Application.LoadLevel ("Home");
	}

    public void RefreshButton_OnClickListener()
    {
	Loading.SetActive(true);
	Application.LoadLevel("GamePlay");
    }

    public void NextButton_OnClickListener()
    {
	Loading.SetActive(true);
	// Loads Home, like homeButton.
	SceneManager.LoadScene("Home");
    }
    IEnumerator Delay_For_LevelSelection()
    {
        yield return new WaitForSeconds(0.5f);
        // Waits half a second, then loads a selection scene for mode 1 or 2; other modes load
        // nothing.
        if (PlayerPrefs.GetInt("mode") == 1)
        {
            SceneManager.LoadScene("LevelSelection3");
        }
        else if (PlayerPrefs.GetInt("mode") == 2)
        {
            SceneManager.LoadScene("LevelSelection4");
        }
            
    }

    public void RateDialogYesButton_YesButton_OnClickListener()
    {
		Application.OpenURL(AdNetwork.RateUsLink());
        PlayerPrefs.SetInt("rate",1);
        PlayerPrefs.Save();
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }

    public void RateDialogNoButton_NoButton_OnClickListener()
    {
        RateDialog.SetActive(false);
        dialogue.SetActive(true);
    }
    void Manage_Rate_Us()
    {
        // Three-visit cycle: 0 shows the rate dialog and sets 1, 1 shows the main dialogue and
        // sets 2, and 2 resets to 0, so the dialog returns on the fourth visit. Other values
        // change nothing.
        switch (PlayerPrefs.GetInt("Rate_us_bool_manager"))
        {
            case 0:
                RateDialog.SetActive(true);
                dialogue.SetActive(false);
                PlayerPrefs.SetInt("Rate_us_bool_manager", PlayerPrefs.GetInt("Rate_us_bool_manager") + 1);
                break;
            case 1:
                Debug.Log("rate us");
                RateDialog.SetActive(false);
                dialogue.SetActive(true);
                PlayerPrefs.SetInt("Rate_us_bool_manager", PlayerPrefs.GetInt("Rate_us_bool_manager") + 1);
                break;
            case 2:
                PlayerPrefs.SetInt("Rate_us_bool_manager",0);
                Debug.Log("rate us");
                RateDialog.SetActive(false);
                dialogue.SetActive(true);
                break;

        }
        Debug.Log("rtttt" + PlayerPrefs.GetInt("Rate_us_bool_manager"));
    }
   
}
