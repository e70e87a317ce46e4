/*
 * Starts the shared navigation music when this object's scene starts.
 */
using UnityEngine;

public class PlayNavMusic : MonoBehaviour {

	void Start () {
		AudioManager.instance.PlayMusic (AudioManager.instance.navMusic);
	}
	
	void Update () {
	
	}
}
