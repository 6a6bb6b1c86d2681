/*
 * Shows a splash screen that, after a 3.5 second delay, loads the "MainMenu 4" scene
 * asynchronously and mirrors its load progress on a fill bar and a car image sliding across the
 * screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class splashManager : MonoBehaviour {
	private AsyncOperation async;
	public Image loadingBarFG;
	public Image carImage;
	private bool loadingBar;
	private float xPosition;

	void Start () {
		xPosition=carImage.rectTransform.anchoredPosition.x;
		Invoke("startMainMenu",3.5f);
		
	}

	void Update () {

		if(loadingBar)
		{
			loadingBarFG.fillAmount=async.progress;
			// The car moves relative to its stored starting x, so at progress 0.5 it sits 300
			// units to the right of where it began.
			carImage.rectTransform.anchoredPosition=new Vector3(xPosition+(async.progress*600),carImage.rectTransform.anchoredPosition.y,0);
			LoadALevel("MainMenu 4");
		}
	}

	private void startMainMenu()
	{
		async =UnityEngine.Application.LoadLevelAsync("MainMenu 4");
		loadingBar=true;
	}

	IEnumerator LoadALevel(string levelName){
		async = Application.LoadLevelAsync (levelName);
		yield return async;}

}
