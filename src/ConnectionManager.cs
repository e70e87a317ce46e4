using UnityEngine;

public class ConnectionManager : MonoBehaviour {

	void Start () {
		
	}

	public void OnPlay(){				// called when user wants to play game without software
		Application.LoadLevel("Menu");
	}

	public void Connect(){				// to launch software(yeconnect) when user wants to login to software
		GameManager.instance.LaunchYeconnectApp ();
	}

	/// <summary>
	/// Any pause quits the application, including switching to the launched app.
	/// </summary>
	void OnApplicationPause(bool flag)			//to handle pause event
	{
		if(flag)
		{
			Application.Quit();
		}
	}
}
