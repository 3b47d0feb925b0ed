/*
 * Drives a level-select screen. Awake reads each level's finished flag and star count from
 * PlayerPrefs where saved, sets star and lock sprites, sums the stars, and unlocks the level after
 * each finished one. Start signs in to Google Play Games, flags custom items at star thresholds
 * and reports star progress. Update treats a short press and release over an unlocked level's
 * sprite as a tap and loads that level's scene. LevelTrigger loads a level for a given position
 * without any timing check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using GooglePlayGames;
using UnityEngine.SocialPlatforms;


public class LevelSelectionLogic : MonoBehaviour {

	public List<LevelList> levelList= new List<LevelList>();
	Vector2 touchPos;
	float touchTime;
	float reactTime= 0.25f;
	
  
	bool m_bRequestedStats;
	bool m_bStatsValid;
	bool m_bStoreStats;
	float m_flGameFeetTraveled;
	float m_ulTickCountGameStart;
	double m_flGameDurationSeconds;
	int m_nTotalGamesPlayed;
	int m_nTotalNumWins;
	int m_nTotalNumLosses;
	float m_flTotalFeetTraveled;
	float m_flMaxFeetTraveled;
	float m_flAverageSpeed;

	public float TotalStars=0;
	public int LastScene;

	void Awake()
	{
		foreach(LevelList Lev in levelList)
		{
			Debug.Log(PlayerPrefs.GetInt("startsCount"+Lev.LevelIndex));
			if(PlayerPrefs.HasKey("isFinished"+Lev.LevelIndex))
				Lev.isFinished = PlayerPrefsX.GetBool("isFinished"+Lev.LevelIndex);
			if(PlayerPrefs.HasKey("startsCount"+Lev.LevelIndex))
				Lev.starsCount = PlayerPrefs.GetInt("startsCount"+Lev.LevelIndex);
		}

		// Moving forward through the list lets a finished level unlock the next one before that
		// one is drawn. For example, if level 0 is finished, level 1 appears unlocked even when it
		// is unfinished.
		for(int i=0;i<levelList.Count;i++)
		{
		if(levelList[i].isFinished==true)
		{
		if(levelList[i].starsCount==1)
		{
				levelList[i].Stats.sprite = levelList[i].levelSettings.OneStar;
				}
				if(levelList[i].starsCount==2)
				{
					levelList[i].Stats.sprite = levelList[i].levelSettings.TwoStars;
				}
				if(levelList[i].starsCount==3)
				{
						levelList[i].Stats.sprite = levelList[i].levelSettings.ThreeStars;
				}

				TotalStars =TotalStars + levelList[i].starsCount;
				Debug.Log(TotalStars);

				// Keeps the last level from indexing past the end of the list.
				if(i+1<=levelList.Count-1)
				{
				levelList[i+1].unlocked = true;//level ichi done level2 enabled
				}
		}

		if(levelList[i].unlocked)
		{
		levelList[i].Stats.gameObject.SetActive(true);
				levelList[i].LevelObject.sprite = levelList[i].levelSettings.LevelUnlocked;
				levelList[i].LevelObject.sprite = levelList[i].levelSettings.LevelUnlocked;
				Debug.Log(i+1+" Finished") ;
				// Ends up as the 1-based position of the last unlocked level.
				LastScene = i+1;
		}
		else
		{
				levelList[i].Stats.gameObject.SetActive(false);
				levelList[i].LevelObject.sprite = levelList[i].levelSettings.LevelLocked;
				Debug.Log( i+1+" UnFinished") ;
		}
		}
		
	}

	void Start () {
		
		
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool sucess) => {
		if (sucess){
		Debug.Log("PlayConnect Done");
		}else{
			Debug.Log ("PlayConnect Error");
			}
		});


		PlayerPrefs.SetInt("CustomItem0", 1);
	
		// Each threshold is strictly greater than its value except the 75-star one. Flags set
		// earlier are never cleared here.
		if(TotalStars>1)
		{

		if(TotalStars>10)
				PlayerPrefs.SetInt("CustomItem1", 1);
		if(TotalStars>20)
				PlayerPrefs.SetInt("CustomItem2", 1);
		if(TotalStars>25)
				PlayerPrefs.SetInt("CustomSkin1", 1);

		if(TotalStars>35)
				PlayerPrefs.SetInt("CustomItem3", 1);
		if(TotalStars>50)
				PlayerPrefs.SetInt("CustomItem4", 1);
		if(TotalStars>60)
				PlayerPrefs.SetInt("CustomSkin3", 1);

		if(TotalStars>=75)
				PlayerPrefs.SetInt("CustomItem9", 1);

		
		Debug.Log("More Achievment "+TotalStars+"/75"+"Check "+(Mathf.Round((TotalStars*100)/75))+"%");
		// Progress is a percentage of 75 stars. For example, 30 stars gives 30*100/75 = 40.
		Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", (Mathf.Round((TotalStars*100)/75)), (bool sucess) => {
		if(sucess){
		Debug.Log("GetAchievment Done");
	    }else{
		Debug.Log ("GetAchievment False");
		}
		});
		}
	}

	void Update()
	{
		

		if (Input.GetMouseButton(0))
		{
			touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Sums how long the button is held. The total is reset on release.
			touchTime += Time.deltaTime;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			for(int i=0;i<levelList.Count ;i++)
			{
				if(levelList[i].unlocked)
				{
					// Counts as a tap only if held under reactTime, checked at the last held
					// position.
					if(levelList[i].LevelObject.bounds.Contains(touchPos) && touchTime < reactTime)
					{
						Application.LoadLevel(levelList[i].LevelIndex);
						
					
					}
				}
			}

			touchTime = 0;
		}
	

	}
	public void LevelTrigger(Vector2 ButtonPos)
	{
		for(int i=0;i<levelList.Count ;i++)
		{
			if(levelList[i].unlocked)
			{
				if(levelList[i].LevelObject.bounds.Contains(ButtonPos))
				{
					Application.LoadLevel(levelList[i].LevelIndex);
						
					
				}
			}
		}

	}
}
/// <summary>
/// Sprites that Awake picks from for each level's lock and star state.
/// </summary>
[Serializable]
public class LevelSettings
{
	public Sprite LevelUnlocked;
	public Sprite LevelLocked;
	public Image LevUnlocked;
	public Image LevLocked;
	public Sprite OneStar;
	public Sprite TwoStars;
	public Sprite ThreeStars;
}

[Serializable]
public class LevelList
{
	/// <summary>
	/// Scene build index passed to Application.LoadLevel.
	/// </summary>
	public int LevelIndex;
	public bool isFinished;
	public int starsCount;
	public bool unlocked;
	public SpriteRenderer Stats;
	public SpriteRenderer LevelObject;
	public LevelSettings levelSettings;
}
