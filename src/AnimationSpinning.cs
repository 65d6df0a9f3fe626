/*
 * Spins its object around the z axis at a steady speed unless paused; a reset puts the rotation and
 * the time passed back to zero.
 */
using UnityEngine;

public class AnimationSpinning : MonoBehaviour {
	public float mDegreesPerSecond = 90.0f;

	private bool mIsPaused;
	private float mSecondsPassed;

	void Update () {
		if (!mIsPaused) {
			mSecondsPassed += Time.deltaTime;
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, -(mSecondsPassed * mDegreesPerSecond) % 360.0f);
		}
	}

	public void SetPaused (bool isPaused) {
		mIsPaused = isPaused;
	}

	public void ResetTransformAndSecondsPassed () {
		mSecondsPassed = 0.0f;
		transform.localEulerAngles = Vector3.zero;
	}
}
