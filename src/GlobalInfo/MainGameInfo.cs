/*
 * Static state shared by the menu, loading and mission scripts across scene loads. The loading
 * step resets the per-attempt fields, while currentMission, maxLevelIndex and soundFlag carry
 * over.
 */
using UnityEngine;

namespace GlobalInfo
{
	public static class MainGameInfo
	{
		public static bool enemyReachedTarget;
		public static bool pauseFlag;
		public static float scr_horSpeed;
		public static float scr_verSpeed;
		public static float gameTime;
		public static int killedNumber;
		public static int currentMission;
		public static int currentBulletCount;
		public static int maxLevelIndex;
		public static bool levelCompleteFlag;
		public static bool levelFailFlag;
		public static bool musicFlag;
		public static bool isFired;
		public static bool leadboltFlag;
		
		public static bool soundFlag = true;
		
		public static float health = 100;
	}
}
