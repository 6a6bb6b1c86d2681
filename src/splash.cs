/*
 * Draws a full-screen splash texture, then loads the scene at build index 1 after 4 seconds.
 */
using UnityEngine;

public class splash : MonoBehaviour {
	public Texture splashImage;
	// Use this for initialization
	void Start () {
		Invoke ("LoadLevel", 4f);
	
	}
	
	void OnGUI (){
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height),splashImage);
	}

	void LoadLevel(){
		
		Application.LoadLevel (1);
	}
}
