using UnityEngine;

/// <summary>
/// Activates the car named by "selectedCar" and destroys every other car in the array.
/// </summary>
public class carSwitchScript : MonoBehaviour {

	//provided in editor
	public GameObject[] cars; //1->orange, 2->yellow, 3->blue, 4->white, 5->red this is the order in which cars are saved in the array
	public GameObject playerCar;

	void Awake () {
		
		if(PlayerPrefs.GetString("selectedCar").Equals("orange"))
		{
			cars[0].SetActive(true);
			playerCar=cars[0];
			// The chosen slot is cleared so the destroy loop below leaves the active car alone.
			cars[0]=null;
		}
		else if(PlayerPrefs.GetString("selectedCar").Equals("yellow"))
		{
			cars[1].SetActive(true);
			playerCar=cars[1];
			cars[1]=null;
		}
		else if(PlayerPrefs.GetString("selectedCar").Equals("blue"))
		{
			cars[2].SetActive(true);
			playerCar=cars[2];
			cars[2]=null;
		}
		else if(PlayerPrefs.GetString("selectedCar").Equals("white"))
		{
			print ("inside white");
			cars[3].SetActive(true);
			playerCar=cars[3];
			cars[3]=null;
		}
		else if(PlayerPrefs.GetString("selectedCar").Equals("red"))
		{
			cars[4].SetActive(true);
			playerCar=cars[4];
			cars[4]=null;
		}

		// If "selectedCar" matches no colour, playerCar keeps its editor value and every car here
		// is destroyed.
		for (int i=0;i<cars.Length;i++)
		{
			Destroy(cars[i]);
		}
		
	}

}
