using UnityEngine;

public class LevelManager : MonoBehaviour {

	public GameObject objLockPopup;
	public GameObject objNext,objPrevi;
	public RectTransform contentTrans;
	private int index;
	/// <summary>
	/// Pages are 1000 units apart; index runs from 0 down to -3, so targetPos runs from 0 to -3000.
	/// </summary>
	private int targetPos;

	void Start () {
		GameManager.ShowInterAd ();
		index=0;
		objPrevi.SetActive (false);
		targetPos = 1000 * index;
		
	}

	void Update () {
		Vector3 pos=contentTrans.localPosition;
		// Moves 20% of the remaining gap each frame, so going from 0 to -1000 gives -200, then
		// -360.
		if (Mathf.FloorToInt (pos.x) != targetPos) {
			pos.x =Mathf.Lerp (pos.x,targetPos,0.2f);
		}
		contentTrans.localPosition = pos;
	}

	public void OnLevelClick(Level level){   // called when user click on level button

		if (level.thislevel.isLevelLocked) {
			objLockPopup.SetActive(true);    // show lockpopupmenu  if user click on locklevel
		}
		else {
		  GameManager.instance.SetLevelData(level.thislevel);     // else load that level
		}
	}

	public void OnNextArrowClicked()
	{
		index-=1;                               
		targetPos = 1000 * index;
		// An index of -3 is the last page.
		if (index == -3)                      
		{
			objNext.SetActive(false);            // hide the next arrow if its the last page
		}
		objPrevi.SetActive (true);
	}
	public void OnPreviousArrowClicked()
	{
		index+=1;
		targetPos = 1000 * index;
		if (index == 0) 
		{
			objPrevi.SetActive(false);			//hide the preious arrow if its the first page
		}
		objNext.SetActive (true);
	}


}
