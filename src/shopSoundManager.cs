/*
 * Applies the saved music and sound volumes at start. Plays the click sound unless
 * carSelectionScript.loadingbar is set.
 */
using UnityEngine;

public class shopSoundManager : MonoBehaviour {
	public AudioClip clickSound;
	public AudioSource bgMusic;

	void Start () {

		// GetFloat returns 0 for a missing key, so the music is silent until a volume has been
		// saved.
		bgMusic.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("musicValue");
		transform.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("soundValue");
		bgMusic.Play ();
	
	}

	public void clickFtn()
	{
        if (!carSelectionScript.loadingbar)
        {
			GetComponent<AudioSource> ().PlayOneShot (clickSound);
        }
	}
}
