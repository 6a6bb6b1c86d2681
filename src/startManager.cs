/*
 * Drives the intro sequence. The level details show for 1.75 seconds and then hide, and the lights
 * panel appears 3.5 seconds after that. From the moment the details hide until translate.startGame
 * turns true, this object and the police car move forward together. Touching a collider whose name
 * contains "start" plays the camera animation and starts a fade to black. When alpha reaches 1,
 * the gameplay camera replaces the intro camera.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class startManager : MonoBehaviour {

	private float alphaValue;
	public GameObject leftLevelDetail;
	public GameObject LevelDetail;
	public UnityEngine.UI.Image fadeoutImage;
	private bool levelShowed;
	public GameObject lightPanel;
	public GameObject policeCar;
	public GameObject camera;

	public GameObject gamePlayCamera;
	public AnimationClip camStart;
	
	void Start () {
		levelShowed=false;
		leftLevelDetail.SetActive(true);
		LevelDetail.SetActive(true);
		Invoke("hideLevel",1.75f);
	}

	void hideLevel()
	{
		Invoke("showLights",3.5f);
		leftLevelDetail.SetActive(false);
		LevelDetail.SetActive(false);
		levelShowed=true;
		
	}

	void showLights()
	{
		lightPanel.SetActive(true);
	}

	void Update () {
	
		if(!translate.startGame && levelShowed)
		{
			// Both objects move 10 units per second along their own forward axes.
			transform.Translate(10 * Time.deltaTime*Vector3.forward);	
			policeCar.transform.Translate(10 * Time.deltaTime*Vector3.forward);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.name.Contains("start"))
		{

			camera.GetComponent<Animation>().Play(camStart.name,PlayMode.StopAll);
			Invoke("fadeOut",camStart.length);
			StartCoroutine("fadingOut");
		}		
	}



	void fadeOut()
	{
		fadeoutImage.color=new Color(0,0,0,alphaValue);
		// fadingOut raises alpha by 0.1 every 0.1 seconds after a 0.25 second wait, so the switch
		// happens after roughly ten steps.
		if(alphaValue>=1)
		{
			StopCoroutine("fadingOut");
			fadeoutImage.transform.parent.gameObject.SetActive(false);
			gamePlayCamera.SetActive(true);
			camera.SetActive(false);
			policeCar.SetActive(false);
		}	
	}



	IEnumerator fadingOut()
	{
		yield return new WaitForSeconds(0.25f);
	while (true) {
			alphaValue+=0.1f;
			fadeOut();
			yield return new WaitForSeconds(0.1f);
		}
	}

}
