/*
 * Moves a helicopter along the world z axis to chase the player car on level 8, speeding up,
 * matching or slowing down depending on how far ahead of the player it is, and firing two weapon
 * launchers while it leads. Update calls adjustSpeed on each frame of play, and adjustSpeed
 * changes speed through flags that timed Invoke callbacks also set and clear. Update then applies
 * the speed with Translate and pins x and y to 0 and 12. The chase begins only when
 * activePoliceCar runs 6 seconds after Start, and revive pulls the helicopter back and re-enables
 * following 5 seconds later. The gamepad preference picks a branch of adjustSpeed that lacks the
 * pause-following check.
 */
using UnityEngine;
using System.Collections;

public class heliControlScript : MonoBehaviour
{
    /// <summary>
    /// Chase target; every distance test compares its z with the helicopter's z.
    /// </summary>
    public Transform player;
    /// <summary>
    /// Supplies speed_now, boost, nitro, steering and caught or dead state, all read each frame.
    /// </summary>
    public translate playerScript;
    float maxSpeed;
    /// <summary>
    /// Forward speed in units per second along world z, applied by Update after adjustSpeed has
    /// changed it.
    /// </summary>
    public float speed = 5;
    /// <summary>
    /// Lets the slowdown mode copy the player's speed only once; rearmed when a boost or nitro lead
    /// schedules resetSpeedFtn.
    /// </summary>
    public bool playerSpeedOnce;
    public bool followPlayer;
    /// <summary>
    /// False while a boost or nitro lead is handled, so resetSpeedFtn is scheduled once per boost;
    /// set true again when neither is active or when the helicopter falls 20 behind.
    /// </summary>
    private bool resetSpeed = true;
    private bool check = true;

