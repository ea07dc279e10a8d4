using UnityEngine;

/// <summary>
/// Shakes its object around its resting place by an amount for a duration, then puts it back.
/// ShakeCamera(0, 0) stops a shake at once.
/// </summary>
public class CameraShake : MonoBehaviour {

	private float shakeAmount;
	private float shakeDuration;
	private Vector3 restPosition;

	public void ShakeCamera(float amount, float duration)
	{
		//a new shake starts from where the object rests
		if (shakeDuration <= 0) {
			restPosition = transform.localPosition;
		}
		shakeAmount = amount;
		shakeDuration = duration;
		if (shakeDuration <= 0) {
			transform.localPosition = restPosition;
		}
	}

	void Update () {
		if (shakeDuration > 0) {
			shakeDuration -= Time.deltaTime;
			if (shakeDuration > 0) {
				transform.localPosition = restPosition + new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0) * shakeAmount;
			} else {
				transform.localPosition = restPosition;
			}
		}
	}
}
