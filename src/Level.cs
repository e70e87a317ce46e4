/*
 * Shows a level button's saved stars and lock state, read once in Start from a LevelData built
 * from levelID.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public int levelID;
	public GameObject lockimage;
	public GameObject[] stars;
	public LevelData thislevel;

	void OnEnable () {
		foreach(GameObject g in stars)
		{
			g.SetActive(false);
		}
	}
	
	void Start () {
		
		thislevel=new LevelData (levelID);
		// stars needs at least as many entries as the saved count.
		for(int i=0;i<thislevel.starCollected;i++)
		{
			stars[i].SetActive(true);
		}
		if(thislevel.isLevelLocked){
			lockimage.SetActive(true);
		}else{
			lockimage.SetActive(false);
		}
	}
}
