using UnityEngine;

/// <summary>
/// Finds the "Player" object once, in Start. If that object is later destroyed, LateUpdate does
/// nothing.
/// </summary>
[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour
{
    private Transform target;
    // The distance in the x-z plane to the target
    public float distance = 10.0f;
    // the height we want the camera to be above the target
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    // x stays at 1.35 while set; cameraViews clears it for the views that follow the car sideways
    public bool freezeXPosition = true;

    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Runs in LateUpdate so it follows where the target ended up this frame.
    /// </summary>
    void LateUpdate()
    {
        if (!target)
            return;


        // Calculate the current rotation angles
        var wantedRotationAngle = target.eulerAngles.y;
        var wantedHeight = target.position.y + height;

        var currentRotationAngle = transform.eulerAngles.y;
        var currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
        // After LookAt, yaw is pinned to 0, and x to 1.35 while freezeXPosition is set (otherwise
        // x follows the target). Height, z and pitch always follow the target.
        if (freezeXPosition)
            transform.position = new Vector3(1.35f, currentHeight, transform.position.z);
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, 0);

    }
}
