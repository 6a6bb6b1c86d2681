/*
 * Ticks the wheel pointer when this trigger meets a prize collider while the spinner turns faster
 * than 0.035. The clip speed is half the spinner's angular speed, so at 1.2 the clip plays at 0.6.
 */
using UnityEngine;

public class Spinsound : MonoBehaviour
{
    public AudioClip sound;
    public AnimationClip pointerAnim;
    public Transform pointer;
    public Transform parentSpinner;
    void OnTriggerEnter(Collider col)
    {
        

        if (col.name.Contains("boost") || col.name.Contains("shield") || col.name.Contains("ticket") || col.name.Contains("cash"))
        {
            if (parentSpinner.GetComponent<Rigidbody>().angularVelocity.magnitude > 0.035f)
            {
                pointer.GetComponent<Animation>()[pointerAnim.name].speed = parentSpinner.GetComponent<Rigidbody>().angularVelocity.magnitude/2f;
                pointer.GetComponent<Animation>().Play(pointerAnim.name, PlayMode.StopAll);
                GetComponent<AudioSource>().PlayOneShot(sound);
            }
        }
    }
}
