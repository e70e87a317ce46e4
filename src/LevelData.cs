using UnityEngine;
using System;

public class LevelData{

	public int levelID;									//Level ID
	public int levelScore;								//Level score
	public int starCollected;							//Stars collected
	public  bool isLevelLocked;							//Lock state
	public string lname;
	public bool isScoreSubmitted;

	public LevelData(int id){								//Constructor

	levelID=id;												//Set Level id
	lname = "Level" + levelID.ToString ();
	levelScore =PlayerPrefs.GetInt(lname+ "_Score",0);
	starCollected = PlayerPrefs.GetInt(lname+ "_Star",0);
		if (levelID == 1) {
			isLevelLocked = false;					                //Unlock if level is one

		}
		else
		{
			isLevelLocked =Convert.ToBoolean(PlayerPrefs.GetInt(lname + "_locked",1));	//load if locked 
		}
	isScoreSubmitted = Convert.ToBoolean(PlayerPrefs.GetInt(lname + "_ScorePosted",0));
	
	}  
	// to submit the new score of the level
	public void SubmitStatistic(int score,int stars){
	levelScore=score;
	starCollected=stars;
	PlayerPrefs.SetInt(lname + "_Score", levelScore);
	 PlayerPrefs.SetInt(lname + "_Star", starCollected);
	}

	public void ScorePosted()
	{
		PlayerPrefs.SetInt(lname+"_ScorePosted",1);
		isScoreSubmitted = true;
	}

	public void ScoreNotPosted()		// the post failed
	{
		PlayerPrefs.SetInt(lname+"_ScorePosted",0);
		isScoreSubmitted = false;
	}

	public void UnlockLevel() {
		PlayerPrefs.SetInt(lname + "_locked", 0);
		isLevelLocked = false;
	}
}