    public WeaponLauncher weaponScript;
    public WeaponLauncher weaponScript1;
    /// <summary>
    /// True when fireBullet is not running; keeps adopt_player_speed from starting a second copy.
    /// </summary>
    private bool startFire;
    public GameObject policeCar;
    public GameObject fireSound;
    /// <summary>
    /// While true, the keyboard branch of adjustSpeed only slows down instead of chasing.
    /// </summary>
    bool stopfollow;
    /// <summary>
    /// Allows one stopfollowftn check to be scheduled until startfollowftn rearms it.
    /// </summary>
    bool stopfollowOnce;
    bool gamePadOn;
    /// <summary>
    /// Player speed sampled when the stopfollowftn check is scheduled and compared 3 seconds later.
    /// </summary>
    float playercurrentspeed;
    /// <summary>
    /// When false the helicopter slows and later resyncs to the player; resetSpeedFtn clears it and
    /// resetMatchSpeed restores it.
    /// </summary>
    bool matchSpeed;
    /// <summary>
    /// When true, speed_up accelerates the helicopter on each frame until it gets 50 ahead.
    /// </summary>
    bool shouldAdopt;
    bool movingLeft;
    bool movingRight;
    // Use this for initialization
    void Start()
    {
        stopfollow = false;
        stopfollowOnce = true;
        shouldAdopt = false;
        matchSpeed = true;
        // All three audio sources share the stored sound volume.
        fireSound.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("soundValue");
        transform.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("soundValue");
        policeCar.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("soundValue");
        startFire = true;
        followPlayer = false;
        playerSpeedOnce = true;
        maxSpeed = 50;

        // The helicopter exists only on level 8; on other levels it is deactivated and its chase
        // never starts.
        if (PlayerPrefs.GetInt("levels") != 8)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Invoke("activePoliceCar", 6f);
        }
        // Any stored value other than 1 leaves gamePadOn false.
        if (PlayerPrefs.GetInt("Gamepad") == 1)
        {
            gamePadOn = true;
        }
        else if (PlayerPrefs.GetInt("Gamepad") == 0)
        {
            gamePadOn = false;
        }

    }

    /// <summary>
    /// Runs 3 seconds after the heli passed 50 units ahead. If the player has not slowed since
    /// then, following pauses for 8 seconds; either way the next check is allowed 8 seconds later.
    /// </summary>
    void stopfollowftn()
    {
        if (playerScript.speed_now >= playercurrentspeed)
        {
            stopfollow = true;
        }
        Invoke("startfollowftn", 8f);

    }

    void startfollowftn()
    {
        stopfollow = false;
        stopfollowOnce = true;
    }

    /// <summary>
    /// Starts the chase: shows the police car, turns following on and plays the rotor sound.
    /// </summary>
    void activePoliceCar()
    {
        policeCar.SetActive(true);
        followPlayer = true;
        transform.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Moves the helicopter 50 units back, stops firing and restores the pre-chase flags. At speed
    /// 2 it keeps drifting forward in Update, since adjustSpeed changes nothing while following is
    /// off, until startFollow turns following on again.
    /// </summary>
    public void revive()
    {
        shouldAdopt = true;
        resetSpeed = true;
        fireSound.SetActive(false);
        followPlayer = false;
        speed = 2;
        // fireBullet was started by name, so it can be stopped by name.
        StopCoroutine("fireBullet");
        startFire = true;
        matchSpeed = true;
        transform.eulerAngles = Vector3.zero;
        transform.position -= new Vector3(0, 0, 50);
        Invoke("startFollow", 5f);
    }

    void startFollow()
    {
        followPlayer = true;
    }

    /// <summary>
    /// Plays the turn only while the yaw is under 180 degrees, so repeated calls do not restart it
    /// once the yaw reaches 180 or more. Resetting eulerAngles to zero lets it play again.
    /// </summary>
    void rotateAround()
    {
        if (transform.eulerAngles.y < 180)
        {
            transform.GetComponent<Animation>().Play("heliTurn", PlayMode.StopAll);
        }
    }

    /// <summary>
    /// Runs 5 seconds after a boost lead begins and switches adjustSpeed into slowdown-and-resync
    /// mode.
    /// </summary>
    void resetSpeedFtn()
    {
        matchSpeed = false;
    }

    /// <summary>
    /// Runs 2 seconds after the resync copies the player's speed and ends that mode.
    /// </summary>
    void resetMatchSpeed()
    {
        matchSpeed = true;
    }

    /// <summary>
    /// Called once per play frame from Update. Every 0.5 change here is per frame, not per second,
    /// so the rate follows the frame rate.
    /// </summary>
    void adjustSpeed()
    {
        if (gamePadOn)
        {
            // While following is off nothing changes unless the level is clear.
            if (followPlayer && !translate.levelClear)
            {
                if (shouldAdopt && matchSpeed)
                {
                    speed_up();
                }
                if (playerScript.applyingBoost || playerScript.applyingNitro)
                {
                    // Boost or nitro while already 50 ahead schedules a single resetSpeedFtn, and
                    // resetSpeed blocks rescheduling until the boost ends.
                    if (transform.position.z > player.transform.position.z + 50 && matchSpeed)
                    {
                        if (resetSpeed)
                        {
                            playerSpeedOnce = true;
                            CancelInvoke("resetSpeedFtn");
                            Invoke("resetSpeedFtn", 5f);
                            resetSpeed = false;
                        }
                    }
                }
                if (!playerScript.applyingBoost && !playerScript.applyingNitro)
                {
                    resetSpeed = true;
                }
                // A player speed of exactly 25 passes neither this test nor the one below it, so
                // no turn is triggered at that speed.
                if (playerScript.speed_now > 25 && !playerScript.applyingNitro && matchSpeed)
                {
                    if (transform.position.z < player.transform.position.z - 3)
                    {
                    }
                    else if (transform.position.z > player.transform.position.z + 50)
                    {
                        rotateAround();
                    }
                    // When adopt_player_speed below succeeds it overwrites this cut with the
                    // player's speed, so the slowdown lasts only while the player is steering.
                    if (transform.position.z > player.transform.position.z + 50)
                    {
                        // The >= 1 test lets speed settle between 0.5 and 1. For example, 5 falls
                        // to 0.5 after nine frames.
                        if (speed >= 1)
                        {
                            speed -= 0.5f;
                        }
                    }
                }
                if (playerScript.speed_now < 25 && !playerScript.applyingNitro && matchSpeed)
                {
                    if (transform.position.z < player.transform.position.z - 3)
                    {
                    }
                    else if (transform.position.z > player.transform.position.z + 50)
                    {
                        rotateAround();
                    }
                }
                // Reaching 50 ahead switches off speed_up acceleration.
                if (transform.position.z > player.transform.position.z + 50 && matchSpeed)
                {
                    adopt_player_speed();
                    shouldAdopt = false;
                    matchSpeed = true;
                }
                // Falling 20 behind switches acceleration back on, so the helicopter alternates
                // between catching up and pacing the player.
                if (transform.position.z < player.transform.position.z - 20)
                {
                    shouldAdopt = true;
                    resetSpeed = true;
                }
                // Once the helicopter is less than 5 units ahead, firing stops and rotation is
                // reset to zero.
                if (transform.position.z < player.transform.position.z + 5)
                {
                    StopCoroutine("fireBullet");
                    fireSound.SetActive(false);
                    startFire = true;
                    transform.eulerAngles = Vector3.zero;
                }

                // Slowdown mode: slow down until more than 1 behind, then copy the player's speed
                // once and schedule the end of the mode.
                if (!matchSpeed)
                {
                    if (speed >= 1)
                    {
                        speed -= 0.5f;
                    }
                    if (transform.position.z < player.transform.position.z - 1 && playerSpeedOnce)
                    {
                        CancelInvoke("resetMatchSpeed");
                        Invoke("resetMatchSpeed", 2f);
                        speed = playerScript.speed_now;
                        playerSpeedOnce = false;
                    }
                }
            }
            else if (translate.levelClear)
            {
                // After the level is cleared the helicopter moves back 5 units on each frame.
                transform.position -= new Vector3(0, 0, 5);
            }
        }
        else
        {
            if (followPlayer && !translate.levelClear)
            {
                // Same steps as the gamepad branch, plus the pause that stopfollowftn can start.
                if (!stopfollow)
                {
                    if (shouldAdopt && matchSpeed)
                    {
                        speed_up();
                    }
                    if (playerScript.applyingBoost || playerScript.applyingNitro)
                    {
                        if (transform.position.z > player.transform.position.z + 50 && matchSpeed)
                        {
                            if (resetSpeed)
                            {
                                playerSpeedOnce = true;
                                CancelInvoke("resetSpeedFtn");
                                Invoke("resetSpeedFtn", 5f);
                                resetSpeed = false;
                            }
                        }
                    }
                    if (!playerScript.applyingBoost && !playerScript.applyingNitro)
                    {
                        resetSpeed = true;
                    }
                    if (playerScript.speed_now > 25 && !playerScript.applyingNitro && matchSpeed)
                    {
                        if (transform.position.z < player.transform.position.z - 3)
                        {
                        }
                        else if (transform.position.z > player.transform.position.z + 50)
                        {
                            rotateAround();
                            // One check per lead: the player's speed is sampled now and compared
                            // in stopfollowftn 3 seconds later.
                            if (stopfollowOnce)
                            {
                                stopfollowOnce = false;
                                playercurrentspeed = playerScript.speed_now;
                                CancelInvoke("stopfollowftn");
                                Invoke("stopfollowftn", 3f);
                            }
                        }
                        if (transform.position.z > player.transform.position.z + 50)
                        {
                            if (speed >= 1)
                            {
                                speed -= 0.5f;
                            }
                        }
                    }
                    if (playerScript.speed_now < 25 && !playerScript.applyingNitro && matchSpeed)
                    {
                        if (transform.position.z < player.transform.position.z - 3)
                        {
                        }
                        else if (transform.position.z > player.transform.position.z + 50)
                        {
                            rotateAround();
                        }
                    }
                    if (transform.position.z > player.transform.position.z + 50 && matchSpeed)
                    {
                        adopt_player_speed();
                        shouldAdopt = false;
                        matchSpeed = true;
                    }
                    if (transform.position.z < player.transform.position.z - 20)
                    {
                        shouldAdopt = true;
                        resetSpeed = true;
                    }
                    if (transform.position.z < player.transform.position.z + 5)
                    {
                        StopCoroutine("fireBullet");
                        fireSound.SetActive(false);
                        startFire = true;
                        transform.eulerAngles = Vector3.zero;
                    }

                    if (!matchSpeed)
                    {
                        if (speed >= 1)
                        {
                            speed -= 0.5f;
                        }
                        if (transform.position.z < player.transform.position.z - 1 && playerSpeedOnce)
                        {
                            CancelInvoke("resetMatchSpeed");
                            Invoke("resetMatchSpeed", 2f);
                            speed = playerScript.speed_now;
                            playerSpeedOnce = false;
                        }
                    }
                }
                else
                {
                    // While paused the helicopter only slows. If playerSpeedOnce is still set, it
                    // resyncs to the player's speed once it falls behind.
                    if (speed >= 1)
                    {
                        speed -= 0.5f;
                    }
                    if (transform.position.z < player.transform.position.z - 1 && playerSpeedOnce)
                    {
                        CancelInvoke("resetMatchSpeed");
                        Invoke("resetMatchSpeed", 2f);
                        speed = playerScript.speed_now;
                        playerSpeedOnce = false;
                    }
                }
            }
            else if (translate.levelClear)
            {
                transform.position -= new Vector3(0, 0, 5);
            }
        }
    }
    /// <summary>
    /// Matches the player's speed, sets the static AILook.followPlayer flag and starts firing, but
    /// only while the player is neither steering nor using nitro; otherwise nothing changes this
    /// frame.
    /// </summary>
    void adopt_player_speed()
    {
        if (!playerScript.moveLeft && !playerScript.moveRight && !playerScript.applyingNitro)
        {
            AILook.followPlayer = true;
            speed = playerScript.speed_now;
            if (startFire)
            {
                StartCoroutine("fireBullet");
                startFire = false;
            }
        }
    }

    /// <summary>
    /// Stops the firing loop only if it is running, and lets adopt_player_speed start it again.
    /// </summary>
    void stopFireFtn()
    {
        if (!startFire)
        {
            startFire = true;
            StopCoroutine("fireBullet");
        }
    }

    /// <summary>
    /// After 0.2 seconds, fires both launchers every 0.175 seconds while play is on, the player is
    /// neither caught nor dead and the helicopter is ahead. It loops until stopped by name.
    /// </summary>
    IEnumerator fireBullet()
    {
        yield return new WaitForSeconds(0.2f);
        while (true)
        {
            if (translate.gameMode.Equals("Play") && translate.startGame && !playerScript.isCaught && !playerScript.isDead)
            {
                if (transform.position.z > player.transform.position.z)
                {
                    weaponScript.Shoot();
                    weaponScript1.Shoot();
                }
            }
            yield return new WaitForSeconds(0.175f);
        }
    }
    /// <summary>
    /// Adds 0.5 while under maxSpeed, so a speed that is not a multiple of 0.5 can pass 50; for
    /// example, 49.8 becomes 50.3.
    /// </summary>
    void speed_up()
    {
        if (speed < maxSpeed)
            speed += 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // Movement freezes while not in play or once the player is caught.
        if (translate.gameMode.Equals("Play") && translate.startGame && !playerScript.isCaught)
        {
            adjustSpeed();
            transform.Translate(Vector3.forward * speed * Time.deltaTime, Space.World);
            // Pins x to 0 and height to 12, so only z changes.
            transform.position = new Vector3(0, 12, transform.position.z);
        }
    }
}
