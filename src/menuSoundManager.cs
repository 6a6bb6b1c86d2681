/*
 * Sets the volume of the AudioSource on each of five assigned objects to the stored "soundValue"
 * preference. It runs once in Awake, and resetSounds is public so it can be run again after that
 * preference changes.
 */
using UnityEngine;

public class menuSoundManager : MonoBehaviour {
    public Transform spinSound;
    public Transform dailyBonusSound;
    public Transform police, yellowCar, whiteCar;

	private void Awake () {
        resetSounds();
	}
	
	private void Update () {
	
	}
    public void     resetSounds(){

        // On the first run there is no stored value, so it is seeded at full volume 1. Without
        // this, GetFloat would return its default of 0 and every source would be silent.
        if (!PlayerPrefs.HasKey("soundValue")){
            PlayerPrefs.SetFloat("soundValue", 1);
        }
        spinSound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundValue");
        dailyBonusSound.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundValue");
        police.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundValue");
        whiteCar.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundValue");
        yellowCar.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundValue");

    }
}
