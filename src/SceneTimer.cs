/*
 * After mSecondsDuration seconds, invokes onClick on every Button tagged ButtonGhost, so a timed
 * screen moves on by itself. When mIsLogoGoneTested is set, counting waits for the splash screen
 * to finish; a negative duration never fires.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;


public class SceneTimer : MonoBehaviour
{
	public float mSecondsDuration = 1.0f;

	public bool mIsLogoGoneTested;

	private bool mIsActive = true;

	private float mSecondsPassed;

	private void Start ()
	{

	}

	private void Update ()
	{
		if (mIsLogoGoneTested && SplashScreen.isFinished) {
			mIsLogoGoneTested = false;
		}

		if (mSecondsDuration >= 0 && !mIsLogoGoneTested) {
			mSecondsPassed += Time.deltaTime;

			// mIsActive limits the presses to a single time.
			if (mIsActive && mSecondsPassed >= mSecondsDuration) {				
				GameObject[] buttonGhostArray = GameObject.FindGameObjectsWithTag ("ButtonGhost");

				for (int i = 0; i < buttonGhostArray.Length; i++) {
					buttonGhostArray [i].GetComponent<Button> ().onClick.Invoke ();
				}

				mIsActive = false;
			}
		}
	}
}
