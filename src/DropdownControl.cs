/*
 * Plays the click sound when its dropdown's value changes, unless the sound is turned off, as when a
 * screen refills the dropdown itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropdownControl : MonoBehaviour {
	public bool mIsSoundEnabled = true;

	void Awake () {
		GetComponent<Dropdown>().onValueChanged.AddListener(OnValueChanged);
	}

	private void OnValueChanged (int value) {
		if (mIsSoundEnabled && Singleton<SoundManager>.GetInstance() != null) {
			Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_CLICK_1);
		}
	}

	public void SetSoundEnabled (bool isSoundEnabled) {
		mIsSoundEnabled = isSoundEnabled;
	}
}
