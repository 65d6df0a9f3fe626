/*
 * Fills the loading screen's progress bar by asking GameManager to create its managers one index
 * at a time, one step per 0.2 seconds and never while a screen fade is in progress. A step that
 * returns zero progress moves the state to ending. The ending state sets the canvas's SceneTimer
 * to half a second and then goes idle. Each successful step adds its progress to the slider and
 * shows the text returned for the next step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingControl : MonoBehaviour
{
	private const float STEP_SECONDS_DURATION = 0.2f;

	public enum LoadingStatus
	{
		LOADING_STATUS_NONE = -1,
		LOADING_STATUS_BUILDING,
		LOADING_STATUS_ENDING,
		LOADING_STATUS_IDLE,
		LOADING_STATII
	}

	// Use this for initialization
	void Start ()
	{
		LoadingFeedbackControl(0.0f, " ");
	}

	// Update is called once per frame
	void Update ()
	{
		ScreenFading screenFading = FindObjectOfType<ScreenFading>();
		// No work is done while a ScreenFading object is fading, so manager creation only starts
		// once the fade has finished.
		if (screenFading == null || (screenFading != null && !screenFading.IsFading()))
		{
			mSecondsPassedFromLastStep += Time.deltaTime;
			if (mLoadingStatus == LoadingStatus.LOADING_STATUS_BUILDING)
			{
				if (mSecondsPassedFromLastStep >= STEP_SECONDS_DURATION)
				{
					mSecondsPassedFromLastStep = 0.0f;
					// Each call creates the manager at this index and returns the progress to add
					// together with the text for the next step.
					KeyValuePair<float, string> progressPercentageAndLoadingText = SingletonMonoBehaviour<GameManager>.GetInstance().CreateManager(mManagerCreationIndex);
					float progressPercentageAdded = progressPercentageAndLoadingText.Key;
					string nextLoadingText = progressPercentageAndLoadingText.Value;
					// A return of exactly zero progress ends the building loop, and the index is
					// not advanced further.
					if (progressPercentageAdded == 0)
					{
						mLoadingStatus = LoadingStatus.LOADING_STATUS_ENDING;
					}
					else
					{
						LoadingFeedbackControl(progressPercentageAdded, nextLoadingText);
						mManagerCreationIndex++;
					}
				}
			}
			else if (mLoadingStatus == LoadingStatus.LOADING_STATUS_ENDING)
			{
				Canvas canvas = FindObjectOfType<Canvas>();
				if (canvas != null)
				{
					SceneTimer sceneTimer = canvas.GetComponent<SceneTimer>();
					// If the canvas or its SceneTimer is missing, the state stays ENDING and the
					// lookup is retried on each frame.
					if (sceneTimer != null)
					{
						sceneTimer.mSecondsDuration = 0.5f; // Wait a little to be sure all the animations texts are loaded from the json files properly, thus, all activated properly
						mLoadingStatus = LoadingStatus.LOADING_STATUS_IDLE;
					}
				}
			}
		}
	}

	private void LoadingFeedbackControl(float progressPercentageAdded, string nextLoadingText)
	{
		Slider loadingBar = FindObjectOfType<Slider>();
		if (loadingBar != null)
		{
			StatsBarAnimatedControl loadingBarAnimatedControl = loadingBar.GetComponent<StatsBarAnimatedControl>();
			if (loadingBarAnimatedControl != null)
			{
				loadingBarAnimatedControl.AddValue(progressPercentageAdded);
				// A single space replaces the bar's own forced loading text, and the label is then
				// set on the slider's first child.
				loadingBarAnimatedControl.SetForcedLoadingText(" ");
				if (loadingBar.transform.GetChild(0).GetComponent<Text>() != null)
				{
					loadingBar.transform.GetChild(0).GetComponent<Text>().text = nextLoadingText;
				}
			}
		}
	}

	private LoadingStatus mLoadingStatus = LoadingStatus.LOADING_STATUS_BUILDING;
	private int mManagerCreationIndex = 0;
	private float mSecondsPassedFromLastStep = 0.0f; // To be sure the progress bar will load first with a visible amount of seconds, thus as tweaks for performance
}
