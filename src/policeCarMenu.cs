/*
 * Brings in the menu cars one at a time, each with its own sound object, using timed calls after
 * Awake. hideCars and showCars switch every object in cars and carSounds together.
 */
using UnityEngine;

public class policeCarMenu : MonoBehaviour {
    public GameObject policeCar, yellowCar, whiteCar,policeSiren,whiteCarSound,yellowCarSound;
    public GameObject[] cars,carSounds;

	// Use this for initialization
	void Awake () {
        // Every delay counts from Awake, so the order is yellow at 0.5 seconds, police at 1.5 and
        // white at 1.75.
        Invoke("startPoliceCar", 1.5f);
        Invoke("startyellowCar", 0.5f);
        Invoke("startwhiteCar", 1.75f);
	}
	
	void startPoliceCar() {
        policeCar.SetActive(true);
        policeSiren.SetActive(true);
    }
    void startyellowCar() {
        yellowCar.SetActive(true);
        yellowCarSound.SetActive(true);
    }
    void startwhiteCar() {
        whiteCar.SetActive(true);
        whiteCarSound.SetActive(true);
    }
    public void hideCars() {
        foreach(GameObject c in cars){
            c.SetActive(false);
        }
        foreach(GameObject s in carSounds){
            s.SetActive(false);
        }
    }
    public void showCars() {
        foreach (GameObject c in cars)
        {
            c.SetActive(true);
        }
        foreach (GameObject s in carSounds)
        {
            s.SetActive(true);
        }
    }
}
