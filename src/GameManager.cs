using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	public LevelData CurrentLevelData,nextLevelData;
	public static string gameId;
	public static string playerId;
	/// <summary>
	/// Created lazily by each static call, so ads and launch work even before LoadInit has run.
	/// </summary>
	private static AndroidJavaClass jc;
	
	void Awake () {                            //is call before any initialization take place
		instance = this; 
		DontDestroyOnLoad (gameObject);
		
	}
	
	void Start () {
		
		LoadInit ();
	}

	// take the ids from jc class and load the menu accordingly
	void LoadInit ()                
	{       
		jc = new AndroidJavaClass("com.quasalor.nhunt.UnityPlayerNativeActivity");  //intantiate the package
		// The value "-1" means not connected; other scripts compare against it to skip score
		// posting.
		gameId=jc.CallStatic<string>("GetGameID");				//take the string value from jc class
		playerId=jc.CallStatic<string>("GetPlayerID");			//take string value from jc class			
		// This chooses the first real scene: the connect menu when unconnected, otherwise the main
		// menu.
		if(gameId=="-1")
		{
			Application.LoadLevel ("MenuConnect");			//Load menu connect if game id is -1
		}else{
			Application.LoadLevel ("Menu");					//Load menu if you get the game id or player id from the jc
		}
	}

	public void LaunchYeconnectApp(){						//Launch app
		if(jc == null) jc = new AndroidJavaClass("com.quasalor.nhunt.UnityPlayerNativeActivity");  //just to make sure its is not null
		jc.CallStatic("launchApp","com.quasalor.mob");
	}
	
	public void SetLevelData(LevelData lvl)			//set current level data and load the level
	{
		CurrentLevelData=lvl;
		// The next level's data is built from levelID + 1, so level 5 prepares level 6, with its
		// lock state read from prefs right now.
		nextLevelData=new LevelData(lvl.levelID+1);
		Application.LoadLevel(CurrentLevelData.levelName);
	}
	
	public static void ReqInterAd(string id){				//call jc to Request
		if(jc == null) jc = new AndroidJavaClass("com.quasalor.nhunt.UnityPlayerNativeActivity");
		jc.CallStatic("RequestInterstitial",id);
	}
	
	public static void ShowInterAd(){						//call jc to serve ads
		if(jc == null) jc = new AndroidJavaClass("com.quasalor.nhunt.UnityPlayerNativeActivity");
		jc.CallStatic("ShowInterstatial");   
	}
}
