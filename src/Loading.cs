/*
 * Loading screen that restores normal time and audio, waits, optionally shows an interstitial
 * after a home click, then loads the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Gameplay leaves timeScale at 0, and WaitForSeconds counts scaled time, so the waits
        // below would never finish without this reset.
        Time.timeScale = 1;
        StartCoroutine("LoadingMain");
        AdsManager.Instance.GetComponent<AudioSource>().volume = 1;
    }
    IEnumerator LoadingMain()
    {

        yield return new WaitForSeconds(2f);
        // The flag is cleared before the ad so that later loads do not show it again; the whole
        // sequence takes about four seconds.
        if (PlayUI.IsHomeClick)
        {
            PlayUI.IsHomeClick = false;
            AdsManager.Instance.ShowInterstitial();
        }
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("MainMenu");
    }
	
}
