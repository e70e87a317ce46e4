using UnityEngine;

public class AdController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// Runs each time this object starts, asking the native side for an interstitial ad.
		GameManager.ReqInterAd("YOUR_ADMOB_INTERSTITIAL_ID");		//to request for Admob Interstitial
	}
}
