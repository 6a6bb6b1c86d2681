/*
 * Cycles a camera rig through four animated views and plays the crash clip that matches the shown
 * view on game over. counter holds the next view to apply, so the shown view is the one before it.
 * Boost and brake calls set flags, and boostAndBrakeCamera turns them into a slow z slide of
 * childCam each frame. The fourth view hides the Player layer after its clip ends and shows
 * tilting dashboard images.
 */
using UnityEngine;
using UnityEngine.UI;

public class cameraViews : MonoBehaviour {

	/// <summary>
	/// Next view index, 0 to 3. changeCamViews applies this view and then advances the index.
	/// </summary>
	private int counter;
	private int totalViews;
	public AnimationClip animation3;
	public AnimationClip animation4;
	public AnimationClip animation5;
	public AnimationClip animation6;

	public Image dashBoardView;
	public Image steeringWheel;

	public Image leftdashBoardView;
	public Image leftsteeringWheel;
	bool boostStart;
	bool boostEnd;
	bool brakeStart;
	bool brakeEnd;
	public AnimationClip boostAnim;
	public AnimationClip boostAnimEnd;
	float boostValue;
	float brakeValue;
	public carSwitchScript carSwitch;

	public AnimationClip animation3Crash;
	public AnimationClip animation4Crash;
	public AnimationClip animation5Crash;
	public AnimationClip animation6Crash;

	public AnimationClip levelClearAnim;

	private float tiltAngle;

	public translate playerCarScript;
	public SmoothFollowCSharp camFollow;
	void Start () {
		// Starting at 1 makes the first changeCamViews call play animation4.
		counter = 1;
		totalViews = 4;
	}

	public GameObject sideCam;

	public void levelClearCamFtn()
	{
		// Applying view 0 resets the flags and follow settings and leaves counter at 1, then the
		// level-clear clip replaces animation3.
		counter = 0;
		changeCamViews ();
		childCam.GetComponent<Animation>().Play(levelClearAnim.name, PlayMode.StopAll);
	}

	public void reviveCamera()
		{
		// Applies view 0, leaving counter at 1, then zeroes childCam's local position and
		// rotation.
		counter = 0;
		changeCamViews ();
		childCam.localPosition = Vector3.zero;
		childCam.localEulerAngles = Vector3.zero;
	}
	public void boostCamera (){
		// Only counter 1 or 2 accept a boost, which is while the animation3 or animation4 view is
		// shown.
		if (counter == 1 || counter == 2) {
			boostStart = true;
			boostEnd = false;
			brakeStart = false;
			brakeEnd = false;
			if (counter == 1) {
					boostValue = -0.097f;
				} else if (counter == 2) {
					boostValue = -0.650f;
				}

			}
		}

	public void brakeCamera (){
		if (counter == 1 || counter == 2) {
			boostStart = false;
			boostEnd = false;
			brakeStart = true;
			brakeEnd = false;
			if (counter == 1) {
				brakeValue = 0.097f;
			} else if (counter == 2) {
				// In the animation4 view this target lies ahead of the -0.5038385 rest z, so
				// braking still moves the camera forward.
				brakeValue = -0.380f;
			}
		}
	}

	void Update(){
		boostAndBrakeCamera ();
		// Counter 0 means the animation6 view is shown, and only there are the dashboard images
		// tilted.
		if (counter == 0) {
			if (!playerCarScript.isDead) {

				if (!Application.isEditor) {
					if (PlayerPrefs.GetInt("Gamepad") == 1) {
						// Tilt is the input times 10. An accelerometer x of 0.5 gives a wheel
						// angle of -5 and a dashboard angle of about 0.77 degrees.
						tiltAngle = Input.GetAxis ("joystickVertical") * 10;
					} else {
						tiltAngle = Input.acceleration.x * 10;
					}
					dashBoardView.transform.localEulerAngles = new Vector3 (0, 0, tiltAngle / 6.5f);
					steeringWheel.rectTransform.localEulerAngles = new Vector3 (0, 0, -tiltAngle);

					leftdashBoardView.transform.localEulerAngles = new Vector3 (0, 0, tiltAngle / 6.5f);
					leftsteeringWheel.rectTransform.localEulerAngles = new Vector3 (0, 0, -tiltAngle);
				} else {
					// In the editor, a full Horizontal axis of 1 gives a tilt of 7.5 and a
					// dashboard angle of about 1.67 degrees.
					tiltAngle = Input.GetAxis ("Horizontal") * 7.5f;
					dashBoardView.transform.localEulerAngles = new Vector3 (0, 0, tiltAngle / 4.5f);
					steeringWheel.rectTransform.localEulerAngles = new Vector3 (0, 0, -tiltAngle);

					leftdashBoardView.transform.localEulerAngles = new Vector3 (0, 0, tiltAngle / 4.5f);
					leftsteeringWheel.rectTransform.localEulerAngles = new Vector3 (0, 0, -tiltAngle);
				}

			}
		}
	}

