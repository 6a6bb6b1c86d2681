using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's car, on the player rig: drives it forward along z, steers it between the road's
/// edges, boosts and brakes, jumps ramps and crashes into traffic. The statics are shared with the
/// rest of the run's scripts.
/// </summary>
public class translate : MonoBehaviour {

	public static bool startGame;		// set by startlightsShow when the lights go green
	public static string gameMode;		// "Play", "Pause", "Revive", "GameOver" or "LevelClear"
	public static bool levelClear;
	public static int reviveCounter;

	public float speed_now;
	public bool moveLeft, moveRight;
	public bool applyingBoost, applyingNitro;
	public float UpdatedxPosition;
	public bool MoveAfterHit;
	public bool isDead, isCaught, stopAfterCaught, timerOver;

	public Image healthbar, lefthealthbar;
	public float healthPerHit = 0.1f;
	public cameraViews camScript;

	// Cruising, boost and brake speeds, in units per second, and how fast the car gets to them.
	float cruiseSpeed = 25f, boostSpeed = 40f, brakeSpeed = 5f;
	float acceleration = 8f, brakeRate = 15f, stopRate = 20f;
	float steerSpeed = 5f, slideSpeed = 3.5f;
	bool applyingBrake;
	float groundY, jumpTime;
	float jumpLength = 0.8f, jumpHeight = 1.5f;

	void Awake () {
		// Statics outlive a scene load, so every run starts from here.
		startGame = false;
		gameMode = "Play";
		levelClear = false;
		PlayerPrefs.SetInt ("isGameOver", 0);
	}

	void Update () {
		// The car stands until the lights go green; startManager drives the intro.
		if (!startGame || !gameMode.Equals ("Play") || isDead)
			return;

		if (isCaught) {
			// Arrested or a missed goal: the car slows to a stop, at once on the caught target.
			if (stopAfterCaught)
				speed_now = 0;
			else
				speed_now = Mathf.MoveTowards (speed_now, 0, stopRate * Time.deltaTime);
		} else {
			boostAndBrake ();
			steer ();
		}

		// A ramp jump rises and falls back over jumpLength seconds.
		float y = transform.position.y;
		if (jumpTime > 0) {
			jumpTime = Mathf.Max (0, jumpTime - Time.deltaTime);
			y = groundY + Mathf.Sin (Mathf.PI * jumpTime / jumpLength) * jumpHeight;
		}
		transform.position = new Vector3 (transform.position.x, y, transform.position.z + speed_now * Time.deltaTime);
	}

	void boostAndBrake () {
		// Up on "Vertical" boosts, down brakes; the camera is told of every start and end.
		float v = Input.GetAxis ("Vertical");
		if ((v > 0) != applyingBoost) {
			applyingBoost = v > 0;
			if (applyingBoost)
				camScript.boostCamera ();
			else
				camScript.boostCameraEnd ();
		}
		if ((v < 0) != applyingBrake) {
			applyingBrake = v < 0;
			if (applyingBrake)
				camScript.brakeCamera ();
			else
				camScript.brakeCameraEnd ();
		}

		if (applyingBoost)
			speed_now = Mathf.MoveTowards (speed_now, boostSpeed, acceleration * Time.deltaTime);
		else if (applyingBrake)
			speed_now = Mathf.MoveTowards (speed_now, brakeSpeed, brakeRate * Time.deltaTime);
		else
			speed_now = Mathf.MoveTowards (speed_now, cruiseSpeed, acceleration * Time.deltaTime);
	}

	void steer () {
		float x = transform.position.x;
		if (MoveAfterHit) {
			// A police hit slides the car to UpdatedxPosition; steering waits till it is there.
			UpdatedxPosition = Mathf.Clamp (UpdatedxPosition, -0.8f, 3.4f);
			x = Mathf.MoveTowards (x, UpdatedxPosition, slideSpeed * Time.deltaTime);
			if (x == UpdatedxPosition) {
				MoveAfterHit = false;
				moveLeft = false;
				moveRight = false;
			}
		} else {
			// The same input cameraViews tilts the wheel by: the gamepad stick or the phone tilt.
			float input;
			if (PlayerPrefs.GetInt ("Gamepad") == 1)
				input = Input.GetAxis ("joystickVertical");
			else
				input = Input.acceleration.x;
			// Kept on the road, between the edges policeTargetScript clamps to.
			float newX = Mathf.Clamp (x + input * steerSpeed * Time.deltaTime, -0.8f, 3.4f);
			moveLeft = newX < x;
			moveRight = newX > x;
			x = newX;
		}
		transform.position = new Vector3 (x, transform.position.y, transform.position.z);
	}

	public void rightSideAnimate () {
		transform.GetChild (0).GetComponent<Animation> ().Play ("rightSideAnimation", PlayMode.StopAll);
	}

	public void leftSideAnimate () {
		transform.GetChild (0).GetComponent<Animation> ().Play ("leftSideAnimation", PlayMode.StopAll);
	}

	void OnCollisionEnter (Collision col) {
		if (col.transform.tag.Equals ("cars") && !isDead) {
			// The hit car waits in its group's list, crashed, till the group jumps ahead.
			if (col.transform.root.name.Contains ("two"))
				col.transform.root.GetComponent<resetTrafficTwoWay> ().collidedChild.Add (col.transform);
			else
				col.transform.root.GetComponent<resetTraffic> ().collidedChild.Add (col.transform);
			col.transform.GetChild (0).gameObject.SetActive (false);
			col.transform.GetChild (1).gameObject.SetActive (true);
			crashFtn ();
		}
	}

	void OnTriggerEnter (Collider col) {
		// A ramp's trigger throws the car over it; resetTraffic switches the trigger back on.
		if (col.name.Equals ("target") || col.name.Equals ("target2")) {
			col.enabled = false;
			if (jumpTime <= 0) {
				groundY = transform.position.y;
				jumpTime = jumpLength;
			}
		}
	}

	/// <summary>
	/// Stops the car and offers a revive. Runs once per death; Revive allows the next.
	/// </summary>
	public void crashFtn () {
		if (isDead)
			return;
		isDead = true;
		speed_now = 0;
		gameMode = "Revive";
		PlayerPrefs.SetInt ("isGameOver", 1);
		camScript.gameOverCamera ();
		GUIControl.instance.reviveFtn ();
	}

	public void gameoverFtn () {
		GUIControl.instance.gameOverFtn ();
	}

	public void Revive () {
		isDead = false;
		isCaught = false;
		stopAfterCaught = false;
		timerOver = false;
		lefthealthbar.fillAmount = 1;	// revivalScript refills healthbar
		PlayerPrefs.SetInt ("isGameOver", 0);
		camScript.reviveCamera ();
	}

	/// <summary>
	/// A missed level goal: the caller sets isCaught, so the car brakes to a stop in Update.
	/// </summary>
	public void brakeEffectFtn () {
		PlayerPrefs.SetInt ("isGameOver", 1);
		camScript.brakeCamera ();
	}
}
