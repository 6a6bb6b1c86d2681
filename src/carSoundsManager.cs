using UnityEngine;

/// <summary>
/// Matches the engine clip to the player's current speed and sets every source's starting volume
/// from saved settings.
/// </summary>
public class carSoundsManager : MonoBehaviour {
	

	//provided in editor
	public translate	playerScript; //this will be used to find the speed of the player car to switch audio
	public AudioSource	engineSound; //player's engine audio
	public AudioSource	bgMusic; //background music audio
	public AudioSource	policeCarSound; //sound of police car audio
	public AudioSource	timer; 
	public AudioSource	skid;
	public AudioSource  startPoliceSound;
	public AudioClip  fastSound;
	public AudioClip  lowSound;
	public AudioClip  midSound;
		
	void Start () {
		timer.volume = PlayerPrefs.GetFloat("soundValue");
		skid.volume = 0;
		// Sound effects all follow "soundValue" and only the background music follows
		// "musicValue"; an unsaved key reads as 0, so the game starts silent.
		GetComponent<AudioSource>().volume=PlayerPrefs.GetFloat("soundValue"); //intial audio level of this object's audio
		engineSound.volume = PlayerPrefs.GetFloat("soundValue"); //intial audio level of engine sound
		policeCarSound.volume = PlayerPrefs.GetFloat("soundValue"); //intial audio level of police sound
		startPoliceSound.volume=PlayerPrefs.GetFloat("soundValue");
		bgMusic.volume = PlayerPrefs.GetFloat("musicValue"); //intial audio level of bg music
		engineSound.Play(); //play the audio of engine
	}
	void manageENgineSound()
	{

		if(!engineSound.isPlaying)
			engineSound.Play();

		// At exactly 30 no branch matches, so the previous clip stays in place. Changing the clip
		// stops the source, so it is set only when the band changes, and the isPlaying check
		// restarts it on the next frame.
		if(playerScript.speed_now<10)
		{
			if(engineSound.clip != lowSound)
				engineSound.clip = lowSound;
		}
		else if(playerScript.speed_now>30)
		{
			if(engineSound.clip != fastSound)
				engineSound.clip = fastSound;
		}
		else if(playerScript.speed_now<30)
		{
			if(engineSound.clip != midSound)
				engineSound.clip = midSound;
		}

	}
	
	void Update () {
		manageENgineSound();
	}
}
