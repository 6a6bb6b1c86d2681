/*
 * Scores near misses against traffic. Each frame, GetTarget finds the closest "cars"-tagged object
 * ahead of this object in z and sets lateral ranges by vehicle type. If that car is within 2 units
 * and not crashed, the player's x offset from it is classed as a near or far miss. updateScoreFtn
 * then clears the car's updateScore flag, so each car scores once until something re-arms it, as
 * resetTrafficTwoWay.resetChild does. Consecutive near misses raise a multiplier; a far miss
 * resets it. The static totals are reset in Start.
 */
using UnityEngine;
using UnityEngine.UI;


using System.Linq;
public class scoreScript : MonoBehaviour 
{
	public Text overTakeLeft;
	public Text level4Overtake;
	public Text leftoverTakeLeft;
	public Text leftlevel4Overtake;

	//play scene...
	public static int reward;
	public static float distanceCovered;
	public static int noOfCollisions;
	public Transform player;
	public static int score;
	public static int counter;
	public Text scoreTextPanel;
	public Text scoreText;
	public Text gamePlayScore;
	public Text NoOfTimes;


	//right
	public Text leftscoreTextPanel;
	public Text leftscoreText;
	public Text leftgamePlayScore;
	public Text leftNoOfTimes;

	private bool trafficCrashed;
	GameObject target_obj;
	private float dist;
	private float upperRange;
	private float lowerRange;
	private float upperFarRange;
	private float lowerFarRange;
	private bool farRange;
	public static int numberOfNearMiss;
	private bool updateScore;
	private int leftOvertake;
	private int totalOverTake;

	void Start () 
	{
		numberOfNearMiss = 0;
		distanceCovered = 0f;
		reward = 0;
		score = 0;
		counter = 0;
		noOfCollisions = 0;
		// Only levels 2, 4 and 5 set an overtake target; any other level leaves it at 0, so 0 is
		// shown.
		if (PlayerPrefs.GetInt ("levels") == 2) {
			totalOverTake = 10;
		} else if (PlayerPrefs.GetInt ("levels") == 4) {
			totalOverTake = 10;
		} else if (PlayerPrefs.GetInt ("levels") == 5) {
			totalOverTake = 20;
		}
		leftOvertake = totalOverTake - numberOfNearMiss;
		overTakeLeft.text = leftOvertake.ToString();
		level4Overtake.text = leftOvertake.ToString ();
		leftoverTakeLeft.text = leftOvertake.ToString();
		leftlevel4Overtake.text = leftOvertake.ToString ();

	}

	void Update()
	{
		checkForNearbyCars ();
		gamePlayScore.text = "$" + score;
		//right
		leftgamePlayScore.text = "$" + score;
		// Distance is the player's z plus 101.81, rounded; for example, z = 0 gives 102.
		distanceCovered = Mathf.Round((-101.81f - player.position.z) * -1);
	}

	void checkForNearbyCars()
	{
			target_obj = GetTarget ();
		if(target_obj != null)
		{
			dist = Vector3.Distance(target_obj.transform.position, transform.position);

			// Vector3.Distance is never negative, so only the 2-unit limit and the crashed flag
			// filter here.
			if(dist > -0.2f && dist <=2f && !trafficCrashed)
			{
				// A parent name containing "two way" decides which traffic component holds the
				// car's flags.
				if (target_obj.transform.parent.name.Contains ("two way")) {
					updateScore = target_obj.GetComponent<TrafficControlTwoWay> ().updateScore;
				} else {
					updateScore = target_obj.GetComponent<TrafficControl> ().updateScore;
				}

				// With d = player.x − car.x, a near miss needs 0.5 ≤ d ≤ upperRange or lowerRange
				// ≤ d ≤ −0.5. For an ordinary car, d = 0.7 is near, d = 0.95 is far and d = 1.2
				// scores nothing.
				if((player.position.x-target_obj.transform.position.x <= upperRange && player.position.x-target_obj.transform.position.x >= 0.5f)
					||(player.position.x-target_obj.transform.position.x >= lowerRange && player.position.x-target_obj.transform.position.x <= -0.5f))
				{

					farRange = false;
					updateScoreFtn(target_obj);
				}

				else if((player.position.x-target_obj.transform.position.x <= upperFarRange && player.position.x-target_obj.transform.position.x >= 0.5f)
				        ||(player.position.x-target_obj.transform.position.x >= lowerFarRange && player.position.x-target_obj.transform.position.x <= -0.5f))
				{
					farRange = true;
					updateScoreFtn(target_obj);
				}
			}
		}
	}
		

