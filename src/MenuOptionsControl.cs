/*
 * Runs the options screen: a language dropdown with seven localized entries, plus music and
 * effects sliders that show 0 to 100 percent while SoundManager stores 0 to 1. Start builds
 * everything once and attaches the listeners. A language change stores the new ID and calls
 * StartInternal(true), which only rewrites labels in the new language and neither rebuilds the
 * options nor adds listeners again. Moving a slider sets the volume at once and plays a click,
 * limited to one every 0.1 seconds by timers that Update advances. When arcade volume is
 * restricted, both sliders show 100% and are disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



public class MenuOptionsControl : MonoBehaviour
{
	private Dropdown mDropdownLanguage;
	/// <summary>
	/// Cast to and from ConfigurationManager.LanguageID, so the dropdown order must match that
	/// enum's order.
	/// </summary>
	private int mDropdownLanguageSelectedIndex;

	private Slider mSliderVolumeMusic;
	private float mSliderVolumeMusicValue;
	/// <summary>
	/// Starts at 1.0 so the very first slider move can play its click at once.
	/// </summary>
	private float mSecondsSinceSliderVolumeMusicSound = 1.0f;

	private Slider mSliderVolumeEffects;
	private float mSliderVolumeEffectsValue;
	private float mSecondsSinceSliderVolumeEffectsSound = 1.0f;



	void Start()
	{
		StartInternal(false);
	}

	void Update()
	{
		mSecondsSinceSliderVolumeMusicSound += Time.deltaTime;
		// Capping at 0.1, the handler's threshold, keeps the timer bounded while still marking
		// that enough time has passed.
		mSecondsSinceSliderVolumeMusicSound = Mathf.Clamp(mSecondsSinceSliderVolumeMusicSound, 0.0f, 0.1f);

		mSecondsSinceSliderVolumeEffectsSound += Time.deltaTime;
		mSecondsSinceSliderVolumeEffectsSound = Mathf.Clamp(mSecondsSinceSliderVolumeEffectsSound, 0.0f, 0.1f);
	}



	void DropdownLanguageOnValueChangeControl(Dropdown dropDownLanguage)
	{
		mDropdownLanguageSelectedIndex = dropDownLanguage.value;
		Singleton<ConfigurationManager>.GetInstance().SetLanguageID((ConfigurationManager.LanguageID)mDropdownLanguageSelectedIndex);
		Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
		// Relabels the whole screen in the newly chosen language while keeping the existing
		// options and listeners.
		StartInternal(true);
	}

	void SliderVolumeMusicOnValueChangeControl(Slider SliderVolumeMusic)
	{
		// The slider runs from 0 to 100; for example 75 becomes 0.75 for SoundManager.
		mSliderVolumeMusicValue = SliderVolumeMusic.value / 100.0f;
		List<Text> SliderVolumeMusicText = new List<Text>();
		SliderVolumeMusic.GetComponentsInChildren<Text>(SliderVolumeMusicText);
		// The first Text child is the caption, so the percent readout is the second one; with
		// fewer than two it is skipped.
		if (SliderVolumeMusicText.Count > 1) {
			// The cast truncates, so 42.7 shows as 42%.
			SliderVolumeMusicText[1].text = ((int)SliderVolumeMusic.value).ToString() + "%";
		}
		Singleton<SoundManager>.GetInstance().SetVolume(SoundManager.VolumeID.VOLUME_ID_MUSIC, mSliderVolumeMusicValue);
		Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
		// Dragging fires many changes, but at most one click plays per 0.1 seconds; the reset
		// starts the wait again.
		if (mSecondsSinceSliderVolumeMusicSound >= 0.1f) {
			mSecondsSinceSliderVolumeMusicSound = 0.0f;
			Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_CLICK_1, false);
		}
	}

	void SliderVolumeEffectsOnValueChangeControl(Slider SliderVolumeEffects)
	{
		mSliderVolumeEffectsValue = SliderVolumeEffects.value / 100.0f;
		List<Text> SliderVolumeEffectsText = new List<Text>();
		SliderVolumeEffects.GetComponentsInChildren<Text>(SliderVolumeEffectsText);
		if (SliderVolumeEffectsText.Count > 1) {
			SliderVolumeEffectsText[1].text = ((int)SliderVolumeEffects.value).ToString() + "%";
		}
		Singleton<SoundManager>.GetInstance().SetVolume(SoundManager.VolumeID.VOLUME_ID_EFFECTS, mSliderVolumeEffectsValue);
		Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
		if (mSecondsSinceSliderVolumeEffectsSound >= 0.1f) {
			mSecondsSinceSliderVolumeEffectsSound = 0.0f;
			Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_CLICK_1, false);
		}
	}

	/// <summary>
	/// Each block finds its object by name and skips it when that object is absent. With
	/// isOnlyTextChanged false it also caches components, sets initial values and adds listeners,
	/// which must happen only once or the handlers would run twice per change.
	/// </summary>
	void StartInternal(bool isOnlyTextChanged)
	{
		// Dropdown language.
		GameObject dropDownLanguageObject = GameObject.Find("DropdownLanguage");
		if (dropDownLanguageObject != null) {
			if (mDropdownLanguage == null) {
				mDropdownLanguage = dropDownLanguageObject.GetComponent<Dropdown>();
			}
			List<string> dropdownLanguageOptions = new List<string>();
			// The six language texts from English to Galician are read in enum order, and the
			// German entry is appended as the seventh.
			for (int i = 0; i < 6; ++i) {
				dropdownLanguageOptions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_LANGUAGE_EN + i));
			}
			dropdownLanguageOptions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_LANGUAGE_DE));
			// A language switch only replaces the text of the existing options, matched by index
			// to this list, so the selection is kept. RefreshShownValue redraws the shown caption.
			if (isOnlyTextChanged) {
				for (int i = 0; i < mDropdownLanguage.options.Count; ++i) {
					mDropdownLanguage.options[i].text = dropdownLanguageOptions[i];
				}
				mDropdownLanguage.RefreshShownValue();
			}
			else {
				mDropdownLanguage.ClearOptions();
				mDropdownLanguage.AddOptions(dropdownLanguageOptions);
			}
			if (!isOnlyTextChanged) {
				// The stored LanguageID value is used directly as the dropdown index.
				mDropdownLanguageSelectedIndex = (int)Singleton<ConfigurationManager>.GetInstance().GetLanguageID();
				// The flag is false on this path, so DropdownControl sound is muted while the
				// saved value is applied and then turned back on.
				mDropdownLanguage.GetComponent<DropdownControl>().SetSoundEnabled(isOnlyTextChanged);
				mDropdownLanguage.value = mDropdownLanguageSelectedIndex;
				mDropdownLanguage.GetComponent<DropdownControl>().SetSoundEnabled(true);
				// Attached after the value is restored, so the restore does not store the language
				// again or relabel the screen.
				mDropdownLanguage.onValueChanged.AddListener(delegate {
					DropdownLanguageOnValueChangeControl(mDropdownLanguage);
				});
			}
			Text dropdownLanguageText = dropDownLanguageObject.GetComponentInChildren<Text>();
			if (dropdownLanguageText != null) {
				dropdownLanguageText.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_OPTIONS_LANGUAGE);
			}
		}

		// Slider volume music.
		GameObject sliderVolumeMusicObject = GameObject.Find("SliderVolumeMusic");
		if (sliderVolumeMusicObject != null) {
			if (!isOnlyTextChanged) {
				mSliderVolumeMusic = sliderVolumeMusicObject.GetComponent<Slider>();
				mSliderVolumeMusicValue = Singleton<SoundManager>.GetInstance().GetVolume(SoundManager.VolumeID.VOLUME_ID_MUSIC);
				// Under the arcade restriction the slider shows 100 whatever the stored volume;
				// otherwise a stored 0.5 shows 50. The listener is added afterwards, so
				// SoundManager's volume is not changed here.
				mSliderVolumeMusic.value = 100.0f * (ConfigurationManager.IS_ARCADE_VOLUME_RESTRICTED ? 1.0f : mSliderVolumeMusicValue);
				List<Text> sliderVolumeMusicText = new List<Text>();
				mSliderVolumeMusic.GetComponentsInChildren<Text>(sliderVolumeMusicText);
				if (sliderVolumeMusicText.Count > 1) {
					sliderVolumeMusicText[1].text = ((int)mSliderVolumeMusic.value).ToString() + "%";
				}
				mSliderVolumeMusic.onValueChanged.AddListener(delegate {
					SliderVolumeMusicOnValueChangeControl(mSliderVolumeMusic);
				});
			}
			Text sliderVolumeMusicText2 = sliderVolumeMusicObject.GetComponentInChildren<Text>();
			if (sliderVolumeMusicText2 != null) {
				sliderVolumeMusicText2.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_OPTIONS_MUSIC_VOLUME);
			}
			// Applied on every call, including text-only refreshes, so the slider stays locked
			// after a language change.
			if (ConfigurationManager.IS_ARCADE_VOLUME_RESTRICTED) {
				mSliderVolumeMusic.interactable = false;
			}
		}

		// Slider volume effects.
		GameObject sliderVolumeEffectsObject = GameObject.Find("SliderVolumeEffects");
		if (sliderVolumeEffectsObject != null) {
			if (!isOnlyTextChanged) {
				mSliderVolumeEffects = sliderVolumeEffectsObject.GetComponent<Slider>();
				mSliderVolumeEffectsValue = Singleton<SoundManager>.GetInstance().GetVolume(SoundManager.VolumeID.VOLUME_ID_EFFECTS);
				mSliderVolumeEffects.value = 100.0f * (ConfigurationManager.IS_ARCADE_VOLUME_RESTRICTED ? 1.0f : mSliderVolumeEffectsValue);
				List<Text> SliderVolumeEffectsText = new List<Text>();
				mSliderVolumeEffects.GetComponentsInChildren<Text>(SliderVolumeEffectsText);
				if (SliderVolumeEffectsText.Count > 1) {
					SliderVolumeEffectsText[1].text = ((int)mSliderVolumeEffects.value).ToString() + "%";
				}
				mSliderVolumeEffects.onValueChanged.AddListener(delegate {
					SliderVolumeEffectsOnValueChangeControl(mSliderVolumeEffects);
					// Sound will be played with SliderVolumeEffectsOnValueChangeControl.
				});
			}
			Text sliderVolumeEffectsText = sliderVolumeEffectsObject.GetComponentInChildren<Text>();
			if (sliderVolumeEffectsText != null) {
				sliderVolumeEffectsText.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_OPTIONS_EFFECTS_VOLUME);
			}
			if (ConfigurationManager.IS_ARCADE_VOLUME_RESTRICTED) {
				mSliderVolumeEffects.interactable = false;
			}
		}

		// TextMenuOptionsTitle.
		GameObject textMenuOptionsTitleObject = GameObject.Find("TextMenuOptionsTitle");
		if (textMenuOptionsTitleObject != null) {
			textMenuOptionsTitleObject.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_OPTIONS_TITLE);
		}

		// ButtonMenuCredits.
		GameObject buttonMenuCreditsObject = GameObject.Find("ButtonMenuCredits");
		if (buttonMenuCreditsObject != null) {
			buttonMenuCreditsObject.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_OPTIONS_CREDITS);
		}

		// ButtonMenuMain.
		GameObject buttonMenuMainObject = GameObject.Find("ButtonMenuMain");
		if (buttonMenuMainObject != null) {
			buttonMenuMainObject.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_BACK);
		}
	}
}
