using UnityEngine;

/// <summary>
/// Saves a level's result under the keys that LevelSelectionLogic and newcam read back.
/// </summary>
public static class Data {
	
	public static void SaveData(int levelIndex, bool isFinished, int starsCount)
	{
		PlayerPrefsX.SetBool("isFinished" + levelIndex, isFinished);
		PlayerPrefs.SetInt("startsCount" + levelIndex, starsCount);
	}
}
