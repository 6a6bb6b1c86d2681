/*
 * Runs the arrest countdown and the caught sequence for the police car. policeCarControl calls
 * showWarningFtn while this car is ahead of the player, which starts a chain of warningFtn calls
 * 1.5 seconds apart. The chain counts the "SPEED UP!!!" text down, and if the car is still ahead
 * when the count ends, it marks the player caught and starts the skid effects. LateUpdate then
 * drives the car towards target until OnTriggerEnter sees "caughtTarget". revive restores the
 * text, the pose and the flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class policeCarChase : MonoBehaviour {


    public AudioClip warningSound;
    public ParticleEmitter skid1, skid2;
    public Transform target;
    public GameObject caughtEffect;
    public AnimationClip leftCaught, rightCaught, warningAnim;
    public Transform player;
    public translate playerCarScript;
    public policeCarControl policeCarScript;
    public Transform child;
    public Text warningText;
    public Text leftwarningText;
    /// <summary>
    /// Lets only one countdown chain run at a time. It is cleared when a chain starts and set true
    /// again by revive and by policeCarControl once the car drops behind the player.
    /// </summary>
    public bool warningOnce = false;
    float caughtSpeed, rotateAngle;
    public Color orange;
    /// <summary>
    /// Worked timing: showWarningFtn shows 5 and sets 4. warningFtn then shows 4, 3, 2 and 1 at
    /// 1.5, 3.0, 4.5 and 6.0 seconds, and the arrest comes at 7.5 seconds if the car is still
    /// ahead.
    /// </summary>
    int timer = 4;
	// Use this for initialization
	void Start () {

        warningOnce = true;
	}

    public void revive(){
        player.GetComponent<AudioSource>().Stop();
        caughtEffect.SetActive(false);
        transform.eulerAngles = Vector3.zero;
        child.localPosition = Vector3.zero;
        child.localEulerAngles = Vector3.zero;
        warningText.color = orange;
        leftwarningText.color = orange;
        // Drops any pending warningFtn, so a countdown started before revive cannot arrest the
        // player afterwards.
        CancelInvoke("warningFtn");
        warningText.gameObject.SetActive(false);
        warningText.text = "SPEED UP!!! " + 5;
        leftwarningText.gameObject.SetActive(false);
        leftwarningText.text = "SPEED UP!!! " + 5;
        warningOnce = true;
        timer = 4;
    }

    public void showWarningFtn() {
        if (warningOnce){
            player.GetComponent<AudioSource>().PlayOneShot(warningSound);
            warningText.gameObject.SetActive(true);
            warningText.transform.GetComponent<Animator>().enabled = true;
            warningText.text = "SPEED UP!!! " + 5;
            leftwarningText.gameObject.SetActive(true);
            leftwarningText.transform.GetComponent<Animator>().enabled = true;
            leftwarningText.text = "SPEED UP!!! " + 5;
            timer = 4;
            Invoke("warningFtn", 1.5f);
            warningOnce = false;
        }
        
    }

    IEnumerator rotate() {

        while (true)
        {
            child.transform.localEulerAngles = new Vector3(0, Mathf.Lerp(child.transform.localEulerAngles.y, 60, 30 * Time.deltaTime), 0);
            yield return new WaitForSeconds(0.1f);
        }
    }

    void warningFtn() {

        // The count goes on only while the police car is ahead in z and the level is not cleared.
        // Otherwise the else branch hides the text and resets timer without scheduling another
        // call, which ends the chain. If timer reaches 0 while the player is already dead, neither
        // branch runs and the chain simply stops.
        if (transform.position.z > player.transform.position.z&& !translate.levelClear){
            if (timer>0){
                warningText.transform.GetComponent<Animator>().Play(warningAnim.name, -1, 0f);
                warningText.text = "SPEED UP!!! " + timer;
                leftwarningText.transform.GetComponent<Animator>().Play(warningAnim.name, -1, 0f);
                leftwarningText.text = "SPEED UP!!! " + timer;
                timer--;
                Invoke("warningFtn", 1.5f);
            }
            else if (timer <= 0&&!playerCarScript.isDead)
            {
                warningText.transform.GetComponent<Animator>().Play("arrestedAnim", -1, 0f);
                warningText.color =Color.red;
                warningText.text = "You Got Arrested!!";
                leftwarningText.transform.GetComponent<Animator>().Play("arrestedAnim", -1, 0f);
                leftwarningText.color = Color.red;
                leftwarningText.text = "You Got Arrested!!";
                // Setting isCaught makes policeCarControl.Update stop moving the car. From the
                // next frame on, LateUpdate here pulls it towards target instead.
                playerCarScript.isCaught = true;
                playAnimation();
                playerCarScript.crashFtn();
            }
        }
        else{
            player.GetComponent<AudioSource>().Stop();
            warningText.color = orange;
            warningText.gameObject.SetActive(false);
            warningText.text = "SPEED UP!!! " + 5;
            leftwarningText.color = orange;
            leftwarningText.gameObject.SetActive(false);
            leftwarningText.text = "SPEED UP!!! " + 5;
            timer = 4;
        }

    }

    void OnTriggerEnter(Collider col) {
        // Only the trigger named "caughtTarget", and only during an arrest, ends the approach.
        // stopAfterCaught halts the LateUpdate movement and the skid particles stop.
        if (col.name.Equals("caughtTarget")&&playerCarScript.isCaught){
            playerCarScript.stopAfterCaught = true;
            skid1.emit = false;
            skid2.emit = false;
        }
    }
    void LateUpdate() {

        // The same per-frame step is used both as the move distance and as the LerpAngle fraction.
        // For example, with caughtSpeed 21 at 60 frames per second, the car turns 0.35 of its
        // remaining angle each frame.
        if (playerCarScript.isCaught&&!playerCarScript.stopAfterCaught){
            transform.position = Vector3.MoveTowards(transform.position, target.position, caughtSpeed * Time.deltaTime);
            float step = caughtSpeed * Time.deltaTime;
            child.localEulerAngles = new Vector3(child.localEulerAngles.x, Mathf.LerpAngle(child.localEulerAngles.y, rotateAngle, step), child.localEulerAngles.z); 
        }

    }

    void playAnimation() {

        skid1.emit = true;
        skid2.emit = true;
        caughtEffect.SetActive(true);
        // The literal 01 is just the integer 1, so the catch speed is one unit per second above
        // the player's current speed, for example 20 becomes 21.
        caughtSpeed = playerCarScript.speed_now +01;
        // A car to the right of the player in x turns to -60 degrees, and a car on the left or
        // level with it turns to 60.
        if(transform.position.x>player.position.x){
            rotateAngle = -60;
        }
        else{
            rotateAngle = 60;
        }
        // The delay is the length of rightCaught whichever side was chosen. When it ends,
        // effectOff freezes the police car's wheels through stopRotate.
        Invoke("effectOff", rightCaught.length);
    }

    void effectOff(){

        policeCarScript.stopRotate = true;
    }
}
