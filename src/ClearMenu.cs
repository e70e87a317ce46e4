using UnityEngine;
using UnityEngine.UI;

public class ClearMenu : MonoBehaviour {

	public GameObject[] stars;
	public GameObject objNext;
	public Text scoreText;

	public void OnEnable () {
		AudioManager.instance.PlaySound (AudioManager.instance.clearSound);
		// A near-zero scale freezes gameplay behind the menu; OnDisable and each navigation button
		// put it back to 1.
		Time.timeScale = 0.00001f;

		// starCollected must not exceed stars.Length, or indexing throws.
		for(int i=0;i<PlayerController.starCollected;i++)			//to show collected star in clear menu
		{
		  stars[i].GetComponent<Image>().color=Color.white;
		}
	  // Once a level's score has been posted, the score value is not shown again.
	  if (GameManager.instance.CurrentLevelData.isScoreSubmitted) {	//	score already submitted
			scoreText.text="Play Locked Level for Yeps";				//will show the below message in Text
			scoreText.fontSize=20;
		}else{
			scoreText.text=PlayerController.levelScore.ToString("0000")+" Yeps";		//will show the Integer value
			scoreText.fontSize=25;
			// A game ID of "-1" means not signed in, and the level is then not marked as posted.
			if(GameManager.gameId!="-1")GameManager.instance.CurrentLevelData.ScorePosted();	//	mark the score of this level as posted, when signed in
		}

		// Level 73 is treated as having no next level, so the next button is hidden.
		if(GameManager.instance.nextLevelData.levelID==73){		// checking for the last game level
			objNext.SetActive(false);
		}
		else if(GameManager.instance.nextLevelData.isLevelLocked){ //	next button is active or de-active
			objNext.SetActive(true);
			objNext.GetComponent<Button>().interactable=false;
		}
		GameManager.ShowInterAd();
	}

	public void OnDisable()
	{
		Time.timeScale=1;
	}

	public void OnRestart()			//to restart the current level
	{
		Time.timeScale=1;							//Time scale remain 1
		Application.LoadLevel(Application.loadedLevelName);		//restart the current level
	}

	public void OnMainMenu ()			//to load main menu
	{
		Time.timeScale = 1;					//Time scale remain 1
		Application.LoadLevel("Menu");		//to load main menu
	}

	public void OnLevel()				//to Load Level Select Menu
	{
		Time.timeScale=1;							//Time scale remain 1
		Application.LoadLevel("LevelSelect");	//	load level select menu
	}

	public void OnNextButton()			//	to play next level
	{
		GameManager.instance.SetLevelData(GameManager.instance.nextLevelData);		// load next level data	
	}
}
