/*
 * Drives the police car that chases the player along z. Each Update in Play mode, adjustSpeed sets
 * speed from the gap to the player, the car moves forward, and its x eases towards xPosition.
 * xPosition is a lane target that avoidCar and rampCheck shift sideways around the nearest traffic
 * car or ramp ahead. Hits from traffic or the player cut speed, drain health bars and push the
 * cars apart in x, and an empty bar of this car's own marks it crashed and shows the explosion. It
 * starts and re-arms the countdown in policeCarChase through showWarningFtn and warningOnce.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class policeCarControl : MonoBehaviour {


	public float speed =5f;
    public bool stopRotate = false;
    public GameObject explosion;
    public Image healthbar, lefthealthbar;
    public policeCarChase chaseScript;
    public Transform wheelFL, wheelFR, wheelRL, wheelRR;
    public Transform player;
    public translate playerScript;
    GameObject target_obj;
    /// <summary>
    /// xPosition is the world-x lane target that Update eases towards. The avoidance and push steps
    /// test it against the bounds -1.275 and 3.9.
    /// </summary>
    float dist, xPosition, maxSpeed;
    /// <summary>
    /// Each avoid flag allows one lane shift per approach, and Update clears both once the car sits
    /// within 0.01 of xPosition. carHit blocks adopt_player_speed until resetBool runs 0.5 seconds
    /// after a hit.
    /// </summary>
    bool avoidCarOnce = false, carHit = false, isCrashed = false;
    /// <summary>
    /// playerSpeedOnce makes the car copy the player's speed only the first time it falls behind.
    /// followPlayer false freezes speed changes.
    /// </summary>
    public bool playerSpeedOnce = true, followPlayer = true;
    bool playerCarHit = false;
    bool gamePadOn;
    /// <summary>
    /// stopfollow pauses the normal chase in the non-gamepad branch. stopfollowftn sets it,
    /// startfollowftn clears it 15 seconds later, and stopfollowOnce allows one pending check.
    /// </summary>
    bool stopfollow = false;
    bool stopfollowOnce = true;
    float playercurrentspeed;
    /// <summary>
    /// Start always replaces whatever ramps held with one of the two arrays below.
    /// </summary>
    public Transform[] ramps;
    public Transform[] oneWayRamps;
    public Transform[] twoWaysRamps;
    bool avoidRampOnce;
    
	// Use this for initialization
	void Start () {

        stopfollow = false;
        stopfollowOnce = true;
        stopRotate = false;
        xPosition = transform.position.x;
        followPlayer = true;
        avoidCarOnce = false;
        playerSpeedOnce=true;
        playerCarHit = false;
        // Both values give maxSpeed 40 and differ only in which branch of adjustSpeed runs. A
        // missing key reads as 0 and takes the non-gamepad branch. Any other stored value leaves
        // maxSpeed at 0 and gamePadOn false, so speed_up never raises speed.
        if (PlayerPrefs.GetInt("Gamepad")==1){
            maxSpeed = 40;
            gamePadOn = true;
        }
        else if (PlayerPrefs.GetInt("Gamepad") == 0)
        {
            maxSpeed = 40;
            gamePadOn = false;
        }

        // Any "Way" value other than "oneWay" selects the two-way ramps.
        if(PlayerPrefs.GetString("Way").Equals("oneWay")){
            ramps = oneWayRamps;
        }
        else{
            ramps = twoWaysRamps;
        }
	}

    /// <summary>
    /// Puts the car 10 units back at speed 2. Because followPlayer is false, adjustSpeed leaves
    /// speed untouched until startFollow runs 5 seconds later.
    /// </summary>
    public void revive() {
        stopRotate = false;
        followPlayer = false;
        speed = 2;
        transform.position -= new Vector3(0, 0, 10);
        Invoke("startFollow", 5);
    }

    void startFollow() {
        followPlayer = true;
    }

    void stopfollowftn() {
        // Compares the player's speed with the speed recorded when the check was armed. For
        // example, if 18 was recorded and the player is now at 18 or faster, the chase pauses; if
        // the player has slowed, it does not.
        if (playerScript.speed_now>=playercurrentspeed){
            stopfollow = true;
        }
        Invoke("startfollowftn", 15);
    }

    void startfollowftn() {
        stopfollow = false;
        stopfollowOnce = true;
    }
    /// <summary>
    /// Compares the car's z with the player's z every frame. When the car is more than 3 units
    /// behind, it copies the player's speed once and then gains 0.15 per frame. When it is ahead,
    /// it takes the player's speed and shows the warning. In between, speed is kept.
    /// </summary>
    void adjustSpeed() {

        // The gamepad branch never uses stopfollow. Instead, while the player boosts or uses
        // nitro, it brakes 0.5 per frame whenever the car is more than 4 units ahead.
        if (gamePadOn){
            if (followPlayer&&!translate.levelClear){

                if (!playerCarHit&&!playerScript.applyingBoost&&!playerScript.applyingNitro){
                    // Example with the player at z 100: a car at 96 speeds up, a car at 98 keeps
                    // its speed but still re-arms the warning below, and a car at 100.5 adopts the
                    // player's speed and warns.
                    if (transform.position.z < (player.transform.position.z-3f)){
                        chaseScript.warningOnce = true;
                        if (playerSpeedOnce){
                            speed = playerScript.speed_now;
                            playerSpeedOnce = false;
                        }
                        speed_up();
                    }
                    else if (transform.position.z > player.transform.position.z)
                    {
                        adopt_player_speed();
                    }
                    // Being more than 1 unit behind re-arms warningOnce, so the next time the car
                    // passes the player a new countdown can start.
                    if(transform.position.z < (player.transform.position.z -1)){
                        chaseScript.warningOnce = true;
                    }
                }
                if (!playerCarHit){
                    if (playerScript.applyingBoost||playerScript.applyingNitro){
                        if (transform.position.z > (player.transform.position.z + 4)){
                            speed -= 0.5f;
                            chaseScript.showWarningFtn();
                        }
                        if (transform.position.z < (player.transform.position.z - 1))
                        {
                            chaseScript.warningOnce = true;
                            if (playerSpeedOnce)
                            {
                                speed = playerScript.speed_now;
                                playerSpeedOnce = false;
                            }
                            chaseScript.warningOnce = true;
                        }
                    }
                }
            }
            else if (translate.levelClear){
                // After the level is cleared the car drops back 5 units every frame instead of
                // chasing.
                transform.position -= new Vector3(0, 0, 5);
            }
        }
        else{

            if (followPlayer && !translate.levelClear)
            {

                if (!stopfollow)
                {

                    if (!playerCarHit)
                    {
                        if (transform.position.z < (player.transform.position.z - 3f))
                        {
                            chaseScript.warningOnce = true;
                            if (playerSpeedOnce)
                            {
                                speed = playerScript.speed_now;
                                playerSpeedOnce = false;
                            }
                            speed_up();
                        }
                        else if (transform.position.z > player.transform.position.z)
                        {
                            adopt_player_speed();

                            // stopfollowOnce limits this to one pending check; startfollowftn
                            // re-arms it 15 seconds after the check, whether it paused or not.
                            if (stopfollowOnce)
                            {
                                stopfollowOnce = false;
                                // The player's speed now is the baseline that stopfollowftn
                                // compares with 2 seconds later.
                                playercurrentspeed = playerScript.speed_now;
                                CancelInvoke("stopfollowftn");
                                Invoke("stopfollowftn", 2f);

                            }

                        }
                        if (transform.position.z < (player.transform.position.z - 1))
                        {
                            chaseScript.warningOnce = true;
                        }
                    }
                }
                else{
                    // While paused, the car only brakes, 0.75 per frame, whenever it is more than
                    // 0.1 ahead, and keeps showing the warning. Once it is over 1 unit behind it
                    // copies the player's speed once.
                    if (!playerCarHit)
                    {
                        if (transform.position.z > (player.transform.position.z +0.1f))
                        {
                            speed -= 0.75f;
                            chaseScript.showWarningFtn();
                        }
                        if (transform.position.z < (player.transform.position.z - 1))
                        {
                            chaseScript.warningOnce = true;
                            if (playerSpeedOnce)
                            {
                                speed = playerScript.speed_now;
                                playerSpeedOnce = false;
                            }
                            chaseScript.warningOnce = true;
                        }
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
    /// Matches the player's speed only while the player is not boosting, using nitro or changing
    /// lane and no hit is pending. The warning call happens in every case, but policeCarChase
    /// ignores it while a countdown is already running.
    /// </summary>
    void adopt_player_speed() {
        if (!playerScript.applyingBoost&&!playerScript.moveLeft&&!playerScript.moveRight&&!carHit&&!playerScript.applyingNitro){
            speed = playerScript.speed_now;
        }
        chaseScript.showWarningFtn();
    }

    /// <summary>
    /// Gains 0.15 per frame and stops once speed reaches maxSpeed, so it can end slightly above it,
    /// for example 39.9 becomes 40.05.
    /// </summary>
    void speed_up() {
        if (speed<maxSpeed){
            speed += 0.15f;
        }
    }

	void Update () {

        // Nothing here runs outside Play mode, before startGame, after a crash or once the player
        // is caught. After the catch, policeCarChase moves the car.
        if (translate.gameMode.Equals("Play")&&!isCrashed&&translate.startGame&&!playerScript.isCaught){
            rotateTires();
            adjustSpeed();
		    transform.Translate(transform.forward *speed* Time.deltaTime);
            // Closes a quarter of the remaining x gap each frame. A 0.7 gap shrinks to 0.525, then
            // 0.394, and so on, and falls within 0.01 after about 15 frames.
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, xPosition, 0.25f), transform.position.y, transform.position.z);
            // Both tests together mean x lies within 0.01 of xPosition. Clearing the flags then
            // lets the next obstacle cause a new shift.
            if ((transform.position.x - xPosition) < 0.01f)
            {
                if ((transform.position.x - xPosition) > -0.01f)
                {
                    avoidCarOnce = false;
                    avoidRampOnce = false;
                }
            }
		    target_obj = GetTarget();
		if (target_obj != null) {
			avoidCar();
		}
            rampCheck();
        }
	}

	/// <summary>
	/// Acts once per approach, when the nearest traffic car ahead is within 45 units. It moves the
	/// lane target 0.65 to whichever side of the car the police car already leans, unless the
	/// current target is already near the edge bound.
	/// </summary>
	void avoidCar() {
		dist = Vector3.Distance (target_obj.transform.position, transform.position);
        if (dist > 0 && dist<= 45 && !avoidCarOnce){
            avoidCarOnce = true;
            // Example: police at x 1.2 and traffic at 1.0 give a difference of 0.2, so the target
            // becomes 1.65. Police at 1.0 and traffic at 1.3 give -0.3, so the target becomes
            // 0.65. With a difference beyond 0.65 either way, the target stays put.
            if ((transform.position.x - target_obj.transform.position.x) <=0.65f){
                if ((transform.position.x - target_obj.transform.position.x) >=0){
                    if ((xPosition + 0.65f) < 3.9f){ 
                    xPosition = target_obj.transform.position.x + 0.65f;
                }
        }
        else if ((transform.position.x - target_obj.transform.position.x) < 0){
                    if ((transform.position.x - target_obj.transform.position.x) >= -0.65f){
                if ((xPosition - 0.65f) > -1.275f){
                    xPosition = target_obj.transform.position.x - 0.65f;
                }
            }
        }
    }
        }
    }

    /// <summary>
    /// Each wheel turns 200 × speed degrees per second about its x axis. stopRotate freezes them
    /// after the caught animation.
    /// </summary>
    void rotateTires() {
        if (!stopRotate){

            wheelFL.Rotate(200f*speed * Time.deltaTime, 0f, 0f);
            wheelFR.Rotate(200f*speed * Time.deltaTime, 0f, 0f);
            wheelRR.Rotate(200f*speed * Time.deltaTime, 0f, 0f);
            wheelRL.Rotate(200f*speed * Time.deltaTime, 0f, 0f);

        }

    }

    void OnCollisionEnter(Collision col){

        // Collisions are ignored once the player is caught. A traffic hit costs 5 speed, and a
        // player hit resets speed from the player's speed.
        if(!playerScript.isCaught){

                if(col.transform.tag.Equals("cars")){
                    carHit = true;
                    speed -= 5f;
                    carHitFtn(col.transform);
                }
                // Example: with the player at 20, speed becomes 17, and the coroutine then takes 8
                // more over 1.75 seconds to reach 9. playerCarHit blocks the chase logic in
                // adjustSpeed until it finishes.
                if(col.transform.tag.Equals("Player")){
                    scoreScript.noOfCollisions++;
                    playerCarHit = true;
                speed = playerScript.speed_now;
                speed-=3;
                    StartCoroutine("reduceSpeedOnPlayerHit");
                    carHit = true;
                    collisionEffect(col.transform);

                }
            }

    }

    /// <summary>
    /// Each decrement is one unit. playerCarHit is cleared right after the eighth one, 1.75 seconds
    /// after the hit.
    /// </summary>
    IEnumerator reduceSpeedOnPlayerHit(){
        speed--;
        yield return new WaitForSeconds(0.25f);
        speed--;
        yield return new WaitForSeconds(0.25f);
        speed--;
        yield return new WaitForSeconds(0.25f);
        speed--;
        yield return new WaitForSeconds(0.25f);
        speed--;
        yield return new WaitForSeconds(0.25f);
        speed--;
        yield return new WaitForSeconds(0.25f);
        speed--;
        yield return new WaitForSeconds(0.25f);
        speed--;
        playerCarHit = false;

        yield return new WaitForSeconds(0.25f);
    }

    /// <summary>
    /// Drains the player's two bars by healthPerHit. If health is left, it pushes the player and
    /// this car apart in x and cuts the player's speed. Otherwise it crashes the player. Each hit
    /// also costs this car 0.1 of its own bar.
    /// </summary>
    public void collisionEffect(Transform col){

        playerScript.healthbar.fillAmount -= playerScript.healthPerHit;
        playerScript.lefthealthbar.fillAmount -= playerScript.healthPerHit;
        if (playerScript.healthbar.fillAmount >0){


            // A police car left of or level with the player uses movePlayerLeft unless the
            // player's first child is beyond x 3.1. A car to the right uses movePlayerRight unless
            // that child is below x 0.5.
            if (transform.position.x - col.transform.root.position.x <=0){
                if (col.transform.root.GetChild(0).position.x <= 3.1f){
                    movePlayerLeft(col.transform.root);
                }
                else{
                    movePlayerRight(col.transform.root);
                }
            }
            else if (transform.position.x - col.transform.root.position.x > 0){
                if (col.transform.root.GetChild(0).position.x >=0.5f){
                    movePlayerRight(col.transform.root);
                }
                else{
                    movePlayerLeft(col.transform.root);
                }
            }
            playerScript.MoveAfterHit = true;
            // The 5-unit cut applies only above 12, for example 14 becomes 9, while a speed of 12
            // is left as it is.
            if (playerScript.speed_now>12){
                playerScript.speed_now -= 5f;

            }
        }
        else{
            playerScript.crashFtn();
            if (playerScript.speed_now>12){
                playerScript.speed_now -= 5f;
            }

        }
        // The test comes before the subtraction, so the crash and explosion happen on the first
        // hit that finds the bar already at 0.
        if (healthbar.fillAmount > 0){
            healthbar.fillAmount -= 0.1f;
            lefthealthbar.fillAmount -= 0.1f;
        }
        else{
            isCrashed = true;
            explosion.SetActive(true);
        }
    }

    /// <summary>
    /// Sets the player's lane target 0.7 towards +x of its root and raises moveRight. It moves this
    /// car's target 0.7 towards -x, and resetBool clears carHit after 0.5 seconds.
    /// </summary>
    void movePlayerLeft(Transform playerRoot) {
        playerScript.UpdatedxPosition = playerRoot.position.x + 0.7f;
        this.transform.GetChild(0).GetComponent<Animation>().Play("leftSideAnimation", PlayMode.StopAll);
        Invoke("resetBool", 0.5f);
        playerScript.rightSideAnimate();
        playerScript.moveRight = true;
        // If the shifted target would pass -1.275, the car drops back 1 unit in z instead of
        // changing lane.
        if ((transform.position.x - 0.7f) >= -1.275f){
            xPosition = transform.position.x - 0.7f;
        }
        else{
            transform.position -= new Vector3(0, 0, 1);
        }
    }
    /// <summary>
    /// Mirror of movePlayerLeft: the player goes 0.7 towards -x, and this car goes 0.7 towards +x,
    /// or drops back 1 unit when that would pass 3.9.
    /// </summary>
    void movePlayerRight(Transform playerRoot) {
        playerScript.UpdatedxPosition = playerRoot.position.x- 0.7f;
        this.transform.GetChild(0).GetComponent<Animation>().Play("rightSideAnimation", PlayMode.StopAll);
        playerScript.leftSideAnimate();
        Invoke("resetBool", 0.5f);
        playerScript.moveLeft = true;
        if ((transform.position.x + 0.7f) <= 3.9f){
            xPosition = transform.position.x + 0.7f;
        }
        else{
            transform.position -= new Vector3(0, 0, 1);
        }
    }

    /// <summary>
    /// Handles a hit on a traffic car. While this car has health, the struck car is registered for
    /// restoring, swapped to its second child, and both cars are pushed apart; otherwise this car
    /// crashes.
    /// </summary>
    void carHitFtn(Transform col) {

        if (healthbar.fillAmount > 0){
            healthbar.fillAmount -= 0.1f;
            lefthealthbar.fillAmount -= 0.1f;
            // A root name containing "two" selects resetTrafficTwoWay. Either way the struck car
            // is added to collidedChild, so the group's reset restores it later.
            if (col.transform.root.name.Contains("two"))
            {
                col.transform.root.GetComponent<resetTrafficTwoWay>().collidedChild.Add(col);
            }
            else{
                col.transform.root.GetComponent<resetTraffic>().collidedChild.Add(col);
            }
            col.GetChild(0).gameObject.SetActive(false);
            col.GetChild(1).gameObject.SetActive(true);

            // Traffic to the right or level uses moveLeft unless this car is beyond x 3.1. Traffic
            // to the left uses moveRight unless this car is below x 0.5.
            if ((transform.position.x - col.position.x) <= 0){
                if ((transform.position.x) <= 3.1f){
                    moveLeft(col.GetChild(1));
                }
                else{
                    moveRight(col.GetChild(1));
                }
            }
            else if ((transform.position.x - col.position.x) > 0){
                if ((transform.position.x) >= 0.5f){
                    moveRight(col.GetChild(1));
                }
                else{
                    moveLeft(col.GetChild(1));
                }
            }
        }
        else{
            isCrashed = true;
            explosion.SetActive(true);
        }
    }

    /// <summary>
    /// Moves the lane target 0.7 towards +x and plays "collidedCarLeft" on the struck child.
    /// moveRight moves it 0.7 towards -x with "collidedVan".
    /// </summary>
    void moveLeft(Transform collidedObject) {
        xPosition = transform.position.x + 0.7f;
        collidedObject.GetComponent<Animation>().Play("collidedCarLeft", PlayMode.StopAll);
        this.transform.GetChild(0).GetComponent<Animation>().Play("leftSideAnimation", PlayMode.StopAll);
        Invoke("resetBool", 0.5f);
    }
    void moveRight(Transform collidedObject) {
        collidedObject.GetComponent<Animation>().Play("collidedVan", PlayMode.StopAll);
        xPosition = transform.position.x - 0.7f;
        this.transform.GetChild(0).GetComponent<Animation>().Play("rightSideAnimation", PlayMode.StopAll);
        Invoke("resetBool", 0.5f);
    }

    void resetBool() {
        carHit = false;
    }

    GameObject GetTarget()
    {
        // these are the things we need
        GameObject[] all = GameObject.FindGameObjectsWithTag("cars"); // every item we might want to return
        GameObject closest = null; // the item closest to us
        float closeDist = Mathf.Infinity; // how far that item is
                                          // this speeds things up because we are willing to accept the float error for large numbers

        Vector3 pos = transform.position; // where we are right now


        // look for the closest item
        foreach (GameObject tmp in all)
        {
            // find the direction from us to the item
            Vector3 dir = tmp.transform.position - pos;
            // find how far away the item is
            float dist = dir.sqrMagnitude;
            // if this is closer than our previous item...
            if (dist < closeDist)
            {
                // Only cars with a greater z count as candidates, so a car already passed is
                // ignored, and the result is null when none lies ahead.
                if (tmp.transform.position.z > gameObject.transform.position.z)
                {
                    closest = tmp;
                    closeDist = dist;


                }
                // set the new closest item, and record the closest so far
            }
        }

        // once we have looped through all the items, we will have the closest one
        return closest;
    }

    /// <summary>
    /// Finds the nearest ramp ahead in the same way and shares the 45-unit trigger with avoidCar.
    /// Unlike avoidCar, when the preferred side would pass a bound it takes the other side of the
    /// ramp instead.
    /// </summary>
    void rampCheck() {
        // these are the things we need
        Transform closest = null; // the item closest to us
        float closeDist = Mathf.Infinity; // how far that item is
                                          // this speeds things up because we are willing to accept the float error for large numbers

        Vector3 pos = transform.position; // where we are right now

        // look for the closest item
        foreach (Transform tmp in ramps)
        {
            // find the direction from us to the item
            Vector3 dir = tmp.transform.position - pos;
            // find how far away the item is
            float dist = dir.sqrMagnitude;
            // if this is closer than our previous item...
            if (dist < closeDist)
            {
                if (tmp.transform.position.z > transform.position.z)
                {
                    closest = tmp;
                    closeDist = dist;
                }
                // set the new closest item, and record the closest so far
            }
        }
        if (closest!=null){       
            dist = Vector3.Distance(closest.transform.position, transform.position);
            if (dist > 0 && dist <= 45 && !avoidRampOnce)
            {
                avoidRampOnce = true;
                if ((transform.position.x - closest.transform.position.x) <= 0.65f)
                {
                    if ((transform.position.x - closest.transform.position.x) >= 0)
                    {
                        // Example: xPosition 3.5 with a ramp at 3.0 and the car at 3.2 gives 4.15,
                        // which is not below 3.9, so the target becomes 2.35.
                        if ((xPosition + 0.65f) < 3.9f)
                        {
                            xPosition = closest.transform.position.x + 0.65f;
                        }
                        else
                        {
                            xPosition = closest.transform.position.x - 0.65f;
                        }
                    }
                    else if ((transform.position.x - closest.transform.position.x) < 0)
                    {
                        if ((transform.position.x - closest.transform.position.x) >= -0.65f)
                        {
                            if ((xPosition - 0.65f) > -1.275f)
                            {
                                xPosition = closest.transform.position.x - 0.65f;
                            }
                            else
                            {
                                xPosition = closest.transform.position.x + 0.65f;
                            }
                        }
                    }
                }
            }
        }
        // once we have looped through all the items, we will have the closest one
    }

}
