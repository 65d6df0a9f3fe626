/*
 * Behaviour of a menu or game button on click: plays the click sound when enabled, raises a click
 * flag that the screen's script polls and resets when the flag is used, loads mSceneNameLoadedOnClick
 * when it names a scene or quits when so set, and, as an egoist, locks every other button so no second click gets in. A
 * validation value (right or wrong answer) colours the button on request; ResetColour undoes it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonControl : MonoBehaviour {
	public enum ValidationValue {
		VALIDATION_VALUE_NONE = 0,
		VALIDATION_VALUE_RIGHT,
		VALIDATION_VALUE_WRONG
	};

	public string mSceneNameLoadedOnClick = string.Empty;
	public bool mIsClickFlagUsed = false;
	public bool mIsSoundEnabled = true;
	public bool mIsEgoist = false;
	public bool mIsApplicationQuitOnClick = false;
	public Color mColourRight = new Color(0.2f, 0.8f, 0.2f);
	public Color mColourWrong = new Color(0.9f, 0.2f, 0.2f);

	private bool mIsClickFlagOn = false;
	private ValidationValue mValidationValue = ValidationValue.VALIDATION_VALUE_NONE;
	private Color mOriginalColour;

	void Awake () {
		mOriginalColour = GetComponent<Image>() != null ? GetComponent<Image>().color : Color.white;
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	private void OnClick () {
		if (mIsSoundEnabled && Singleton<SoundManager>.GetInstance() != null) {
			Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_CLICK_1);
		}
		if (mIsClickFlagUsed) {
			mIsClickFlagOn = true;
		}
		if (mIsEgoist) {
			foreach (Button button in FindObjectsOfType<Button>()) {
				button.interactable = button.gameObject == gameObject;
			}
		}
		if (!string.IsNullOrEmpty(mSceneNameLoadedOnClick)) {
			SceneManager.LoadScene(mSceneNameLoadedOnClick);
		}
		if (mIsApplicationQuitOnClick) {
			Application.Quit();
		}
	}

	public bool IsClickFlagOn () {
		return mIsClickFlagOn;
	}

	public void ResetClickFlag () {
		mIsClickFlagOn = false;
	}

	public void SetSoundEnabled (bool isSoundEnabled) {
		mIsSoundEnabled = isSoundEnabled;
	}

	public void SetValidationValue (ValidationValue validationValue) {
		mValidationValue = validationValue;
	}

	public void SetColourForCurrentValidationValue () {
		if (mValidationValue != ValidationValue.VALIDATION_VALUE_NONE && GetComponent<Image>() != null) {
			GetComponent<Image>().color = mValidationValue == ValidationValue.VALIDATION_VALUE_RIGHT ? mColourRight : mColourWrong;
		}
	}

	public void ResetColour () {
		if (GetComponent<Image>() != null) {
			GetComponent<Image>().color = mOriginalColour;
		}
	}
}
