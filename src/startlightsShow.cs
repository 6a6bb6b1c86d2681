/*
 * Runs the start-light countdown: three red lights and then a green light switch on half a second
 * apart. The race then starts by setting translate.startGame and showing the gameplay panel and
 * map camera. After a further wait the police car appears and this object deactivates itself.
 */
using UnityEngine;
using System.Collections;




public class startlightsShow : MonoBehaviour {

	public GameObject gameplayPanel;
	public GameObject MapCamera;
	public GameObject redLight1;
	public GameObject redLight2;
	public GameObject redLight3;
	public GameObject greenLight;
	public AnimationClip hideLight;
	public GameObject policeCar;
	private bool level7;
	private float waitTime;
	public bool parent;
	public GameObject leftLevelDetail;
	public GameObject LevelDetail;

	void Start () {
		// The police car follows 7 seconds after the start, or 0.1 seconds when the saved "levels"
		// value is 7 or 8.
		waitTime=7;
		if(PlayerPrefs.GetInt("levels")==7||PlayerPrefs.GetInt("levels")==8)
		{
			level7=true;
			waitTime=0.1f;
		}
		StartCoroutine("showLights",20f);
	}


	void Update () {
	
	}


	IEnumerator showLights()
	{
		yield return new WaitForSeconds(0.5f);
		redLight1.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		redLight2.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		redLight3.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		greenLight.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		// The hide animation plays only when parent is set.
		if(parent) {
			transform.GetComponent<Animation>().Play(hideLight.name,PlayMode.StopAll);
		}
		yield return new WaitForSeconds(0.3f);
		translate.startGame=true;
		gameplayPanel.SetActive(true);

		MapCamera.SetActive(true);
		yield return new WaitForSeconds(waitTime);
		policeCar.SetActive(true);
		gameObject.SetActive(false);
	}
}
