using UnityEngine;

public class FailMenu : MonoBehaviour {

	public void OnEnable () {									//called when failmenu enable
		GameManager.ShowInterAd ();							//to show Ad in popup
		AudioManager.instance.PlaySound (AudioManager.instance.failSound);
		// A near-zero scale freezes play behind the menu; every way out sets it back to 1 before
		// loading a scene.
		Time.timeScale =0.00001f;					// time scale is affected when failmenu is on
	}

	public void OnDisable()
	{
		Time.timeScale =1;							// time scale remain 1
	}

	public void OnRestart()							//	load the current level again
	{
		Time.timeScale =1;							// time scale remain 1
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void OnMainMenu ()						//to load main menu
	{
		Time.timeScale = 1;							//Time scale remain 1
		Application.LoadLevel("Menu");
	}

	public void OnLevel()				// to Load Level Select Menu
	{
		Time.timeScale=1;			    // time scale remain 1						
		Application.LoadLevel("LevelSelect");
	}
}
