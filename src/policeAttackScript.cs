/*
 * Steers an AI police car that chases the player along z. Each frame in play it spins the wheels,
 * retunes speed in adjustSpeed, drives forward and eases its x toward the target xPosition. Speed
 * is tied to the player's speed_now: the car catches up when more than 3 units behind, copies the
 * player's speed when level or ahead, and drops back after passing before matching again. Timed
 * Invoke calls flip matchSpeed, stopfollow and the fire flags. avoidCar and rampCheck dodges,
 * collision shoves and a level 7 random weave rewrite xPosition; level 7 also fires the weapon,
 * and collisions drain the health bars until the car explodes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class policeAttackScript : MonoBehaviour {

    public bool stopRotate;
    /// <summary>
    /// Forward speed in units per second. Update moves the car by speed times Time.deltaTime, and
    /// rotateTires spins the wheels in proportion.
    /// </summary>
    public float speed = 5f;
    public GameObject explosion;

    /// <summary>
    /// Both bars drop by the same amount on every hit; only healthbar's fill decides the crash.
    /// </summary>
    public Image healthbar, lefthealthbar;

    public Transform wheelFL, wheelFR, wheelRL, wheelRR;

    public Transform player;

    public translate playerScript;
    GameObject target_obj;
    float dist;

    /// <summary>
    /// Target x that Update eases toward each frame. Dodges and shoves only change this target; the
    /// lerp in Update does the actual moving.
    /// </summary>
    float xPosition;
    float maxSpeed;

    /// <summary>
    /// Allows one dodge per settle. It is set when avoidCar picks a new target and cleared by
    /// Update once x is within 0.01 of xPosition.
    /// </summary>
    bool avoidCarOnce;
    bool carHit;


    /// <summary>
    /// Arms the drop-back after the car passes the player. It is disarmed once the drop-back is
    /// scheduled, and re-armed when the player stops boosting or the car falls 10 units behind.
    /// </summary>
    private bool resetSpeed = true;

    /// <summary>
    /// Allows one snap of speed to the player's speed_now. It is cleared on use and set again
    /// whenever a drop-back is armed.
    /// </summary>
    public bool playerSpeedOnce;

    bool playerCarHit;
    /// <summary>
    /// True when no rand call is pending, so changeXposition schedules at most one at a time.
    /// </summary>
    private bool check = true;

    bool isCrashed;


    public bool followPlayer;

    public WeaponLauncher weaponScript;
    /// <summary>
    /// True when fireBullet may be started. adopt_player_speed clears it on starting, and falling
    /// behind sets it again, so only one fireBullet runs at a time.
    /// </summary>
    private bool startFire;
    private bool stopFire;
    /// <summary>
    /// Fraction of a bar each hit removes; at 0.025, about forty hits empty a full bar.
    /// </summary>
    float healthPerHit;
    private bool level7;
    /// <summary>
    /// How far ahead of the player, in z, the car may get before it matches the player's speed and
    /// slows: 0 normally, 5 on level 7.
    /// </summary>
    float frontDistance;
    float frontDistance1;
    /// <summary>
    /// While true (non-gamepad only), the car stops chasing and decelerates. stopfollowftn sets it
    /// and startfollowftn clears it 15 seconds later.
    /// </summary>
    bool stopfollow;
    private bool stopfollowOnce;

    bool gamePadOn;
    /// <summary>
    /// When false, the car is dropping back. It loses 0.5 speed per frame until it is behind the
    /// player, then snaps to the player's speed, and resetMatchSpeed sets this again a second
    /// later.
    /// </summary>
    bool matchSpeed;
    /// <summary>
    /// Set when the car is more than 1 unit behind and cleared when it is ahead, so the speed_up at
    /// the top of adjustSpeed only runs while trailing.
    /// </summary>
    bool shouldAdopt;
    /// <summary>
    /// Player speed recorded when the car draws ahead, which stopfollowftn compares against 3
    /// seconds later.
    /// </summary>
    float playercurrentspeed;

    public Transform[] ramps;
    public Transform[] oneWayRamps;
    public Transform[] twoWaysRamps;
    /// <summary>
    /// Holds the side of the last weave offset. rand flips its sign on each call; starting at 0,
    /// the first pick falls in the negative range.
    /// </summary>
    float val;
    bool avoidRampOnce;

    void Start(){
        stopfollow = false;
        stopfollowOnce = true;
        matchSpeed = true;

        // Level 7 lets the car run 5 units ahead before matching speed, and only on level 7 does
        // it fire and weave.
        if (PlayerPrefs.GetInt ("levels") == 7) {
            level7 = true;
            frontDistance = 5f;
            frontDistance1 = 7f;
        } else {
            level7 = false;
            frontDistance = 0f;
            frontDistance1 = 0.15f;
        }
        healthPerHit = 0.025f;

        stopFire = false;
        startFire = true;

        stopRotate = false;
        xPosition = transform.position.x;
        followPlayer = false;
        avoidCarOnce = false;
        playerSpeedOnce = true;
        playerCarHit = false;
        maxSpeed = 50;
        // The chase begins 5 seconds after start. Until followPlayer is set, adjustSpeed leaves
        // speed at its initial value.
        Invoke ("startFollow", 5f);

        // rampCheck only looks at ramps belonging to the chosen road layout.
        if (PlayerPrefs.GetString ("Way").Equals ("oneWay")) {
            ramps = oneWayRamps;
        } else {
            ramps = twoWaysRamps;
        }

        // gamePadOn picks which of adjustSpeed's two branches runs; only the non-gamepad branch
        // uses the stopfollow pause.
        if (PlayerPrefs.GetInt ("Gamepad") == 1) {
            gamePadOn = true;
        }
        else if (PlayerPrefs.GetInt ("Gamepad") == 0) {
            gamePadOn = false;
        }
    }


    /// <summary>
    /// Restarts the chase after a revive. It stops firing, re-arms the flags, drops speed to 2 and
    /// moves the car 20 units back; following resumes after the same 5 second delay as at start.
    /// </summary>
    public void revive(){
        StopCoroutine ("fireBullet");
        startFire = true;
        matchSpeed = true;
        resetSpeed = true;
        stopRotate = false;
        followPlayer = false;
        speed = 2f;
        transform.position -= new Vector3(0, 0, 20);
        Invoke ("startFollow", 5f);
    }

    void startFollow(){
        followPlayer = true;
    }

    /// <summary>
    /// Runs 1 second after the car passes the player by 1 unit. Clearing matchSpeed starts the
    /// drop-back in adjustSpeed.
    /// </summary>
    void resetSpeedFtn(){
        matchSpeed = false;
    }

    /// <summary>
    /// Runs 3 seconds after the police drew ahead. If the player has not slowed below the speed
    /// recorded then, the police stops tracking them for 15 seconds; either way the next check is
    /// allowed 15 seconds later.
    /// </summary>
    void stopfollowftn(){
        if (playerScript.speed_now >= playercurrentspeed ) {
            stopfollow = true;
        }
        Invoke ("startfollowftn", 15f);
    }

    /// <summary>
    /// Ends the pause and lets the next draw-ahead schedule a new stopfollowftn check.
    /// </summary>
    void startfollowftn(){
        stopfollow = false;
        stopfollowOnce = true;
    }

    /// <summary>
    /// Runs each frame in play, with the same pattern in both branches. When trailing by more than
    /// 3 units, the car takes the player's speed once, then adds 0.15 per frame. When ahead beyond
    /// frontDistance, it matches the player's speed and shaves 0.5. Passing by more than 1 unit
    /// arms a drop-back through resetSpeedFtn. Example: 4 units behind a player at 30 with
    /// playerSpeedOnce set, speed snaps to 30 and reaches 31.5 after ten frames.
    /// </summary>
    void adjustSpeed()
    {        
        if (gamePadOn) {

            if (followPlayer && !translate.levelClear) {

                if (shouldAdopt && matchSpeed) {
                    speed_up();
                }

                // In gamepad mode the drop-back is armed only while the player boosts or uses
                // nitro.
                if (playerScript.applyingBoost || playerScript.applyingNitro) {

                    if (transform.position.z > player.transform.position.z + 1f && matchSpeed) {
                        if (resetSpeed) {
                            playerSpeedOnce = true;
                            CancelInvoke ("resetSpeedFtn");
                            Invoke ("resetSpeedFtn", 1f);
                            resetSpeed = false;
                        }
                    }
                } 
                if (!playerScript.applyingBoost && !playerScript.applyingNitro) {
                    resetSpeed = true;
                }


                if (playerScript.speed_now >= 25 && !playerScript.applyingNitro && matchSpeed ) {
                    if (transform.position.z < player.transform.position.z - 3) {
                        if (playerSpeedOnce) {
                            speed = playerScript.speed_now;
                            playerSpeedOnce = false;
                        }
                        speed_up ();
                    } else if (transform.position.z > player.transform.position.z + frontDistance) {
                        adopt_player_speed ();
                    }
                    // Applied after adopt_player_speed, so the car runs 0.5 under the player and
                    // drifts back toward frontDistance. A later adopt_player_speed in the same
                    // frame can overwrite it.
                    if (transform.position.z > player.transform.position.z + frontDistance && speed >= 1) {
                        speed -= 0.5f;
                    }
                }


                if (!playerCarHit && playerScript.speed_now < 25 && !playerScript.applyingNitro && matchSpeed) {
                    if (transform.position.z < player.transform.position.z - 3) {
                        if (playerSpeedOnce) {
                            speed = playerScript.speed_now;
                            playerSpeedOnce = false;
                        }
                        speed_up ();
                    } else if (transform.position.z > player.transform.position.z + frontDistance) {
                        adopt_player_speed ();
                    }
                    // Falling more than 1 unit behind stops the level 7 fire and re-arms
                    // startFire, so the next speed match starts it again.
                    if (transform.position.z < player.transform.position.z - 1)
                    {
                        if (level7) {
                            StopCoroutine ("fireBullet");
                        }
                        startFire = true;
                    }
                }

                if (transform.position.z > player.transform.position.z + frontDistance && matchSpeed) {
                    adopt_player_speed ();
                    shouldAdopt = false;
                    matchSpeed = true;
                }

                if (transform.position.z < player.transform.position.z - 1) {
                    if (level7) {
                        StopCoroutine ("fireBullet");
                    }
                    startFire = true;
                    shouldAdopt = true;
                }

                // Far behind, the drop-back is re-armed even if the player is still boosting.
                if (transform.position.z < player.transform.position.z - 10) {
                    resetSpeed = true;
                }

                // Drop-back example: from 20, losing 0.5 per frame reaches 0.5 after 39 frames,
                // where the speed >= 1 check stops it.
                if (!matchSpeed) {
                    if (speed >= 1) {
                        speed -= 0.5f;
                    }
                    // Once the car is behind, speed snaps to the player's and matchSpeed returns
                    // after 1 second. CancelInvoke keeps only one resetMatchSpeed pending.
                    if (transform.position.z < player.transform.position.z - 1 && playerSpeedOnce) {
                        CancelInvoke ("resetMatchSpeed");
                        Invoke ("resetMatchSpeed", 1f);
                        speed = playerScript.speed_now;
                        playerSpeedOnce = false;
                    }
                }
            }
            else if(translate.levelClear){
                // After the level is cleared, the car falls back 5 units every frame and leaves
                // the chase.
                transform.position -= new Vector3(0,0, 5f);  
                   
            }

        }
        else{

            if (followPlayer && !translate.levelClear) {

                if(!stopfollow){

                    if (shouldAdopt && matchSpeed) {
                        speed_up();
                    }

                    // Non-gamepad mode arms the drop-back whenever the car passes the player by 1
                    // unit, with or without boost.
                    if (transform.position.z > player.transform.position.z + 1f && matchSpeed) {
                        if (resetSpeed) {
                            playerSpeedOnce = true;
                            CancelInvoke ("resetSpeedFtn");
                            Invoke ("resetSpeedFtn", 1f);
                            resetSpeed = false;
                        }
                    } 
                    else if (!playerScript.applyingBoost && !playerScript.applyingNitro) {
                        resetSpeed = true;
                    }


                    if (playerScript.speed_now >= 25 && !playerScript.applyingNitro && matchSpeed) {
                        if (transform.position.z < player.transform.position.z - 3) {
                            if (playerSpeedOnce) {
                                speed = playerScript.speed_now;
                                playerSpeedOnce = false;
                            }
                            speed_up ();
                        } else if (transform.position.z > player.transform.position.z + frontDistance) {
                            adopt_player_speed ();
                            // The first draw-ahead records the player's speed and schedules
                            // stopfollowftn for 3 seconds later. stopfollowOnce stays false until
                            // startfollowftn runs, so no second check is queued meanwhile.
                            if(stopfollowOnce){
                                stopfollowOnce = false;
                                playercurrentspeed = playerScript.speed_now;
                                CancelInvoke ("stopfollowftn");
                                Invoke ("stopfollowftn", 3f);
                            }
                        }
                        if (transform.position.z > player.transform.position.z + frontDistance && speed >= 1) {
                            speed -= 0.5f;
                        }
                    }


                    if (!playerCarHit && playerScript.speed_now < 25 && matchSpeed) {
                        if (transform.position.z < player.transform.position.z - 3) {
                            if (playerSpeedOnce) {
                                speed = playerScript.speed_now;
                                playerSpeedOnce = false;
                            }
                            speed_up ();
                        } else if (transform.position.z > player.transform.position.z + frontDistance) {
                            adopt_player_speed ();
                            if(stopfollowOnce){
                                stopfollowOnce = false;
                                playercurrentspeed = playerScript.speed_now;
                                CancelInvoke ("stopfollowftn");
                                Invoke ("stopfollowftn", 3f);
                            }
                        }
                        if (transform.position.z < player.transform.position.z - 1)
                        {
							if (level7) {
								StopCoroutine ("fireBullet");
							}
                            startFire = true;
                        }
                    }                

                    if (transform.position.z > player.transform.position.z + frontDistance && matchSpeed) {
                        adopt_player_speed ();
                        if(stopfollowOnce){
                            stopfollowOnce = false;
                            playercurrentspeed = playerScript.speed_now;
                            CancelInvoke ("stopfollowftn");
                            Invoke ("stopfollowftn", 3f);
                        }
                        shouldAdopt = false;
                        matchSpeed = true;
                    }

                    if (transform.position.z < player.transform.position.z - 1) {
						if (level7) {
							StopCoroutine ("fireBullet");
						}
                        startFire = true;
                        shouldAdopt = true;
                    }

                    if (transform.position.z < player.transform.position.z - 10) {
                        resetSpeed = true;
                    }

                    if (!matchSpeed) {
                        if (speed >= 1) {
                            speed -= 0.5f;
                        }
                        if (transform.position.z < player.transform.position.z - 1 && playerSpeedOnce) {
                            CancelInvoke ("resetMatchSpeed");
                            Invoke ("resetMatchSpeed", 1f);
                            speed = playerScript.speed_now;
                            playerSpeedOnce = false;
                        }
                    }
                }
                else{
                    // During the pause the car only decelerates. Once it falls behind, it snaps to
                    // the player's speed as in a drop-back.
                    if (speed >= 1) {
                        speed -= 0.5f;
                    }

                    if (transform.position.z < player.transform.position.z - 1) {

						if (level7) {
							StopCoroutine ("fireBullet");
						}
                        startFire = true;
                        shouldAdopt = true;
                    }

                    if (transform.position.z < player.transform.position.z - 10) {
                        resetSpeed = true;
                    }

                    if (transform.position.z < player.transform.position.z - 1 && playerSpeedOnce) {
                        CancelInvoke ("resetMatchSpeed");
                        Invoke ("resetMatchSpeed", 1f);
                        speed = playerScript.speed_now;
                        playerSpeedOnce = false;
                    }

                }
            }
            else if(translate.levelClear){
                transform.position -= new Vector3(0,0, 5f);

            }
        }
    }

    /// <summary>
    /// Ends a drop-back 1 second after the speed snap.
    /// </summary>
    void resetMatchSpeed(){
        matchSpeed = true;
    }

    /// <summary>
    /// Called from each adopt_player_speed that matches speed. On level 7 it schedules rand 3
    /// seconds later unless one is already pending.
    /// </summary>
    void changeXposition()
	{
		if (level7) {
			if (check) {
				Invoke ("rand", 3);
			}
			check = false;
		}
    }

    /// <summary>
    /// Alternates the weave target: when val &lt; 0 it picks a new val in [0.02, 1], otherwise in
    /// [-1, 0], and uses it as xPosition. It is skipped while a ramp dodge is unsettled, but check
    /// is still reset so the next call can be scheduled.
    /// </summary>
    void rand(){
        if (!avoidRampOnce)
		{
            if (val <0)
            {
                val = UnityEngine.Random.Range(0.02f, 1f);
            }
            else
            {
                val = UnityEngine.Random.Range(-1f, 0f);
            }
            xPosition =val ;
        }
        check = true;
    }

    /// <summary>
    /// Copies the player's speed only when the player is not steering, the car is not recovering
    /// from a hit and no nitro is active; otherwise speed is left unchanged. It also sets the
    /// static AILook.followPlayer and, on level 7, starts firing once.
    /// </summary>
    void adopt_player_speed()
    {
       
        if(!playerScript.moveLeft && !playerScript.moveRight && !carHit && !playerScript.applyingNitro)
        {
            AILook.followPlayer = true;
            speed = playerScript.speed_now;
            if (startFire)
            {
				if (level7) {
					StartCoroutine ("fireBullet");
				}
                startFire = false;
            }
			changeXposition();
        }
        
    }

    /// <summary>
    /// stopFireFtn and startFireFtn schedule each other, giving 5 seconds of fire and then 5 of
    /// rest. CancelInvoke keeps only one pending call of each.
    /// </summary>
    void stopFireFtn()
    {
        if (!startFire)
		{
            startFire = true;
            StopCoroutine("fireBullet");
            CancelInvoke("startFireFtn");
            Invoke("startFireFtn", 5f);
        }
    }

    void startFireFtn()
    {
        if (startFire)
		{
            stopFire = true;
            StartCoroutine("fireBullet");
            startFire = false;
            CancelInvoke("stopFireFtn");
            Invoke("stopFireFtn",5f);
        }
    }

    /// <summary>
    /// Loops until StopCoroutine("fireBullet"), which only stops it because it is started by name.
    /// After 0.2 s it shoots every 0.175 s, about 5.7 shots a second, but only while the game is in
    /// play, this car is intact and the player is not caught.
    /// </summary>
    IEnumerator fireBullet()
	{
		yield return new WaitForSeconds (0.2f);
        while (true)
        {
            if (translate.gameMode.Equals ("Play") && !isCrashed && translate.startGame && !playerScript.isCaught)
            {
                weaponScript.Shoot();
            }
            yield return new WaitForSeconds(0.175f);
        }
    }

    /// <summary>
    /// Adds 0.15 per call while below maxSpeed (50). The check comes before the add, so speed can
    /// end up to 0.15 above 50.
    /// </summary>
    void speed_up()
    {
        if(speed < maxSpeed)
		speed += 0.15f;
    }

    void Update()
    {
        // Nothing moves unless the game is in play and started, this car has not crashed and the
        // player is not caught.
        if(translate.gameMode.Equals("Play") && !isCrashed && translate.startGame && !playerScript.isCaught)
        {
            rotateTires();
            adjustSpeed();
            transform.Translate(transform.forward * speed * Time.deltaTime);

            // Closes a quarter of the x gap each frame. A gap of 1 shrinks to 0.75, then 0.56, and
            // is under 0.01 after 17 frames, which re-enables dodging.
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, xPosition, 0.25f), transform.position.y,transform.position.z);

            if (transform.position.x - xPosition < 0.01f)
            {
                if(transform.position.x - xPosition > -0.01f)
                {
                    avoidCarOnce = false;
                    avoidRampOnce = false;

                }
            }             
            // Nearest car ahead; when there is none, no dodge is tried.
            target_obj = GetTarget();
            if(target_obj!= null)
            avoidCar();     

            rampCheck();
        }
    }

    /// <summary>
    /// Within 45 units, moves the target 0.65 to the side of the car. A car up to 0.65 lower in x
    /// sends the target to car x + 0.65, and a car up to 0.65 higher sends it to car x - 0.65, each
    /// only if the current target stays inside -1.275 to 3.9. Example: police at x 1.0 and traffic
    /// at 0.7 give a target of 1.35.
    /// </summary>
    void avoidCar()
    {
        dist = Vector3.Distance(target_obj.transform.position, transform.position);
        if (dist > 0f && dist <= 45f && !avoidCarOnce)
        {
            avoidCarOnce = true;
            
            //for cars moving to the right hand side of police
            if (transform.position.x - target_obj.transform.position.x <= 0.65f && transform.position.x - target_obj.transform.position.x >= 0f)
            {
                if (xPosition + 0.65f < 3.9f)
                {
                    xPosition = target_obj.transform.position.x + 0.65f;
                }
               
            }
            //for cars moving to the left hand side of police
            else if (transform.position.x - target_obj.transform.position.x < 0f)
            {
                if (transform.position.x - target_obj.transform.position.x >= -0.65f  && xPosition - 0.65f > -1.275f)
                {
                    xPosition = target_obj.transform.position.x - 0.65f;
                }
            }

        }

        
        
    }

    /// <summary>
    /// Each wheel turns 200 × speed degrees per second about its x axis; stopRotate freezes them.
    /// </summary>
    void rotateTires()
    {
        if(!stopRotate)
        {
            wheelFL.Rotate(200*speed*Time.deltaTime, 0, 0);
            wheelFR.Rotate(200 * speed * Time.deltaTime, 0, 0);
            wheelRR.Rotate(200*speed*Time.deltaTime, 0, 0);
            wheelRL.Rotate(200 * speed * Time.deltaTime, 0, 0);

        }
    }

    /// <summary>
    /// Hitting traffic or another police car costs 5 speed and health. Hitting the player counts a
    /// collision and shoves the player, and speed becomes the player's speed minus 3 before the
    /// staged slowdown. All hits are ignored once the player is caught. carHit blocks
    /// adopt_player_speed until a later resetBool.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (!playerScript.isCaught)
        {
            if (col.transform.tag.Equals("cars"))
            {
                carHit = true;
                speed -= 5f;
                carHitFtn(col.transform);
            }
            if (col.transform.tag.Equals("PoliceCar"))
            {
                carHit = true;
                speed -= 5f;
                policeCarHitFtn(col.transform);
            }
            if (col.transform.tag.Equals("Player"))
            {
                scoreScript.noOfCollisions += 1;
                playerCarHit = true;
                speed = playerScript.speed_now;
                speed -= 3f;

                StartCoroutine("reduceSpeedOnPlayerHit");
                carHit = true;
                collisionEffect(col.transform);
            }
        }
    }


    /// <summary>
    /// Takes off eight steps of 1, the first at once and the rest 0.25 s apart. With the player at
    /// 30, speed goes 27, then 26, then down to 19 after 1.75 s, not counting adjustSpeed's own
    /// changes. playerCarHit clears after the last step, which keeps the under-25 catch-up branch
    /// idle until then.
    /// </summary>
    IEnumerator reduceSpeedOnPlayerHit(){
        speed -= 1;
        yield return new WaitForSeconds(0.25f);
        speed -= 1;
        yield return new WaitForSeconds(0.25f);
        speed -= 1;
        yield return new WaitForSeconds(0.25f);
        speed -= 1;
        yield return new WaitForSeconds(0.25f);
        speed -= 1;
        yield return new WaitForSeconds(0.25f);
        speed -= 1;
        yield return new WaitForSeconds(0.25f);
        speed -= 1;
        yield return new WaitForSeconds(0.25f);
        speed -= 1;
        playerCarHit = false;
        yield return new WaitForSeconds(0.25f);

    }


    /// <summary>
    /// If the player still has health, the player's target x is shifted 0.7 and the car steers 0.7
    /// the other way; otherwise the player crashes. Either way, a player above 12 loses 5 speed.
    /// This car's bars then lose healthPerHit, or if already empty the car is marked crashed and
    /// explodes.
    /// </summary>
    public void collisionEffect(Transform col){
        if (playerScript.healthbar.fillAmount > 0f) {
            // The side is judged from the player's root x, while the edge limits 3.1 and 0.5 use
            // its first child's x, so near an edge the shove reverses.
            if(transform.position.x - col.transform.root.position.x <= 0f) {
                //move the player to the right
                if(col.transform.root.GetChild(0).position.x <= 3.1f ) {
                    movePlayerLeft(col.transform.root);
                }
                else{
                    movePlayerRight(col.transform.root);
                }
            } else if(transform.position.x - col.transform.root.position.x > 0f){
                //move the player to the left
                if(col.transform.root.GetChild(0).position.x >= 0.5f ){
                    movePlayerRight(col.transform.root);
                }
                else{
                    movePlayerLeft(col.transform.root);
                }

            }

            playerScript.MoveAfterHit = true;

            if(playerScript.speed_now > 12f)
                playerScript.speed_now -= 5f;

        } else {
            playerScript.crashFtn ();
            if(playerScript.speed_now > 12f)
                playerScript.speed_now -= 5f;
        }


        if (healthbar.fillAmount > 0f)
        {
            healthbar.fillAmount -= healthPerHit;
            lefthealthbar.fillAmount -= healthPerHit;
        }
        else
        {
            isCrashed = true;
            explosion.SetActive(true);
        }


    }

    /// <summary>
    /// Moves the player's target to its root x + 0.7 and plays the player's rightSideAnimate, while
    /// this car aims 0.7 lower in x. If that target would go below -1.275, the car drops 1 unit
    /// back in z instead.
    /// </summary>
    void movePlayerLeft(Transform playerRoot){

        playerScript.UpdatedxPosition =  playerRoot.position.x + 0.7f;

        transform.GetChild (0).GetComponent<Animation> ().Play ("leftSideAnimation", PlayMode.StopAll);
        Invoke ("resetBool", 0.5f);

        playerScript.rightSideAnimate ();
        playerScript.moveRight = true;


        if (transform.position.x - 0.7f >= -1.275f) {
            xPosition = transform.position.x - 0.7f;
        } else {
            transform.position -= new Vector3 (0, 0, 1);
        }

    }

    /// <summary>
    /// Mirror of movePlayerLeft: the player's target goes to its root x - 0.7 with leftSideAnimate,
    /// and the car aims 0.7 higher if that stays within 3.9, otherwise it drops 1 unit back.
    /// </summary>
    void movePlayerRight(Transform playerRoot){
        
        playerScript.UpdatedxPosition = playerRoot.position.x - 0.7f;

        transform.GetChild (0).GetComponent<Animation> ().Play ("rightSideAnimation", PlayMode.StopAll);
        playerScript.leftSideAnimate ();

        Invoke ("resetBool", 0.5f);

        playerScript.moveLeft = true;

        if (transform.position.x + 0.7f <= 3.9f) {
            xPosition = transform.position.x + 0.7f;
        } else {
            transform.position -= new Vector3 (0, 0, 1);
        }

    }
    /// <summary>
    /// Adds the hit car to its traffic root's collidedChild list (resetTrafficTwoWay when the root
    /// name contains "two", else resetTraffic), swaps child 0 for child 1 and side-steps this car.
    /// With the bar empty, the car crashes instead.
    /// </summary>
    void carHitFtn(Transform col)
    {
        if (healthbar.fillAmount > 0f)
        {
            healthbar.fillAmount -= healthPerHit;
            lefthealthbar.fillAmount -= healthPerHit;
            if (col.transform.root.name.Contains("two")) {
                col.transform.root.GetComponent<resetTrafficTwoWay> ().collidedChild.Add(col);
            } else {
                col.transform.root.GetComponent<resetTraffic> ().collidedChild.Add(col);
            }
            col.GetChild(0).gameObject.SetActive(false);
            col.GetChild(1).gameObject.SetActive(true);


            if(transform.position.x - col.transform.position.x <= 0f) {
                // Near the edges, x above 3.1 or below 0.5 reverses the side-step direction.
                if (transform.position.x <= 3.1f) {
                    moveLeft(col.GetChild(1));
                } else {
                    moveRight(col.GetChild(1));
                }
            } else if (transform.position.x - col.transform.position.x > 0f) {
                if (transform.position.x >= 0.5f) {
                    moveRight(col.GetChild(1));
                } else {
                    moveLeft(col.GetChild(1));
                }
            }
        }
        else
        {
            isCrashed = true;
            explosion.SetActive(true);
        }

    }


    void policeCarHitFtn(Transform col){
        if (healthbar.fillAmount > 0f)
        {
            healthbar.fillAmount -= healthPerHit;
            lefthealthbar.fillAmount -= healthPerHit;
                      
        }
        else
        {
            isCrashed = true;
            explosion.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the target 0.7 higher in x and plays "collidedCarLeft" on the hit car; moveRight goes
    /// 0.7 lower with "collidedVan". Both clear carHit after 0.5 s.
    /// </summary>
    void moveLeft(Transform collidedObject)
    {
        xPosition = transform.position.x + 0.7f;
        collidedObject.GetComponent<Animation>().Play("collidedCarLeft", PlayMode.StopAll);
        transform.GetChild(0).GetComponent<Animation>().Play("leftSideAnimation", PlayMode.StopAll);
        Invoke("resetBool", 0.5f);
    }

    void moveRight(Transform collidedObject)
    {
        collidedObject.GetComponent<Animation>().Play("collidedVan", PlayMode.StopAll);  
       
        xPosition = transform.position.x - 0.7f;
        transform.GetChild(0).GetComponent<Animation>().Play("rightSideAnimation", PlayMode.StopAll);
        Invoke("resetBool",0.5f);
    }

    void resetBool()
    {
        carHit = false;
    }

    /// <summary>
    /// Compares squared distances, so no square root is needed; only objects tagged "cars" that are
    /// ahead in z count.
    /// </summary>
    GameObject GetTarget()
    {
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("cars");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (GameObject go in gos)
        {
            Vector3 diff = go.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance)
            {
                if (go.transform.position.z > gameObject.transform.position.z)
                {
                    closest = go;
                    distance = curDistance;
                }
            }
        }
        return closest;
    }
	/// <summary>
	/// Works like avoidCar but on the ramps array. A dodge whose current target would cross 3.9 or
	/// -1.275 goes to the ramp's other side instead of being dropped.
	/// </summary>
	void rampCheck()
	{
        Transform target_obj = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;
        foreach (Transform go in ramps)
        {
            Vector3 diff = go.position - position;
            float curDistance = diff.sqrMagnitude;

            if (curDistance < distance)
            {
                if (go.position.z > transform.position.z)
                {
                    target_obj = go;
                    distance = curDistance;
                }
            }
        }
        if (target_obj != null)
        {
            dist = Vector3.Distance(target_obj.transform.position, transform.position);
            if (dist > 0f && dist <= 45f && !avoidRampOnce)
            {
                avoidRampOnce = true;

                //for ramps on the right hand side of police
                if (transform.position.x - target_obj.transform.position.x <= 0.65f && transform.position.x - target_obj.transform.position.x >= 0f)
                {
                    if (xPosition + 0.65f < 3.9f)
                    {
                        xPosition = target_obj.transform.position.x + 0.65f;
                    }
                    else
                    {
                        xPosition = target_obj.transform.position.x - 0.65f;

                    }

                }
                //for ramps on the left hand side of police
                else if (transform.position.x - target_obj.transform.position.x < 0f)
                {
                    if (transform.position.x - target_obj.transform.position.x >= -0.65f)
                    {
                        if (xPosition - 0.65f > -1.275f)
                        {
                            xPosition = target_obj.transform.position.x - 0.65f;
                        }
                        else { 
                            xPosition = target_obj.transform.position.x + 0.65f;
                        }

                    }
                }

            }
        }
    }
}
