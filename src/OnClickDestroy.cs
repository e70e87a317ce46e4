using UnityEngine;

public class OnClickDestroy : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void DistroyOnClick()			//	close button clicked then destroy the gameobject
	{
		// The sound plays on the persistent AudioManager, so Destroy does not cut it off.
		AudioManager.instance.PlaySound (AudioManager.instance.objectSound);
		Destroy (gameObject);
	}
}
