/*
 * Shakes two transforms around the local positions saved on enable while shakeDuration is above
 * zero, then snaps them back. Setting shakeDuration above zero starts a shake.
 */
using UnityEngine;

public class cameraShake : MonoBehaviour {

	public Transform camTransform;
	public Transform camTransform1;

	public float shakeDuration;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	private Vector3 originalPos;
	private Vector3 originalPos1;

	void Awake()
		{
		if(camTransform == null){
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}

		// When unassigned, both fall back to this object's own transform.
		if(camTransform1 == null){
			camTransform1 = GetComponent(typeof(Transform)) as Transform;
		}
	}

	void OnEnable()
		{
		originalPos = camTransform.localPosition;
		originalPos1 = camTransform1.localPosition;
	}

	void Update()
	{
		if (shakeDuration > 0) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			camTransform1.localPosition = originalPos1 + Random.insideUnitSphere * shakeAmount;
			
			// With decreaseFactor 1, a shakeDuration of 0.5 lasts about half a second.
			shakeDuration -= Time.deltaTime * decreaseFactor;
		} else {
			shakeDuration = 0f;
			camTransform.localPosition = originalPos;
			camTransform1.localPosition = originalPos1;
		}
	}
}
