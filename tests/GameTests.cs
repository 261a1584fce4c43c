/*
 * Drives the game's scenes through Play.Run commands and checks the results in scene objects,
 * MainGameInfo, PlayerPrefs, Time, AudioListener and console output. Each test starts with Open,
 * which resets static game and engine state, sends console output to a fresh StringWriter and
 * loads one scene without running a frame. Objects are looked up by the names Play gives them,
 * with array entries named like "initPos[3]". All this state is process-wide, so the assembly
 * attribute turns off parallel runs. Receiver is attached where a test counts messages sent to an
 * object.
 */
using System;
using System.IO;
using System.Reflection;
using GlobalInfo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Counts the messages whose receivers this code does not hold: OnZoom and OnShoot on the player,
/// OnTargetAction on mission 0's targets.
/// </summary>
public class Receiver : MonoBehaviour
{
	public int zooms, shots, actions;

	/// <summary>
	/// Private handlers still receive messages, since EngineHost.Call binds non-public methods too.
	/// </summary>
	void OnZoom() { zooms++; }

	void OnShoot() { shots++; }

	void OnTargetAction() { actions++; }
}

/// <summary>
/// One test a job of the game, each through play/'s scenes and commands from a known start.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Replaced on every Open, so Contains checks see only output written since the last Open.
	/// </summary>
	StringWriter output;

	void Open(int scene, int mission = 0)
	{
		// Each public field of MainGameInfo gets a new instance of its type, which is 0 or false
		// for value types, so nothing carries over from an earlier test. The lines below then set
		// the values a fresh game starts with.
		foreach (FieldInfo field in typeof(MainGameInfo).GetFields())
		{
			field.SetValue(null, Activator.CreateInstance(field.FieldType));
		}
		MainGameInfo.soundFlag = true;
		MainGameInfo.health = 100;
		MainGameInfo.currentMission = mission;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		RenderSettings.fogDensity = 0;
		// PlayerPrefs and EngineHost.quit are static too. Saved progress would leak between tests,
		// and a quit left set by the exit test would stop every later wait loop early.
		PlayerPrefs.SetInt("MaxLevels", 0);
		EngineHost.quit = false;
		output = new StringWriter();
		Console.SetOut(output);
		Play.RegisterScenes();
		// Load runs only Awake, and Start runs on the first frame of the next command, so a test
		// can change state in between, as several below do.
		EngineHost.Load(scene);
	}

	/// <summary>
	/// Gameplay of that mission with the briefing skipped.
	/// </summary>
	void Mission(int mission)
	{
		Open(3, mission);
		// Scene 3 holds GameManager. A wait of 0.2 s is 13 frames, enough for Start to have run
		// before the briefing is skipped.
		Run("wait 0.2", "click OnSkip");
	}

	static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Play.Run(command);
		}
	}

	static GameObject Find(string name)
	{
		// Returns the first object with that exact name, or null.
		return EngineHost.objects.Find(gameObject => gameObject.name == name);
	}

	static bool Active(string name)
	{
		return Find(name).activeSelf;
	}

	static string Label(string name)
	{
		return Find(name).GetComponent<UILabel>().text;
	}

	static bool[] Locks()
	{
		return new[] { Active("unlock_Images[0]"), Active("unlock_Images[1]"), Active("unlock_Images[2]"), Active("unlock_Images[3]") };
	}

	[Fact]
	public void MainMenuAsksForAdsAndReadsSavedProgress()
	{
		Open(0);
		// Set after Open, so only code running in the frames of the following wait can have read
		// the value 2.
		PlayerPrefs.SetInt("MaxLevels", 2);
		Run("wait 0.2");
		Assert.Contains("ad: show ad 0", output.ToString());
		Assert.Contains("ad: show banner", output.ToString());
		Assert.Equal(2, MainGameInfo.maxLevelIndex);
	}

	[Fact]
	public void SoundButtonTogglesIconAndVolume()
	{
		Open(0);
		Run("click OnSoundButtonPressed");
		// soundButton is a Button field, so Play gave it an Image. The sprite names are those of
		// the Sprite fields, which Play names after the fields.
		Assert.Equal("sound_Off", Find("soundButton").GetComponent<Image>().sprite.name);
		Assert.Equal(0f, AudioListener.volume);
		Run("click OnSoundButtonPressed");
		Assert.Equal("sound_On", Find("soundButton").GetComponent<Image>().sprite.name);
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void ExitPromptOpensClosesAndQuits()
	{
		Open(0);
		// The exit prompt opens and closes two ways: Escape twice, or the exit button followed by
		// No. featurePanel starts active because startActive lists it.
		foreach (string[] pair in new[] { new[] { "key Escape", "key Escape" }, new[] { "click OnExitButtonPressed", "click OnNoExitPressed" } })
		{
			Run(pair[0]);
			Assert.True(Active("exitPanel"));
			Assert.False(Active("featurePanel"));
			Run(pair[1]);
			Assert.False(Active("exitPanel"));
			Assert.True(Active("featurePanel"));
		}
		Run("click OnYesExitPressed");
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void MoreRateAndPrivacyOpenTheirAddresses()
	{
		Open(0);
		Run("click OnMoreButtonPressed", "click OnRateButtonPressed", "click PrivacyBtn");
		// Each button's address reaches output through the line Application.OpenURL prints.
		Assert.Contains("open URL: https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.examplestudio.sniper.battle.fps.contest", output.ToString());
		Assert.Contains("open URL: http://www.examplestudio.example/privacy-policy.php", output.ToString());
	}

	[Fact]
	public void PlayLoadsLevelSelectAfterTwentySecondsOrOnSkip()
	{
		Open(0);
		Run("wait 0.2", "click OnPlayButtonPressed");
		Assert.False(Active("mainCanvas"));
		Assert.True(Active("openingPanel"));
		Assert.Contains("ad: show ad 1", output.ToString());
		// Brackets the twenty-second delay. The click is 1 frame, 19.5 s is 1248 frames and 0.6 s
		// is 38 more, so the load falls after 19.5 s and by about 20.1 s.
		Run("wait 19.5");
		Assert.Equal(0, Application.loadedLevel);
		Run("wait 0.6");
		Assert.Equal(1, Application.loadedLevel);

		Open(0);
		Run("click OnPlayButtonPressed", "click OnSkip");
		Assert.Equal(1, Application.loadedLevel);
		GameObject levelSelect = EngineHost.objects[0];
		Run("wait 21");
		// Load clears the list and builds a new script object at index 0, so Assert.Same fails if
		// anything reloads during the 21 seconds after Skip.
		Assert.Same(levelSelect, EngineHost.objects[0]);
	}

	[Fact]
	public void BriefSoundsHideWhenFinished()
	{
		Open(0);
		Run("click OnBriefFinished");
		Assert.False(Active("briefSound"));
		Open(3, 2);
		// Mission 2 of the gameplay scene: only the brief sound at index 2 is expected to hide,
		// while entry 0 stays active.
		Run("click OnBriefMessageFinished");
		Assert.False(Active("briefSounds[2]"));
		Assert.True(Active("briefSounds[0]"));
	}

	[Fact]
	public void FailedAdModuleLoadsDisplayAd()
	{
		Open(0);
		// The section id is the text Play made for a field named AppAD.
		EngineHost.objects[0].SendMessage("onModuleFailedEvent", SendMessageOptions.RequireReceiver);
		Assert.Contains("ad: init display ad for section placeholder-AppAD", output.ToString());
		Assert.Contains("ad: load ad", output.ToString());
	}

	[Fact]
	public void LevelSelectLocksMissionsAndGoesToGameplayOrBack()
	{
		Open(1);
		MainGameInfo.maxLevelIndex = 2;
		// Forced active so the check below shows that the level select hides it again.
		Find("unlock_Images[0]").SetActive(true);
		Run("wait 0.2");
		Assert.Equal(new[] { false, false, false, true }, Locks());
		// With maxLevelIndex 2, entries 0 to 2 are unlocked and entry 3 is locked, so clicking
		// mission 4 leaves scene 1 loaded.
		Run("click OnMission_4");
		Assert.Equal(1, Application.loadedLevel);
		// Mission button 3 sets index 2 and opens the loading scene (2), which is expected to
		// reach gameplay (3) within 0.2 s.
		Run("click OnMission_3");
		Assert.Equal(2, MainGameInfo.currentMission);
		Assert.Equal(2, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal(3, Application.loadedLevel);

		Open(1);
		MainGameInfo.maxLevelIndex = 9;
		Find("unlock_Images[3]").SetActive(true);
		Run("wait 0.2");
		// maxLevelIndex 9 is expected to be clamped to 3, the last of the four entries, which
		// leaves none locked.
		Assert.Equal(3, MainGameInfo.maxLevelIndex);
		Assert.Equal(new[] { false, false, false, false }, Locks());
		// The key takes 2 frames and 0.4 s is 26 frames, 28 frames or 0.4375 s in all, with scene
		// 1 still loaded. Another 13 frames reach 41, about 0.64 s, by which time the main menu
		// has loaded.
		Run("key Escape", "wait 0.4");
		Assert.Contains("ad: show ad 0", output.ToString());
		Assert.Equal(1, Application.loadedLevel);
		Run("wait 0.2");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LoadingResetsMissionStateAndStartsGameplay()
	{
		Open(2, 7);
		MainGameInfo.killedNumber = 3;
		MainGameInfo.health = 10;
		// State a finished mission would leave, set after Awake so the expected reset has to
		// happen during the following frames.
		MainGameInfo.levelCompleteFlag = MainGameInfo.levelFailFlag = MainGameInfo.enemyReachedTarget = true;
		Run("wait 0.2");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(4, MainGameInfo.currentMission);
		Assert.Equal(0, MainGameInfo.killedNumber);
		Assert.Equal(100f, MainGameInfo.health);
		Assert.False(MainGameInfo.levelCompleteFlag || MainGameInfo.levelFailFlag || MainGameInfo.enemyReachedTarget);
		Assert.Contains("ad: hide banner", output.ToString());
	}

	[Fact]
	public void MissionSetupFollowsTheMission()
	{
		// Each case gives the mission, then the expected bullet, time and enemy label text once
		// the briefing is skipped.
		foreach ((int mission, string bullets, string time, string enemies) in new[] { (0, "4", "59", "1"), (7, "3", "19", "1"), (9, "_", "179", "25") })
		{
			Open(3, mission);
			// Play places initPos entry i at x = i + 1, so equal positions show that the player
			// was moved to that mission's entry.
			Assert.Equal(Find("initPos[" + mission + "]").transform.position, Find("mainPlayer").transform.position);
			Assert.True(Active("levelMemebers[" + mission + "]"));
			// Checked before any frame has run, so this setup comes from Awake. The action camera
			// is expected for every mission but 0, and fog only for mission 7.
			Assert.Equal(mission != 0, Active("actionCamera"));
			Assert.Equal(mission == 7 ? 0.0015f : 0f, RenderSettings.fogDensity);
			Assert.True(MainGameInfo.pauseFlag);
			Run("wait 0.2", "click OnSkip");
			Assert.Equal(bullets, Label("bulletNumber"));
			Assert.Equal(time, Label("gameTime"));
			Assert.Equal(enemies, Label("enemyNumber"));
		}
	}

	[Fact]
	public void BriefingHoldsPlayForTenSecondsUnlessSkipped()
	{
		Open(3);
		Run("wait 0.2", "key Escape");
		// Escape during the briefing must not open the pause panel.
		Assert.False(Active("pausePanel"));
		Assert.False(Active("mainUIPanel"));
		Assert.False(Active("myTouchController"));
		Assert.True(Active("briefingCam"));
		Assert.True(Active("missionBriefingPanels[0]"));
		Run("wait 9.8");
		// The clock still reads 60 and the HUD is still hidden near the end of the briefing; the
		// next 0.2 s brings play.
		Assert.Equal(60f, MainGameInfo.gameTime);
		Assert.False(Active("mainUIPanel"));
		Run("wait 0.2");
		AssertPlaying();

		Open(3);
		Run("wait 0.2", "click OnSkip");
		AssertPlaying();
		// Play is expected to stay up through ten more seconds, past the point where the unskipped
		// briefing ended.
		Run("wait 10");
		AssertPlaying();

		void AssertPlaying()
		{
			Assert.False(MainGameInfo.pauseFlag);
			Assert.True(Active("mainUIPanel"));
			Assert.True(Active("myTouchController"));
			Assert.False(Active("briefingCam"));
			Assert.False(Active("missionBriefingPanels[0]"));
			Assert.False(Active("cameraBezier[0]"));
		}
	}

	[Fact]
	public void HudShowsStateAndSwipesSetClampedLookSpeed()
	{
		Mission(6);
		Run("kill", "hit 25", "wait 1");
		Assert.Equal("3", Label("enemyNumber"));
		Assert.Equal("58", Label("gameTime"));
		// Health of 75 out of 100 shows as 0.75 on the slider.
		Assert.Equal(0.75f, Find("healthSlider").GetComponent<UISlider>().value);
		Assert.InRange(Find("fillAmount").GetComponent<UISprite>().fillAmount, 0.9f, 0.99f);
		Run("swipe 3 -2");
		// 0.46875 is 3 × 10 × 1/64 and -0.3125 is -2 × 10 × 1/64, where 10 is what Play gives
		// every float field and 1/64 is one frame's deltaTime. The second swipe checks that the
		// speeds clamp to ±1.
		Assert.Equal(0.46875f, MainGameInfo.scr_horSpeed);
		Assert.Equal(-0.3125f, MainGameInfo.scr_verSpeed);
		Run("swipe 100 -100");
		Assert.Equal(1f, MainGameInfo.scr_horSpeed);
		Assert.Equal(-1f, MainGameInfo.scr_verSpeed);
		Run("wait 60");
		// Once the rest of the time has passed, the clock stops at 0 rather than going below it.
		Assert.Equal("0", Label("gameTime"));
	}

	[Fact]
	public void WinShowsClearPanelAndNextReplayOrComingSoon()
	{
		Mission(1);
		Run("kill", "wait 1");
		// One kill wins mission 1: the clear label shows and the mission index advances within a
		// second. The clear panel appears four seconds later, fully shown, with time stopped.
		Assert.True(Active("levelClearLabel"));
		Assert.Equal(2, MainGameInfo.currentMission);
		Assert.False(Active("clearPanel"));
		Run("wait 4");
		Assert.True(Active("clearPanel"));
		Assert.Equal(1f, Find("clearPanel").GetComponent<TweenAlpha>().value);
		Assert.Equal(0f, Time.timeScale);
		// Next is expected to save progress 2, load the loading scene and restore timeScale.
		Run("click OnNextButtonPressed");
		Assert.Equal(2, PlayerPrefs.GetInt("MaxLevels"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);

		Mission(1);
		// Replay is expected to put the mission back to 1 from the advanced 2.
		Run("kill", "wait 5", "click OnReplayButtonPressed");
		Assert.Equal(1, MainGameInfo.currentMission);
		Assert.Equal(2, Application.loadedLevel);

		Mission(3);
		Run("kill", "wait 5");
		// Winning mission 3 is expected to show comingSoonPanel instead, without advancing the
		// mission.
		Assert.True(Active("comingSoonPanel"));
		Assert.False(Active("clearPanel"));
		Assert.Equal(3, MainGameInfo.currentMission);
	}

	[Fact]
	public void TimeHealthOrLastBulletFailTheMission()
	{
		// Three ways to fail: mission 3's clock running out, mission 4 after one shot, and mission
		// 0's health reaching 0. Each shows the fail label within a second and the fail panel four
		// seconds later, with time stopped.
		foreach ((int mission, string[] commands) in new[] { (3, new[] { "wait 14.5" }), (4, new[] { "click OnShotButtonPressed", "wait 4.8" }), (0, new[] { "hit 100" }) })
		{
			Mission(mission);
			Run(commands);
			Assert.False(Active("levelFailLabel"));
			Run("wait 1");
			Assert.True(Active("levelFailLabel"));
			Assert.False(Active("failPanel"));
			Run("wait 4");
			Assert.True(Active("failPanel"));
			Assert.Equal(0f, Time.timeScale);
		}
		// A saved value of 3 is expected to survive the return to the main menu rather than being
		// overwritten.
		PlayerPrefs.SetInt("MaxLevels", 3);
		Run("click OnMainMenuButtonPressed");
		Assert.Equal(3, PlayerPrefs.GetInt("MaxLevels"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void PauseStopsTimeAndResumeBringsPlayBack()
	{
		Mission(0);
		Receiver player = Find("mainPlayer").AddComponent<Receiver>();
		// The click sends OnZoom once, and Escape is expected to send it again as the pause panel
		// opens. Time stops only after the half second that follows.
		Run("click OnZoomButtonPressed", "key Escape");
		Assert.True(Active("pausePanel"));
		Assert.True(Active("backgroundPanel"));
		Assert.Equal(2, player.zooms);
		Assert.Equal(1f, Time.timeScale);
		Run("wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		// A second Escape resumes at once, though the panel stays up until the following second.
		Run("key Escape");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(MainGameInfo.pauseFlag);
		Assert.True(Active("pausePanel"));
		Run("wait 1");
		Assert.False(Active("pausePanel"));
		Assert.False(Active("backgroundPanel"));

		Run("click OnPauseButtonPressed", "wait 0.5");
		Assert.True(Active("pausePanel"));
		Assert.Equal(0f, Time.timeScale);
		Run("click OnResumeButtonPressed", "wait 1");
		Assert.False(Active("pausePanel"));
		Assert.Equal(1f, Time.timeScale);

		// Resuming 0.2 s in, before the pause's half second is up, must leave time running
		// afterwards.
		Run("click OnPauseButtonPressed", "wait 0.2", "click OnResumeButtonPressed", "wait 0.6");
		Assert.Equal(1f, Time.timeScale);
		Run("click OnPauseButtonPressed", "wait 1");
		Assert.True(Active("pausePanel"));
		Run("click OnResumeButtonPressed");

		// After a win, Escape is expected to leave time stopped and the HUD hidden.
		Run("kill", "wait 5", "key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Active("mainUIPanel"));
	}

	[Fact]
	public void ZoomAndShotReachThePlayerOnlyWhileUnpaused()
	{
		Open(3);
		Receiver player = Find("mainPlayer").AddComponent<Receiver>();
		// During the briefing the buttons reach no receiver; after the skip, each one reaches the
		// player once.
		Run("wait 0.2", "click OnZoomButtonPressed", "click OnShotButtonPressed");
		Assert.Equal(0, player.zooms + player.shots);
		Run("click OnSkip", "click OnZoomButtonPressed", "click OnShotButtonPressed");
		Assert.Equal(1, player.zooms);
		Assert.Equal(1, player.shots);
	}

	[Fact]
	public void MissionZeroTargetsActThreeSecondsInThenTenApart()
	{
		Open(3);
		Receiver[] targets = new Receiver[2];
		for (int i = 0; i < targets.Length; i++)
		{
			GameObject target = new GameObject("target" + i);
			// Made children of levelMemebers[0] before the first frame.
			target.transform.parent = Find("levelMemebers[0]").transform;
			targets[i] = target.AddComponent<Receiver>();
		}
		// 2.9 s is 186 frames (2.906 s) and 0.2 s is 13 more (3.109 s), so target 0 acts just
		// after three seconds. Then 9.8 s adds 627 frames (12.906 s) and 0.2 s adds 13 more
		// (13.109 s), so target 1 acts ten seconds after target 0.
		Run("wait 2.9");
		Assert.Equal(0, targets[0].actions);
		Run("wait 0.2");
		Assert.Equal(1, targets[0].actions);
		Run("wait 9.8");
		Assert.Equal(0, targets[1].actions);
		Run("wait 0.2");
		Assert.Equal(1, targets[1].actions);
	}

	[Fact]
	public void LaterPhasesAppearAtTheirKillCounts()
	{
		foreach ((int mission, string[] phases, int[] kills) in new[] {
			(8, new[] { "level9_SecondPhase", "level9_ThirdPhase" }, new[] { 2, 5 }),
			(9, new[] { "level10_SecondPhase", "level10_ThirdPhase", "level10_ForthPhase", "level10_FifthPhase", "level10_SixthPhase" }, new[] { 3, 7, 11, 15, 19 }) })
		{
			Mission(mission);
			for (int killed = 1; killed <= kills[kills.Length - 1]; killed++)
			{
				// Each step is one kill followed by 0.1 s (6 frames). Each phase must be active
				// exactly from its kill count on; for example, mission 8's second phase appears at
				// the second kill and its third at the fifth.
				Run("kill", "wait 0.1");
				for (int i = 0; i < phases.Length; i++)
				{
					Assert.Equal(killed >= kills[i], Active(phases[i]));
				}
			}
		}
	}
}
