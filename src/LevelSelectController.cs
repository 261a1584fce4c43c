/*
 * Shows which of four missions are unlocked from maxLevelIndex and starts a chosen mission by
 * setting currentMission and loading scene 2. Escape or the back button shows an ad and returns to
 * scene 0 after 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectController : MonoBehaviour {
	public GameObject[] unlock_Images;
	public AudioSource buttonAudioSource;
	public AudioClip buttonClip;
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		// The index is clamped to 0 to 3 because there are four lock images. For example, index 1
		// hides locks 0 and 1 and shows locks 2 and 3.
		GlobalInfo.MainGameInfo.maxLevelIndex = Mathf.Clamp(GlobalInfo.MainGameInfo.maxLevelIndex, 0, 3);
		for(int i=0; i<GlobalInfo.MainGameInfo.maxLevelIndex+1; i++)
		{
			unlock_Images[i].SetActive(false);
		}
		for(int i=GlobalInfo.MainGameInfo.maxLevelIndex + 1; i<4; i++)
		{
			unlock_Images[i].SetActive(true);
		}
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnMainMenuBackButtonPressed();
		}
	}

	public void OnMainMenuBackButtonPressed()
	{
		ConsoliAds.Instance.ShowAd (0);
		StartCoroutine (Delay());
	}

	IEnumerator Delay(){
		buttonAudioSource.PlayOneShot(buttonClip);
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel(0);
	}

	public void OnMission_1()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		GlobalInfo.MainGameInfo.currentMission = 0;
		Application.LoadLevel(2);
	}
	
	public void OnMission_2()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		// A locked mission still plays the click sound but does not load.
		if(GlobalInfo.MainGameInfo.maxLevelIndex < 1)
		{
			return;
		}
		GlobalInfo.MainGameInfo.currentMission = 1;
		Application.LoadLevel(2);
	}
	
	public void OnMission_3()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		if(GlobalInfo.MainGameInfo.maxLevelIndex < 2)
		{
			return;
		}
		GlobalInfo.MainGameInfo.currentMission = 2;
		Application.LoadLevel(2);
	}
	
	public void OnMission_4()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		if(GlobalInfo.MainGameInfo.maxLevelIndex < 3)
		{
			return;
		}
		GlobalInfo.MainGameInfo.currentMission = 3;
		Application.LoadLevel(2);
	}
}
