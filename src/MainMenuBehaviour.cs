/*
 * Drives the main menu. On each frame, it shows the sound setting on its button, applies it to the
 * global volume, and uses Escape to toggle an exit prompt through menustate. Play shows an opening
 * panel and loads scene 1 after 20 s, or at once through OnSkip. Start loads saved progress into
 * maxLevelIndex for the level select.
 */
using UnityEngine;
using System.Collections;

public class MainMenuBehaviour : MonoBehaviour {
	public GameObject featurePanel;
	public GameObject exitPanel;
	public GameObject openingPanel;
	public UnityEngine.UI.Button soundButton;
	public GameObject mainCanvas;
	public GameObject briefObject;
    public GameObject briefSound;
	public Sprite  sound_On;
	public Sprite  sound_Off;
	public AudioSource buttonAudioSource;
	public AudioClip buttonClip;
	public string AppFireWorks;
	public string AppAD;
	public string AppAudio;

	/// <summary>
	/// 1 while the feature panel is showing and 0 while the exit prompt is showing; Escape switches
	/// between them.
	/// </summary>
	int menustate = 1;

	// Use this for initialization
	IEnumerator Start () {
		ConsoliAds.Instance.ShowAd (0);
		ConsoliAds.Instance.showAdmobBanner ();
		yield return new WaitForSeconds(0.1f);		
		menustate = 1;
		// Progress saved by GameManager under the key MaxLevels; a missing key reads as 0, which
		// unlocks only the first mission.
		GlobalInfo.MainGameInfo.maxLevelIndex = PlayerPrefs.GetInt("MaxLevels");
	}
	
	// Update is called once per frame
	void Update () {
		if(GlobalInfo.MainGameInfo.soundFlag){
			soundButton.GetComponent<UnityEngine.UI.Image>().sprite = sound_On;
		}
		
		else{
			soundButton.GetComponent<UnityEngine.UI.Image>().sprite = sound_Off;
		}
		
		// When Escape is released, the ad is destroyed.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			AdController.destroyAd();
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			switch(menustate)
			{
				
			case 0:
				menustate = 1;
				OnNoExitPressed();
				break;
				
				
			case 1:
				OnExitButtonPressed();
				menustate=0;
				break;
			
			default :
				break;
			}
		}
		
		
		// The global listener volume mutes all audio while soundFlag is off.
		if(GlobalInfo.MainGameInfo.soundFlag)
		{
			AudioListener.volume = 1;
		}
		
		else
		{
			AudioListener.volume = 0;
		}
	}
	
	public void OnSoundButtonPressed()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		
		GlobalInfo.MainGameInfo.soundFlag = !GlobalInfo.MainGameInfo.soundFlag;
	}
	
	public void OnExitButtonPressed()
	{
		menustate = 0;
		
		buttonAudioSource.PlayOneShot(buttonClip);
		
		featurePanel.SetActive(false);
		exitPanel.SetActive(true);
	}
	
	public void OnMoreButtonPressed()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void OnRateButtonPressed()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.sniper.battle.fps.contest");
		
	}
	public void PrivacyBtn()
	{
		
			Application.OpenURL("http://www.examplestudio.example/privacy-policy.php");
			
	}
	
	public void OnPlayButtonPressed()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		mainCanvas.SetActive(false);
		openingPanel.SetActive(true);
        StartCoroutine(Delay());
	}

    /// <summary>
    /// Shows an ad and waits 20 s on the opening panel before loading scene 1.
    /// </summary>
    IEnumerator Delay()
    {
		ConsoliAds.Instance.ShowAd (1);
        yield return new WaitForSeconds(20);
        Application.LoadLevel(1);
    }
	
	public void OnYesExitPressed()
	{
		buttonAudioSource.PlayOneShot(buttonClip);
		Application.Quit();
	}
	
	public void OnNoExitPressed()
	{
		menustate = 1;
		
		buttonAudioSource.PlayOneShot(buttonClip);
		exitPanel.SetActive(false);
		featurePanel.SetActive(true);
	}

	
	/// <summary>
	/// When a failure event arrives, a display ad is loaded for the section id in AppAD.
	/// </summary>
	void onModuleFailedEvent()
	{
		loadDisplayAd();
	}
	void loadDisplayAd()
	{
		AdController.initAdWithSectionId(AppAD,AdController.TYPE_DISPLAY);
		AdController.loadAd();
	}

	
	public void OnBriefFinished()
	{
		
		// Turns off the briefing sound object when its message ends.
		briefSound.SetActive(false);
	}
	
	public void OnSkip()
	{
		Application.LoadLevel(1);
	}
}
