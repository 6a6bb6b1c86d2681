using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

/// <summary>
/// Shows a level button as locked or unlocked. The level number is read from the object's name,
/// e.g. "level3" gives 3.
/// </summary>
public class levelPreferences : MonoBehaviour {


	//provided in editor
	public Image star;
	public GameObject lockImage;
	public Sprite cleared;
	public Sprite Uncleared;
	int levelNumberINT;

	public void setTextures()
	{
		if(PlayerPrefs.GetString(transform.name + "Unlocked").Equals("true"))
		{
			lockImage.SetActive(false);
			transform.GetComponent<Image>().enabled=true;
			//"next" this is to get hold of the next level, if next level was cleared then cleared.
			if(PlayerPrefs.GetString("level" + (levelNumberINT + 1)+"Unlocked").Equals("true"))
			{
				star.sprite = cleared;
			}
			else
			{
				star.sprite = Uncleared;
			}
		}
		else
		{
			lockImage.SetActive(true);
			transform.GetComponent<Image>().enabled=false;
		}
	}
	void Start()
	{	
		// Throws if the object's name has no digits.
		levelNumberINT=int.Parse(Regex.Match(transform.name,@"\d+").Value);

		//the first level is always unlocked
		PlayerPrefs.SetString("level1Unlocked","true");
		setTextures();
	}
}
