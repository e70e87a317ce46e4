/*
 * Loads the scene whose name is set in levelName when called.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {
	
	public string levelName;

	public void LoadLevelWithName(){
		Application.LoadLevel(levelName);
	}
}
