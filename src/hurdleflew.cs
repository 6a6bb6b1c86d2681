/*
 * Launches a hurdle when the player first hits it, deactivates it 3 seconds later and re-enables
 * its collider after waitTime seconds.
 */
using UnityEngine;

public class hurdleflew : MonoBehaviour
{

    /// <summary>
    /// Limits the launch to the first player collision.
    /// </summary>
    bool forceonce;
    /// <summary>
    /// Launch velocity components along y and z.
    /// </summary>
    public float yForce;
    public float zForce;
    public float waitTime;
    Transform player;
    // Use this for initialization
    void Start()
    {
        forceonce = true;
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Only the first player hit launches the hurdle. Clearing the constraints lets it tumble.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag.Equals("Player") && (forceonce ))
        {
            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            // Sets the launch velocity directly, then adds the same vector as a continuous force
            // for one physics step.
            transform.GetComponent<Rigidbody>().velocity = new Vector3(0, yForce, zForce);
            transform.GetComponent<Rigidbody> ().AddForce (new Vector3 (0, yForce, zForce), ForceMode.Force);
            forceonce = false;
            Invoke("disable", 3);
            Invoke("enableCollider", waitTime);
        }
    }

    void enableCollider()
    {
        transform.GetComponent<Collider>().enabled = true;
    }
    void disable()
    {
        transform.gameObject.SetActive(false);
    }
}
