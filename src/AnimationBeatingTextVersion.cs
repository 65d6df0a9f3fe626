/*
 * Makes a text beat: after a launch delay its scale swells and shrinks back once per cycle, and the
 * number of cycles passed is counted so that a screen can restart several texts together.
 */
using UnityEngine;

public class AnimationBeatingTextVersion : MonoBehaviour {
	public float mLaunchDelaySeconds = 0.0f;
	public float mCycleSeconds = 1.0f;
	public float mMaximumScale = 1.2f;

	private float mSecondsPassed;
	private int mNumberOfCyclesPassed;

	void Update () {
		mSecondsPassed += Time.deltaTime;
		float cycleSeconds = mSecondsPassed - mLaunchDelaySeconds;
		if (cycleSeconds >= mCycleSeconds) {
			mNumberOfCyclesPassed++;
			mSecondsPassed = mLaunchDelaySeconds;
			cycleSeconds = 0.0f;
		}
		// Up to the maximum in the first half of the cycle and back down in the second.
		float beat = cycleSeconds > 0.0f ? 1.0f - Mathf.Abs(2.0f * cycleSeconds / mCycleSeconds - 1.0f) : 0.0f;
		float scale = 1.0f + (mMaximumScale - 1.0f) * beat;
		transform.localScale = new Vector3(scale, scale, 1.0f);
	}

	public int GetNumberOfCyclesPassed () {
		return mNumberOfCyclesPassed;
	}

	public void ResetNumberOfCyclesPassedAndLaunchDelay () {
		mNumberOfCyclesPassed = 0;
		mSecondsPassed = 0.0f;
		transform.localScale = Vector3.one;
	}
}
