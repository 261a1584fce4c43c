/*
 * Hides the banner ad, resets the per-attempt shared state, clamps the mission index to 0 to 4 and
 * loads scene 3, all after a 0.1 s wait.
 */
using UnityEngine;
using System.Collections;

public class LoadinBehaviour : MonoBehaviour {
	
	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		ConsoliAds.Instance.hideAdmobBanner();
		ResetVariables();
		GlobalInfo.MainGameInfo.currentMission = Mathf.Clamp(GlobalInfo.MainGameInfo.currentMission, 0, 4);
		Application.LoadLevel(3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Clears the kill count, result flags, health and fire state so that a previous attempt's
	/// outcome does not carry into the next one.
	/// </summary>
	void ResetVariables()
	{
		GlobalInfo.MainGameInfo.enemyReachedTarget = false;
		GlobalInfo.MainGameInfo.pauseFlag = false;
		GlobalInfo.MainGameInfo.killedNumber = 0;
		GlobalInfo.MainGameInfo.levelCompleteFlag = false;
		GlobalInfo.MainGameInfo.levelFailFlag = false;
		GlobalInfo.MainGameInfo.health = 100.0f;
		GlobalInfo.MainGameInfo.isFired=false;
	}
}
