using UnityEngine;
using System;

public class LevelData{

	public int levelID;									//Level ID
	public int levelScore;								//Level score
	public int starCollected;							//Stars collected
	public  bool isLevelLocked;							//Lock state
	public string levelName;
	public bool isScoreSubmitted;

	/// <summary>
	/// Every field loads from PlayerPrefs keyed by levelName, so id 7 reads "Level7_Score",
	/// "Level7_Star" and "Level7_locked".
	/// </summary>
	public LevelData(int id){								//Constructor

	levelID=id;												//Set Level id
	levelName = "Level" + levelID.ToString ();
	levelScore =PlayerPrefs.GetInt(levelName+ "_Score",0);
	starCollected = PlayerPrefs.GetInt(levelName+ "_Star",0);
		// Level 1 is always unlocked; the others stay locked until UnlockLevel stores 0.
		if (levelID == 1) {
			isLevelLocked = false;					                //Unlock if level is one

		}
		else
		{
			isLevelLocked =Convert.ToBoolean(PlayerPrefs.GetInt(levelName + "_locked",1));	//load if locked 
		}
	isScoreSubmitted = Convert.ToBoolean(PlayerPrefs.GetInt(levelName + "_ScorePosted",0));
	
	}  
	// to submit the new score of the level
	public void SubmitStatistic(int score,int stars){
	// This overwrites the stored score and stars even when the new values are lower.
	levelScore=score;
	starCollected=stars;
	PlayerPrefs.SetInt(levelName + "_Score", levelScore);
	 PlayerPrefs.SetInt(levelName + "_Star", starCollected);
	}

	public void ScorePosted()
	{
		PlayerPrefs.SetInt(levelName+"_ScorePosted",1);
		isScoreSubmitted = true;
	}

	/// <summary>
	/// Clearing the flag lets a later clear post the score again.
	/// </summary>
	public void ScoreNotPosted()		// the post failed
	{
		PlayerPrefs.SetInt(levelName+"_ScorePosted",0);
		isScoreSubmitted = false;
	}

	public void UnlockLevel() {
		PlayerPrefs.SetInt(levelName + "_locked", 0);
		isLevelLocked = false;
	}
}
