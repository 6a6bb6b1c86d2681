/*
 * Hides the lock image when PlayerPrefs marks this object's name as purchased; the "chowk" entry
 * is set to purchased before every check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class trackPreference : MonoBehaviour {

	public GameObject lockImage;
	
	void Start () {
		checkTexture();
	}
	
	
	public void checkTexture()
	{
		PlayerPrefs.SetString("chowkPurchased","true");
		if(PlayerPrefs.GetString(transform.name+"Purchased").Equals("true"))
		{
			lockImage.SetActive(false);
		}
		else
		{
			lockImage.SetActive(true);
		}
	}
}
