/*
 * Runs one mission of a sniper scene. Awake places the player at the mission's start point and
 * writes its time limit, bullet count and enemy count into the shared MainGameInfo state. Start
 * then plays a briefing that keeps pauseFlag set until it ends or is skipped. On each unpaused
 * frame, Update turns touch drag into aim speeds, counts down the time, refreshes the HUD,
 * switches on later enemy phases by kill count and checks for a win or a loss. A win or a loss
 * hides the controls, plays a sound, fades in a result panel and then sets Time.timeScale to 0,
 * which the result buttons restore to 1 before loading a scene.
 */
using UnityEngine;
using System.Collections;

using GlobalInfo;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Start points indexed by mission number, so there must be one entry for every mission index
	/// that can be loaded.
	/// </summary>
	public Transform[] initPos;
	/// <summary>
	/// Multiplies the per-frame touch axis value before the aim speeds are clamped to the range -1
	/// to 1.
	/// </summary>
	public float touchInterpolation;
	/// <summary>
	/// One root object per mission, indexed by mission number. Awake activates the current one, and
	/// DisplayTargets walks its direct children.
	/// </summary>
	public GameObject[] levelMemebers;
	public GameObject actionCamera;
	public TouchController myTouchController;
	public Transform mainPlayer;
	public AudioSource sniperAudioSource;
	public GameObject mainUIPanel;
	public GameObject failPanel;
	public GameObject clearPanel;
	public GameObject pausePanel;
	public GameObject backgroundPanel;
	public GameObject blackPanel;
	public GameObject briefingCam;
	/// <summary>
	/// Like cameraBezier and briefSounds, indexed by mission number and read with currentMission.
	/// </summary>
	public GameObject[] missionBriefingPanels;
	public GameObject[] cameraBezier;
	public AudioClip levelFail;
	public AudioClip levelClear;
	
	public UISprite fillAmount;
	public UILabel bulletNumber;
	public UILabel enemyNumber;
	public UILabel gameTime;
	public UISlider healthSlider;
	
	public GameObject levelClearLabel;
	public GameObject levelFailLabel;
	public GameObject TimeUpLabel;
	public GameObject comingSoonPanel;
	
	/// <summary>
	/// Switched on during mission index 8 once kills reach 2 and 5.
	/// </summary>
	public GameObject level9_SecondPhase;
	public GameObject level9_ThirdPhase;
	
	/// <summary>
	/// These are switched on during mission index 9 once kills reach 3, 7, 11, 15 and 19.
	/// </summary>
	public GameObject level10_SecondPhase;
	public GameObject level10_ThirdPhase;
	public GameObject level10_ForthPhase;
	public GameObject level10_FifthPhase;
	public GameObject level10_SixthPhase;

	
	/// <summary>
	/// Mirrors the zoom toggle sent to the player. Win, fail and pause call OnZoomButtonPressed to
	/// leave zoom before pauseFlag is set, because that method does nothing once paused.
	/// </summary>
	bool zoomFlag;
	/// <summary>
	/// Accumulates unpaused time and is never reset, so the win and loss checks start after 0.5 s
	/// and then run on every frame.
	/// </summary>
	float levelFailCheckTimer;
	/// <summary>
	/// Set on a win so that OnReplayButtonPressed can undo the mission increment done at the win.
	/// </summary>
	bool missionSuccess;
	int level_Enemy_Count;
	/// <summary>
	/// The mission's full time limit, kept as the denominator of the time bar.
	/// </summary>
	float levelTime;
	/// <summary>
	/// Escape is ignored until the briefing has ended or been skipped.
	/// </summary>
	bool briefFinishedFlag;
	/// <summary>
	/// Set by OnSkip so that the end of MissionBriefing does not repeat the restore that OnSkip
	/// already did.
	/// </summary>
	bool briefingFlag;
	/// <summary>
	/// Holds whichever of the pause time-stop or the resume panel-hide coroutines is pending.
	/// </summary>
	Coroutine panelDelay;

	public AudioSource[] briefSounds;
	
	void Awake()
	{
		briefFinishedFlag = false;
		briefingFlag = false;
		
		mainPlayer.transform.position = initPos[MainGameInfo.currentMission].position;
		mainPlayer.transform.rotation = initPos[MainGameInfo.currentMission].rotation;
	
		// Each case sets the enemy count, time limit and bullets for one mission index; mission 2,
		// for example, gives one enemy, 30 s and 2 bullets. Only mission 0 skips the action camera
		// and runs DisplayTargets instead. An index outside 0 to 9 matches no case.
		switch(MainGameInfo.currentMission)
		{
			case 0:
				StartCoroutine(DisplayTargets());
				level_Enemy_Count = 1;
				MainGameInfo.gameTime = 60.0f;
				MainGameInfo.currentBulletCount = 4;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			
			case 1:
			level_Enemy_Count = 1;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 45.0f;
				MainGameInfo.currentBulletCount = 3;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 2:
			level_Enemy_Count = 1;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 30.0f;
				MainGameInfo.currentBulletCount = 2;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 3:
				level_Enemy_Count =1;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 15.0f;
				MainGameInfo.currentBulletCount = 5;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 4:
				level_Enemy_Count =1;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 20.0f;
				MainGameInfo.currentBulletCount = 1;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 5:
				level_Enemy_Count =1;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 30.0f;
				MainGameInfo.currentBulletCount = 2;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 6:
				level_Enemy_Count =4;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 60.0f;
				MainGameInfo.currentBulletCount = 6;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 7:
			// Mission 7 also lowers the fog density.
			RenderSettings.fogDensity = 0.0015f;
				level_Enemy_Count =1;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 20.0f;
				MainGameInfo.currentBulletCount = 3;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 8:
				level_Enemy_Count =10;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 60.0f;
				MainGameInfo.currentBulletCount = 10;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
			
			case 9:
			level_Enemy_Count =25;
				actionCamera.SetActive(true);
				MainGameInfo.gameTime = 180.0f;
				// The HUD shows "_" instead of this count for mission 9.
				MainGameInfo.currentBulletCount = 1000;
				levelMemebers[MainGameInfo.currentMission].SetActive(true);
			break;
		}
		
		// Taken before the countdown starts, so the bar starts full. With a 45 s mission and 15 s
		// left, the bar shows 15 / 45 = 0.33.
		levelTime = MainGameInfo.gameTime;
		
		// While pauseFlag is set, Update skips play and the zoom and shot buttons do nothing,
		// until the briefing ends.
		MainGameInfo.pauseFlag = true;
	}
	
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(MissionBriefing());
	}
	
	IEnumerator MissionBriefing()
	{
		// The briefing camera path and panel show for 10 s with the HUD and touch input hidden. If
		// OnSkip has already run, the restore at the end is skipped.
		cameraBezier[MainGameInfo.currentMission].SetActive(true);
		missionBriefingPanels[MainGameInfo.currentMission].SetActive(true);
		mainUIPanel.SetActive(false);
		myTouchController.gameObject.SetActive(false);
		yield return new WaitForSeconds(10);
		briefFinishedFlag = true;
		if(!briefingFlag)
		{
			cameraBezier[MainGameInfo.currentMission].SetActive(false);
			missionBriefingPanels[MainGameInfo.currentMission].SetActive(false);
			MainGameInfo.pauseFlag = false;
			mainUIPanel.SetActive(true);
			myTouchController.gameObject.SetActive(true);
			briefingCam.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape toggles pause only after the briefing, and does nothing once the level is won or
		// lost.
		if(Input.GetKeyDown(KeyCode.Escape) && briefFinishedFlag)
		{
			if(MainGameInfo.levelCompleteFlag || MainGameInfo.levelFailFlag)
			{
				return;
			}
			
			if(MainGameInfo.pauseFlag)
			{
				OnResumeButtonPressed();
				return;
			}
			
			else
			{
				OnPauseButtonPressed();
				return;
			}
		}
		
		
		// While paused, nothing below runs, so the countdown, HUD updates and result checks all
		// freeze.
		if(MainGameInfo.pauseFlag)
		{
			return;
		}
		
		// For example, an axis value of 200 with deltaTime 0.02 and touchInterpolation 0.1 gives
		// 0.4, which stays inside the clamp; a value of 1000 would give 2 and be clamped to 1.
		MainGameInfo.scr_horSpeed = myTouchController.GetAxis("Mouse X") * Time.deltaTime * touchInterpolation;
		MainGameInfo.scr_horSpeed = Mathf.Clamp(MainGameInfo.scr_horSpeed, -1f, 1f);
		
		MainGameInfo.scr_verSpeed = myTouchController.GetAxis("Mouse Y") * Time.deltaTime * touchInterpolation;
		MainGameInfo.scr_verSpeed = Mathf.Clamp(MainGameInfo.scr_verSpeed, -1f, 1f);
		
		levelFailCheckTimer += Time.deltaTime;
		
		if(levelFailCheckTimer > 0.5f)
		{
		// Objectives are checked first, and CheckLevelFailure returns once levelCompleteFlag is
		// set, so a frame that meets both a win and a loss counts as a win.
		CheckLevelObjectives(); 
		CheckLevelFailure();
		}
		
		// The countdown runs after the checks, so a time-out is seen on the next frame.
		MainGameInfo.gameTime -= Time.deltaTime;
		
		if(MainGameInfo.currentMission == 9)
		{
			bulletNumber.text = "_";
		}
		
		else
		{
			bulletNumber.text = MainGameInfo.currentBulletCount.ToString();
		}
		// Shows the enemies left; for example, 10 enemies with 3 killed shows 7.
		enemyNumber.text = (level_Enemy_Count - MainGameInfo.killedNumber).ToString();
		// Whole seconds left, rounded down; a negative time shows as 0 because the lower bound is
		// applied first.
		gameTime.text = Mathf.Clamp(Mathf.FloorToInt(MainGameInfo.gameTime), 0, Mathf.FloorToInt(MainGameInfo.gameTime)).ToString();
		// Health is on a 0 to 100 scale, while the slider takes 0 to 1.
		healthSlider.value = MainGameInfo.health / 100.0f;
		
		// The bar shows the time left as a share of the mission's time, in step with the countdown.
		fillAmount.fillAmount = MainGameInfo.gameTime / levelTime;
		
		// Phase objects are set active on every frame once their kill threshold is met, and
		// nothing here turns them off again.
		if(MainGameInfo.currentMission == 8)
		{
			if(MainGameInfo.killedNumber >= 2 )
			{
				level9_SecondPhase.SetActive(true);
			}
			
			if(MainGameInfo.killedNumber >= 5)
			{
				level9_ThirdPhase.SetActive(true);
			}
		}
		
		if(MainGameInfo.currentMission == 9)
		{
			if(MainGameInfo.killedNumber >= 3 )
			{
				level10_SecondPhase.SetActive(true);
			}
			
			if(MainGameInfo.killedNumber >= 7)
			{
				level10_ThirdPhase.SetActive(true);
			}
			
				if(MainGameInfo.killedNumber >= 11 )
				{
					level10_ForthPhase.SetActive(true);
				}
				
				if(MainGameInfo.killedNumber >= 15)
				{
					level10_FifthPhase.SetActive(true);
				}
			
				if(MainGameInfo.killedNumber >= 19 )
				{
					level10_SixthPhase.SetActive(true);
				}
			
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
	}
	
	/// <summary>
	/// Missions 0 to 5 need exactly one kill, and missions 6 to 9 need a kill count equal to
	/// level_Enemy_Count. Nothing happens if the level is already decided.
	/// </summary>
	void CheckLevelObjectives()
	{
		if(MainGameInfo.levelFailFlag || MainGameInfo.levelCompleteFlag)
		{
			return;
		}
		
		switch(MainGameInfo.currentMission)
		{
			case 0:
				if(MainGameInfo.killedNumber == 1)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 1:
				if(MainGameInfo.killedNumber == 1)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 2:
				if(MainGameInfo.killedNumber == 1)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 3:
				if(MainGameInfo.killedNumber == 1)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 4:
				if(MainGameInfo.killedNumber == 1)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 5:
				if(MainGameInfo.killedNumber == 1)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 6:
				if(MainGameInfo.killedNumber == level_Enemy_Count)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 7:
				if(MainGameInfo.killedNumber == level_Enemy_Count)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 8:
				if(MainGameInfo.killedNumber == level_Enemy_Count)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
				
			case 9:
				if(MainGameInfo.killedNumber == level_Enemy_Count)
				{
					missionSuccess = true;
				MainGameInfo.levelCompleteFlag = true;
				}
				break;
		}
		
		if(MainGameInfo.levelCompleteFlag)
		{
			// Zoom is left before pauseFlag is set, because OnZoomButtonPressed ignores calls
			// while paused.
			if(zoomFlag)
			{
				OnZoomButtonPressed();
			}
			
			mainUIPanel.SetActive(false);
			myTouchController.gameObject.SetActive(false);
			MainGameInfo.pauseFlag = true;
			levelClearLabel.SetActive(true);
			// The increment makes the Next button load the following mission and lets the menu
			// buttons save it as progress.
			MainGameInfo.currentMission++;
			StartCoroutine(LevelClearAction());
		}
	}
	
	/// <summary>
	/// Shows an ad and plays the clear sound, then fades in the background after 3 s. If the
	/// increment reached 4, it shows the coming-soon panel, sets the mission back to 3 and clears
	/// missionSuccess so that replay does not decrement again. Otherwise it shows the clear panel.
	/// Time stops 1 s later.
	/// </summary>
	IEnumerator LevelClearAction()
	{
		ConsoliAds.Instance.ShowAd(3);
		sniperAudioSource.PlayOneShot(levelClear);
		yield return new WaitForSeconds(3);
		backgroundPanel.SetActive(true);
		backgroundPanel.GetComponent<TweenAlpha>().PlayForward();
		
		if(MainGameInfo.currentMission == 4)
		{
			comingSoonPanel.SetActive(true);
			comingSoonPanel.GetComponent<TweenAlpha>().PlayForward();
			MainGameInfo.currentMission = 3;
			missionSuccess = false;
		}
		else
		{
			clearPanel.SetActive(true);
			clearPanel.GetComponent<TweenAlpha>().PlayForward();
		}
		yield return new WaitForSeconds(1);
		Time.timeScale = 0;
	}
	
	
	/// <summary>
	/// Loses the level on the first matching cause, in this order: time below 0, health at or below
	/// 0, or enemyReachedTarget. Each cause hides the controls, shows the fail label, starts
	/// LevelFailAction and shows an ad.
	/// </summary>
	void CheckLevelFailure()
	{
		if(MainGameInfo.levelFailFlag || MainGameInfo.levelCompleteFlag)
		{
			return;
		}
		
		if(MainGameInfo.gameTime < 0)
		{
			MainGameInfo.levelFailFlag = true;
			
			mainUIPanel.SetActive(false);
			myTouchController.gameObject.SetActive(false);
			levelFailLabel.SetActive(true);
			StartCoroutine(LevelFailAction());
			ConsoliAds.Instance.ShowAd(3);
		}
		
		else
			if(MainGameInfo.health <= 0)
			{
				MainGameInfo.levelFailFlag = true;
				
				mainUIPanel.SetActive(false);
				myTouchController.gameObject.SetActive(false);
				levelFailLabel.SetActive(true);
				StartCoroutine(LevelFailAction());
				ConsoliAds.Instance.ShowAd(3);
			}
		
		else
			if(MainGameInfo.enemyReachedTarget)
			{
				MainGameInfo.levelFailFlag = true;
				
				mainUIPanel.SetActive(false);
				myTouchController.gameObject.SetActive(false);
				levelFailLabel.SetActive(true);
				StartCoroutine(LevelFailAction());
				ConsoliAds.Instance.ShowAd(3);
			}
	}
	
	/// <summary>
	/// Leaves zoom and pauses, plays the fail sound, fades in the background and fail panel after 3
	/// s, and stops time 1 s later.
	/// </summary>
	IEnumerator LevelFailAction()
	{
		if(zoomFlag)
		{
			OnZoomButtonPressed();
		}
		
		MainGameInfo.pauseFlag = true;
		
		sniperAudioSource.PlayOneShot(levelFail);
		yield return new WaitForSeconds(3);
		backgroundPanel.SetActive(true);
		backgroundPanel.GetComponent<TweenAlpha>().PlayForward();
		
		failPanel.SetActive(true);
		failPanel.GetComponent<TweenAlpha>().PlayForward();
		
		yield return new WaitForSeconds(1);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Used only by mission 0. After 3 s, it sends OnTargetAction to each child of the mission
	/// root, one every 10 s; children without a receiver ignore the message.
	/// </summary>
	IEnumerator DisplayTargets()
	{
		yield return new WaitForSeconds(3);
		
		foreach(Transform tf in levelMemebers[MainGameInfo.currentMission].transform)
		{
			tf.gameObject.SendMessage("OnTargetAction", SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(10);
		}
	}
	
	
	
	public void OnPauseButtonPressed()
	{
		if(zoomFlag)
		{
		OnZoomButtonPressed();
		}
		
		// An ad is shown on every pause.
		ConsoliAds.Instance.ShowAd(2);
		
		mainUIPanel.SetActive(false);
		myTouchController.gameObject.SetActive(false);
		MainGameInfo.pauseFlag = true;
		backgroundPanel.SetActive(true);
		backgroundPanel.GetComponent<TweenAlpha>().PlayForward();
		pausePanel.SetActive(true);
		pausePanel.GetComponent<TweenAlpha>().PlayForward();
		
		// Time stops after 0.5 s so the pause panel's fade can play first; a resume's pending hide
		// is stopped so that it cannot close this pause panel.
		if(panelDelay != null)
		{
			StopCoroutine(panelDelay);
		}
		panelDelay = StartCoroutine(ActionDelay(0.5f));
	}
	
	/// <summary>
	/// Stops time once the panel fades have had val seconds to play.
	/// </summary>
	IEnumerator ActionDelay(float val)
	{
		yield return new WaitForSeconds(val);
		Time.timeScale = 0;
	}
	
	public void OnResumeButtonPressed()
	{
		// The pause's pending time stop is stopped so that it cannot freeze play again, and time
		// must restart before the reverse fades, or they would stay frozen at timeScale 0.
		StopCoroutine(panelDelay);
		Time.timeScale = 1;
		mainUIPanel.SetActive(true);
		myTouchController.gameObject.SetActive(true);
		MainGameInfo.pauseFlag = false;
		backgroundPanel.GetComponent<TweenAlpha>().PlayReverse();
		pausePanel.GetComponent<TweenAlpha>().PlayReverse();
		
		// The panels are hidden 1 s later, after the reverse fades have had time to finish.
		panelDelay = StartCoroutine(ReverseActionDelay(1));
	}
	
	IEnumerator ReverseActionDelay(float val)
	{
		yield return new WaitForSeconds(val);
		backgroundPanel.SetActive(false);
		pausePanel.SetActive(false);
	}
	
	/// <summary>
	/// Saves currentMission as the highest mission reached if it is larger than the stored value.
	/// Because a win has already incremented currentMission, clearing mission index 1 stores 2.
	/// Time is restored because the result panels left it at 0.
	/// </summary>
	public void OnMainMenuButtonPressed()
	{
		int levelcompleted = PlayerPrefs.GetInt("MaxLevels");
		if(MainGameInfo.currentMission > levelcompleted)
		{
			PlayerPrefs.SetInt("MaxLevels",MainGameInfo.currentMission);
		}
		Time.timeScale = 1;
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// Loads scene 2 with the mission index as it stands, which a win has already advanced.
	/// </summary>
	public void OnNextButtonPressed()
	{
		int levelcompleted = PlayerPrefs.GetInt("MaxLevels");
		if(MainGameInfo.currentMission > levelcompleted)
		{
			PlayerPrefs.SetInt("MaxLevels",MainGameInfo.currentMission);
		}
		Time.timeScale = 1;
		Application.LoadLevel(2);
	}
	
	/// <summary>
	/// After a win, currentMission was already incremented, so it is stepped back to replay the
	/// same mission; for example, winning index 2 raised it to 3, and replay loads 2. After a loss,
	/// the index is unchanged.
	/// </summary>
	public void OnReplayButtonPressed()
	{
		int levelcompleted = PlayerPrefs.GetInt("MaxLevels");
		if(MainGameInfo.currentMission > levelcompleted)
		{
			PlayerPrefs.SetInt("MaxLevels",MainGameInfo.currentMission);
		}
		
		if(missionSuccess)
		{
			MainGameInfo.currentMission--;
			Time.timeScale = 1;
			Application.LoadLevel(2);
		}
		
		else
		{
			Time.timeScale = 1;
			Application.LoadLevel(2);
		}
	}
	
	
	/// <summary>
	/// Ignored while paused, so zoomFlag stays in step with the player's zoom state.
	/// </summary>
	public void OnZoomButtonPressed()
	{
		if(MainGameInfo.pauseFlag)
		{
			return;
		}
		
		zoomFlag = !zoomFlag;
		mainPlayer.SendMessage("OnZoom",SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnShotButtonPressed()
	{
		if(MainGameInfo.pauseFlag)
		{
			return;
		}
		
		// When a shot is taken with the count at 1, BulletAction sets enemyReachedTarget 5 s
		// later, which CheckLevelFailure treats as a loss unless the level is already complete.
		if(MainGameInfo.currentBulletCount == 1)
		{
			StartCoroutine(BulletAction());
		}
		
		mainPlayer.SendMessage("OnShoot",SendMessageOptions.DontRequireReceiver);
	}
	
	IEnumerator BulletAction()
	{
		yield return new WaitForSeconds(5);
		MainGameInfo.enemyReachedTarget = true;
	}
	
	/// <summary>
	/// Ends the briefing at once, doing the same restore as MissionBriefing, and sets briefingFlag
	/// so that the briefing's own end step does not run it again.
	/// </summary>
	public void OnSkip()
	{
		briefFinishedFlag = true;
		StopCoroutine(MissionBriefing());
		briefingFlag = true;
		cameraBezier[MainGameInfo.currentMission].SetActive(false);
		missionBriefingPanels[MainGameInfo.currentMission].SetActive(false);
		MainGameInfo.pauseFlag = false;
		mainUIPanel.SetActive(true);
		myTouchController.gameObject.SetActive(true);
		briefingCam.SetActive(false);
	}
	
	public void OnBriefMessageFinished()
	{
		// Turns off the current mission's briefing sound object.
		briefSounds[MainGameInfo.currentMission].gameObject.SetActive(false);
	}
}