	/// <summary>
	/// Moves childCam along z at 0.1 units per second toward the active flag's target until it
	/// reaches or passes it. A boost in the animation3 view from z 0 to -0.097 takes about a
	/// second.
	/// </summary>
	void boostAndBrakeCamera(){
		if (!playerCarScript.isDead) {
			if (boostStart) {
				if (childCam.transform.localPosition.z > boostValue) {
					childCam.transform.localPosition -= new Vector3 (0, 0, 0.1f * Time.deltaTime);
				}
			} else if (brakeStart) {
				if (childCam.transform.localPosition.z < brakeValue) {
					childCam.transform.localPosition += new Vector3 (0, 0, 0.1f * Time.deltaTime);
				}
			} else if (boostEnd) {
				// Ending returns to a rest z of 0 for counter 1 and -0.5038385 for any other
				// counter.
				if (counter == 1) {
					if (childCam.transform.localPosition.z < 0) {
						childCam.transform.localPosition += new Vector3 (0, 0, 0.1f * Time.deltaTime);
					}
				} else {
					if (childCam.transform.localPosition.z < -0.5038385f) {
						childCam.transform.localPosition += new Vector3 (0, 0, 0.1f * Time.deltaTime);
					}
				}

			} else if (brakeEnd) {
				if (counter == 1) {
					if (childCam.transform.localPosition.z > 0) {
						childCam.transform.localPosition -= new Vector3 (0, 0, 0.1f * Time.deltaTime);
					}
				} else {
					if (childCam.transform.localPosition.z > -0.5038385f) {
						childCam.transform.localPosition -= new Vector3 (0, 0, 0.1f * Time.deltaTime);
					}
				}
			}
		}
	}
	public void boostCameraEnd (){
		if (counter == 1 || counter == 2) {
			// Clearing boostStart lets the boostEnd branch ease the camera back.
			boostEnd = true;
			boostStart = false;
		}
	}

	public void brakeCameraEnd (){
		if (counter == 1 || counter == 2) {
			brakeEnd = true;
			brakeStart = false;
		}
	}

	/// <summary>
	/// Restores all-layer culling and the player car, then plays the crash clip for the shown view.
	/// counter is left unchanged.
	/// </summary>
	public void gameOverCamera(){
		carSwitch.playerCar.SetActive(true);
		sideCam.SetActive (false);
		dashBoardView.gameObject.SetActive(false);
		leftdashBoardView.gameObject.SetActive(false);
		leftCam.GetComponent<Camera>().cullingMask = everythingCullingMask;
		rightCam.GetComponent<Camera>().cullingMask = everythingCullingMask;
		CancelInvoke ("test");

		if (counter == 0) {
			brakeEnd = false;
			brakeStart = false;
			boostEnd = false;
			boostStart = false;
			childCam.GetComponent<Animation>().Play(animation6Crash.name, PlayMode.StopAll);
		} else if (counter == 1) {
			brakeEnd = false;
			brakeStart = false;
			boostEnd = false;
			boostStart = false;
			childCam.GetComponent<Animation>().Play(animation3Crash.name, PlayMode.StopAll);
		} else if (counter == 2) {
			brakeEnd = false;
			brakeStart = false;
			boostEnd = false;
			boostStart = false;
			childCam.GetComponent<Animation>().Play(animation4Crash.name, PlayMode.StopAll);
		} else if (counter == 3) {
			brakeEnd = false;
			brakeStart = false;
			boostEnd = false;
			boostStart = false;
			childCam.GetComponent<Animation>().Play(animation5Crash.name, PlayMode.StopAll);
		}
	}
	public void changeCamViews(){
		if (!playerCarScript.isDead) {
			// Each view but animation6 undoes what test set up and cancels a pending test call.
			if (counter != 3) {
				sideCam.SetActive (false);
				leftCam.GetComponent<Camera>().cullingMask = everythingCullingMask;
				rightCam.GetComponent<Camera>().cullingMask = everythingCullingMask;
				CancelInvoke ("test");
				carSwitch.playerCar.SetActive(true);
				dashBoardView.gameObject.SetActive(false);
				leftdashBoardView.gameObject.SetActive(false);
			}


			if (counter == 0) {
				brakeEnd = false;
				brakeStart = false;
				boostEnd = false;
				boostStart = false;
				childCam.GetComponent<Animation>().Play(animation3.name, PlayMode.StopAll);
				camFollow.freezeXPosition = false;
				
			} else if (counter == 1) {
				brakeEnd = false;
				brakeStart = false;
				boostEnd = false;
				boostStart = false;
				childCam.GetComponent<Animation>().Play(animation4.name, PlayMode.StopAll);
				camFollow.freezeXPosition = true;
			} else if (counter == 2) {
				brakeEnd = false;
				brakeStart = false;
				boostEnd = false;
				boostStart = false;
				childCam.GetComponent<Animation>().Play(animation5.name, PlayMode.StopAll);
				camFollow.freezeXPosition = false;
			} else if (counter == 3) {
				brakeEnd = false;
				brakeStart = false;
				boostEnd = false;
				boostStart = false;
				childCam.GetComponent<Animation>().Play(animation6.name, PlayMode.StopAll);
				// test runs only after the animation6 clip has finished.
				Invoke ("test", animation6.length);
				camFollow.freezeXPosition = false;
			}
			counter++;
			
			// totalViews is 4, so counter 3 advances to 4 and wraps to 0.
			if (counter >= totalViews) {
				counter = 0;
			}
		}
	}

	/// <summary>
	/// -1 sets every bit, so the mask includes all layers.
	/// </summary>
	private LayerMask everythingCullingMask = -1;

	void test(){
		
		// Clears only the Player layer bit and keeps the rest of each camera's mask.
		leftCam.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Player"));
		rightCam.GetComponent<Camera>().cullingMask &= ~(1 << LayerMask.NameToLayer("Player"));
		sideCam.SetActive (true);
		dashBoardView.gameObject.SetActive(true);
		leftdashBoardView.gameObject.SetActive(true);
	}

	public Transform childCam;
	public Transform leftCam;
	public Transform rightCam;

}
