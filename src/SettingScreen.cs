using UnityEngine;
using UnityEngine.UI;
public class SettingScreen : MonoBehaviour {
//using Toggle object of UI package to toggle music and soundclips
	public Toggle musicToggle;
	public Toggle soundToggle;
	// Use this for initialization
	void Start () {
		// Setting isOn may fire the toggle's change event, which writes the same value back
		// through AudioManager.
		musicToggle.isOn=AudioManager.instance.Music;			// initialize Music toggle
		soundToggle.isOn = AudioManager.instance.Sound;				//Initialize Sound toggle
	}
	
	public void OnMusicToggle(bool flag)			//called whenever Music state is changed
	{
		// Turning music back on does not restart it; the next PlayMusic call does.
		AudioManager.instance.Music = flag;			//set Audio manager Music as flag
	}
	public void OnSoundToggle(bool flag)			//	called whenever Sound state is changed
	{
		AudioManager.instance.Sound = flag;			//	set Audio manager Sound as flag
	}
}
