using UnityEngine;
using System.Collections;

public enum LevelStatus{None,Clear,Fail};

public class PlayerController : MonoBehaviour {

	public LevelData currentLevel;
	public LevelStatus levelStatus;
	/// <summary>
	/// Static so ClearMenu can read them after the level ends; Start resets both to 0.
	/// </summary>
	public static int starCollected;
	public static int levelScore;
	public GameObject objClear;
	public GameObject objFail;
	public GameObject bombeffect;
		
	// Use this for initialization
	void Start () {
	   currentLevel=GameManager.instance.CurrentLevelData;//initialize Level data to currentLevelData
		levelScore=starCollected=0;						//Initialize
		levelStatus = LevelStatus.None;				//levelStatus=none
		Time.timeScale=1;								//time scale=1
		AudioManager.instance.PlayMusic(AudioManager.instance.levelMusic);

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			// Taps only act while the level is still unresolved.
			if (levelStatus==LevelStatus.None) {

				Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);	//create a ray
				RaycastHit hit;							//create a hitpoint
				if(Physics.Raycast(r,out hit,1000)) {
					Debug.Log (hit.collider.name);
					if (hit.collider.gameObject.tag=="box"||
					    hit.collider.gameObject.tag=="plank"||
					    hit.collider.gameObject.tag=="Bomb"||
					    hit.collider.gameObject.tag=="BombExplode2"||
					    hit.collider.gameObject.tag=="BombExplode3")
					{	//if tag is box, plank or bomb
					    Vector3 pos=hit.collider.gameObject.transform.position;		//take the position of the hit object
						if (hit.collider.gameObject.tag=="Bomb") {	//if tag is bomb
							// ExplodeBomb runs on the bomb before Destroy, which only takes effect
							// at the end of the frame.
							hit.collider.gameObject.SendMessage("ExplodeBomb");	//send message to ExplodeBomb method of the bomb itself
						   Instantiate(bombeffect,pos,Quaternion.identity);
							AudioManager.instance.PlaySound(AudioManager.instance.bombSound);
						}else if (hit.collider.gameObject.tag=="BombExplode2") {	//if tag is BombExplode2
							Instantiate(bombeffect,pos,Quaternion.identity);
							AudioManager.instance.PlaySound(AudioManager.instance.bombSound);

						}else if (hit.collider.gameObject.tag=="BombExplode3") {	//if tag is BombExplode3
							Instantiate(bombeffect,pos,Quaternion.identity);
							AudioManager.instance.PlaySound(AudioManager.instance.bombSound);

						}else{
							AudioManager.instance.PlaySound(AudioManager.instance.objectSound);
						}

				       	Destroy(hit.collider.gameObject);
					}
		
				}
			}
		}
	}
	public void OnTriggerEnter(Collider obj)
	{
		if (obj.tag=="Star") {	
			AudioManager.instance.PlaySound(AudioManager.instance.starSound);
			Destroy (obj.gameObject);
			starCollected++;
			
			Debug.Log(starCollected);

		}
	}
// if player collide with nut clear the level
	public void OnCollisionEnter(Collision obj)
	{
		if (obj.gameObject.tag == "Nut") {
			AudioManager.instance.PlaySound(AudioManager.instance.nutSound);
					    Destroy (obj.gameObject);
			
						// Touching the nut with fewer than three stars fails the level.
						if(starCollected==3)
						{
							ClearLevel();
						}
						else
						{
							FailLevel();
						}
		}
		// These checks are separate ifs; ClearLevel and FailLevel ignore repeat calls once a
		// status is set.
		if(obj.gameObject.tag=="Ground")
		{
			FailLevel();		// If player hit ground directly level is fail
		}
		if(obj.gameObject.tag == "box"||
		   obj.gameObject.tag ==  "plank")
		{
			AudioManager.instance.PlaySound(AudioManager.instance.objectSound);
		}
	}

	public void ClearLevel()
	{
		// The first result is final, so later collisions cannot turn Clear into Fail.
		if(levelStatus!=LevelStatus.None)return;
		levelStatus = LevelStatus.Clear;
	
		// Score depends on the level band: 1–18 gives 20, 19–36 gives 30, 37–54 gives 40, and 55
		// and above gives 50. With fewer stars, levelScore stays 0.
		if(starCollected==3)
		{
			if(currentLevel.levelID > 54){
				
				levelScore=50;
			}
			else if(currentLevel.levelID > 36){
				
				levelScore=40;
			}
			else if(currentLevel.levelID > 18){
				
				levelScore=30;
			}
			else{
				levelScore=20;
			}
			
		}
		currentLevel.SubmitStatistic(levelScore,starCollected);
		
		if (starCollected==3) {
			// Unlocking needs all three stars and updates the shared nextLevelData, so ClearMenu
			// sees the new lock state.
			GameManager.instance.nextLevelData.UnlockLevel();
			// Posts only when signed in and when this level's score has not been posted before.
			if(GameManager.gameId!= "-1" && !currentLevel.isScoreSubmitted){	// if the score of current level is not submitted yet
				StartCoroutine(SubmitScore());
			}
		}
		// Activating this runs ClearMenu.OnEnable, which reads the static star count and score set
		// above.
		objClear.SetActive (true);
	}
	
	public void FailLevel()
	{
		if(levelStatus!=LevelStatus.None)return;
		levelStatus = LevelStatus.Fail;
		objFail.SetActive (true);
	}

	/// <summary>
	/// Runs synchronously up to the request; ClearMenu then marks the level posted, and an error
	/// response reverts that.
	/// </summary>
	IEnumerator SubmitScore(){		//To submit the score in back end

		string uri = "http://www.quasalor.example/games/gameSave?post";
		WWWForm form = new WWWForm();
		form.AddField("Action","score_post");
		form.AddField("user_id",GameManager.playerId);//user id(player id) send to backend
		form.AddField("Score", levelScore.ToString()); //give the score to backend
		form.AddField ("game_id",GameManager.gameId);   //send the gameId to back end

					WWW scoreResponse = new WWW(uri,form);      //it contain the response we get from backend
					yield return scoreResponse;
					Debug.Log(scoreResponse.text);
					if(!string.IsNullOrEmpty(scoreResponse.error))currentLevel.ScoreNotPosted();	// a later clear posts it again
		
	}
}
