/*
 * Keeps an audio player alive across scene loads, reachable through the static instance, that
 * plays scene music and one-shot effects on one AudioSource, each gated by a flag saved to
 * PlayerPrefs whenever it is set.
 */
using UnityEngine;
using System;

[RequireComponent (typeof (AudioSource))]
public class AudioManager : MonoBehaviour {
	
	public static AudioManager instance;
	public AudioClip navMusic;
	public AudioClip levelMusic;
	public AudioClip buttonSound;
	public AudioClip objectSound;
	public AudioClip bombSound;
	public AudioClip starSound;
	public AudioClip nutSound;
	public AudioClip clearSound;
	public AudioClip failSound;

	// music flag for toggle.
	private bool music;

	public bool Music{

		get{return music;}
		set
		{
			music = value;
			PlayerPrefs.SetInt("MusicFlag",Convert.ToInt32(music));
			if(!music)StopMusic();
		}
	}

	// sound flag for toggle.
	private bool sound;

	public bool Sound{
		get{return sound;}
		set{
			sound = value;
			PlayerPrefs.SetInt("SoundFlag",Convert.ToInt32(sound));
		}
	}
	
	void Awake () {
		instance = this; 
		DontDestroyOnLoad (gameObject);
	}
	
	void Start () {
		
		StopMusic();

		// A missing key reads as 1, so both flags start on; until Start runs, both read false.
		music=Convert.ToBoolean(PlayerPrefs.GetInt("MusicFlag",1));
		sound = Convert.ToBoolean (PlayerPrefs.GetInt ("SoundFlag", 1));
	}
	
	public void PlayMusic(AudioClip clip){			//to set the music of each scene

		if (Music) {
				// A different clip replaces the one playing, while the same clip already playing
				// is left running rather than restarted.
				if (audio.isPlaying && 
		    	audio.clip != clip) {
				audio.Stop ();
				audio.clip = clip;
				audio.Play ();
			}
				if (!audio.isPlaying){
			    	audio.Stop ();
			    	audio.clip = clip;
			    	audio.Play ();
				}
		}
	}

	public void StopMusic(){			//to stop music.
		audio.Stop ();
	}

	public void PlaySound(AudioClip clip){
			if(Sound)audio.PlayOneShot(clip);
	}
}