	GameObject GetTarget ()
	{
		// Every object tagged "cars" is scanned on every frame.
		GameObject[] cars = GameObject.FindGameObjectsWithTag ("cars");
		GameObject bestTarget = null;
		float closestDistanceSqr = Mathf.Infinity;
		Vector3 currentPosition = transform.position;

		foreach(GameObject potentialTarget in cars)
		{
			Vector3 directionToTarget = potentialTarget.transform.position - currentPosition;
			float dSqrToTarget = directionToTarget.sqrMagnitude;

			if(dSqrToTarget < closestDistanceSqr)
			{
				// Only cars ahead in z can become the target, even if a car behind is closer.
				if (potentialTarget.transform.position.z > this.gameObject.transform.position.z) {
					bestTarget = potentialTarget;
					closestDistanceSqr = dSqrToTarget;
				}
			}
		}

		// When no car is ahead, trafficCrashed and the ranges keep their previous values.
		if (bestTarget != null) {
			if (bestTarget.transform.parent.name.Contains ("two way")) {
				trafficCrashed = bestTarget.GetComponent<TrafficControlTwoWay> ().isCrashed;
			} else {
				trafficCrashed = bestTarget.GetComponent<TrafficControl>().isCrashed;
			}
			// Pickups get a wider symmetric window. Buses get a wider right-hand window than left.
			if (bestTarget.name.Contains ("pickup")) {
				upperRange = 1.0f ;
				lowerRange = -1.0f;
				upperFarRange = 1.1f;
				lowerFarRange = -1.1f;
			} else if (bestTarget.name.Contains ("bus")) {
				upperRange = 1.1f;
				lowerRange = -0.95f;
				upperFarRange = 1.25f;
				lowerFarRange = -1f;
			
			} else {
				upperRange = 0.9f ;
				lowerRange = -0.9f;
				upperFarRange = 1f;
				lowerFarRange = -1f;
			}
		}

		return bestTarget; //should return closest enemy
	}

	public void updateScoreFtn(GameObject closest)
	{
		// updateScore was copied from the car in checkForNearbyCars, so a car already scored is
		// ignored.
		if (updateScore) {
			if (closest.transform.parent.name.Contains ("two way")) {
				closest.GetComponent<TrafficControlTwoWay> ().updateScore = false;
			} else {
				closest.GetComponent<TrafficControl> ().updateScore = false;
			}
			if (!farRange) {
				numberOfNearMiss++;
				leftOvertake = totalOverTake - numberOfNearMiss;
				// The remaining count is kept from going below 0 once the target is passed.
				if (leftOvertake < 0) {
					leftOvertake = 0;
				}
				overTakeLeft.text = leftOvertake.ToString();
				level4Overtake.text = leftOvertake.ToString ();
				scoreTextPanel.text = "Near Miss";
				leftoverTakeLeft.text = leftOvertake.ToString();
				leftlevel4Overtake.text = leftOvertake.ToString ();
				leftscoreTextPanel.text = "Near Miss";
				// counter grows with each near miss in a row, and the points are 50 × counter; a
				// third near miss in a row gives +150.
				counter++;
				scoreTextPanel.gameObject.SetActive (true);
				leftscoreTextPanel.gameObject.SetActive (true);
				NoOfTimes.text = "x" + counter;
				leftNoOfTimes.text = "x" + counter;
				score = score + (50 * counter);
				scoreText.text = "+" + (50 * counter);
				leftscoreText.text = "+"+ (50 * counter);
				// The miss label is hidden after 0.35 s.
				Invoke ("makeUITextDisappear", 0.35f);
			}
			else
			{
				// A far miss breaks the streak and always gives a flat +20.
				counter = 0;
				scoreTextPanel.gameObject.SetActive (true);
				scoreTextPanel.text = "Far Miss";
				NoOfTimes.text = string.Empty;
				score = score + 20;
				scoreText.text = "+" + 20;
				leftscoreTextPanel.gameObject.SetActive (true);
				leftscoreTextPanel.text = "Far Miss";
				leftNoOfTimes.text = string.Empty;
				leftscoreText.text = "+"+ 20;

				Invoke ("makeUITextDisappear", 0.35f);
			}
		}

	}

	void makeUITextDisappear()
	{
		scoreTextPanel.gameObject.SetActive (false);
		leftscoreTextPanel.gameObject.SetActive (false);
	}
}
