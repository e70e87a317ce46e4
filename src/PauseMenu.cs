using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public void OnEnable () {									//called when pausemenu enable
		// A near-zero scale pauses play; navigation resets it to 1 first so the loaded scene runs
		// normally.
		Time.timeScale = 0.00001f;					// time scale is affected when pausemenu is on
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

	public void OnMainMenu ()					//to load main menu
	{
		Time.timeScale = 1;						//Time scale remain 1
		Application.LoadLevel("Menu");
	}
}
