/*
 * Moves the object back and forth on a 70-second cycle. For the first 35 seconds it moves along +x
 * at 4 units per second, and after that along -x. It also turns 0.5 degrees about x every frame
 * the whole time.
 */
using UnityEngine;

public class moveCloud : MonoBehaviour {

    bool moveRight = true;
    bool moveLeft = false;
    float myTimer = 0;
	// Use this for initialization
	void Start () {

        moveRight = true;
        moveLeft = false;
	
	}
	
	// Update is called once per frame
	void Update () {
        myTimer += Time.deltaTime;
        #region clouds
        if (myTimer >= 35){
            moveRight = false;
            moveLeft = true;
        }
        // This test runs after the 35-second one, so at 70 seconds it overrides it: the timer
        // restarts and the next frame moves right again.
        if (myTimer>=70){
            myTimer = 0;
            moveRight = true;
            moveLeft = false;
        }
        if (moveRight){
            transform.Translate(Vector3.right * Time.deltaTime *4 );
            transform.Rotate(0.5f, 0f, 0f);
        }
        else if (moveLeft){
            transform.Translate(Vector3.left * Time.deltaTime * 4);
            transform.Rotate(0.5f, 0f, 0f);
        }
        #endregion
	}
}
