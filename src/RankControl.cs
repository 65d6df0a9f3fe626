/*
 * Shows the local rank as stars and drives two kid-mode cues. One is a hint text that fades out
 * while a wave image expands. The other is a button label that blinks for a while when kid mode is
 * off and IsRankStillNoob returns true. Opacity, the first-instance flag and the blink countdown
 * are static, so a cue started in one scene keeps running in the next. Other code reaches every
 * instance on Canvas-tagged objects through the two static helpers, to refresh the rank or start
 * the fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class RankControl : MonoBehaviour
{
	private Color mTextKidColour = Color.white;
	/// <summary>
	/// Static, so a fade started by SetKidWarningEnabled goes on across scene loads and new
	/// instances.
	/// </summary>
	private static float mTextKidOpacity = 0;

	private static bool mIsFirstScriptInstance = true;
	/// <summary>
	/// Static blink countdown; only the first instance to start sets it, so the blinking happens
	/// once per game session rather than once per scene.
	/// </summary>
	private static float mKidWarningSecondsLeft = 0;
	private float mKidWarningSecondsDuration = 20;

	private Text mTextRank;
	private Text mTextKid;
	private Text mTextButtonKid;
	private Image mImageKid;
	private Image mImageKidWave;

	private void Start ()
	{
		bool isUpdateNeeded = false;

		GameObject textRankGameObject = GameObject.Find ("TextRank");

		if (textRankGameObject != null) {
			mTextRank = textRankGameObject.GetComponent<Text> ();
			isUpdateNeeded = true;
		}

		GameObject textKidGameObject = GameObject.Find ("TextKid");

		if (textKidGameObject != null) {
			mTextKid = textKidGameObject.GetComponent<Text> ();

			mTextKidColour = mTextKid.color;
			mTextKid.color = new Color (mTextKidColour.r, mTextKidColour.g, mTextKidColour.b, mTextKidOpacity);
			mTextKid.text = TextManager.GetInstance().GetText (ConfigurationManager.IS_KID_MODE_BRANDED_AS_JUNIOR ? TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_LOBBY_TITLE_JUNIOR : TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_LOBBY_TITLE_KID);

			isUpdateNeeded = true;
		}

		GameObject imageKidGameObject = GameObject.Find ("ImageKid");

		if (imageKidGameObject != null) {
			mImageKid = imageKidGameObject.GetComponent<Image> ();
			isUpdateNeeded = true;
		}

		GameObject imageKidWaveGameObject = GameObject.Find ("ImageKidWave");

		if (imageKidWaveGameObject != null) {
			mImageKidWave = imageKidWaveGameObject.GetComponent<Image> ();
			isUpdateNeeded = true;
		}

		if (mIsFirstScriptInstance) {
			mIsFirstScriptInstance = false;

			// Starts the blink only when the kid-mode switch is not locked, kid mode is off and
			// IsRankStillNoob returns true; otherwise the countdown stays 0.
			mKidWarningSecondsLeft = !ConfigurationManager.IS_ARCADE_KID_MODE_SWITCH_LOCKED && !QuestionGroupManager.GetInstance ().IsKidModeEnabled () && ScoreManager.GetInstance ().IsRankStillNoob () ? mKidWarningSecondsDuration : 0;

			isUpdateNeeded = true;
		}

		GameObject textButtonKidGameObject = GameObject.Find ("TextButtonKid");

		if (textButtonKidGameObject != null) {
			mTextButtonKid = textButtonKidGameObject.GetComponent<Text> ();
			mTextButtonKid.text = TextManager.GetInstance().GetText (ConfigurationManager.IS_KID_MODE_BRANDED_AS_JUNIOR ? TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_LOBBY_BUTTON_JUNIOR : TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_LOBBY_BUTTON_KID);
			// Blink rule: the label is visible on odd whole seconds left and hidden on even ones.
			// For example, 19.4 s shows it, 18.7 s hides it, and 0 leaves it hidden.
			mTextButtonKid.color = new Color (mTextButtonKid.color.r, mTextButtonKid.color.g, mTextButtonKid.color.b, ((int)mKidWarningSecondsLeft % 2 == 0) ? 0f : 1f);

			isUpdateNeeded = true;
		}

		if (isUpdateNeeded) {
			UpdateData ();
		}
	}

	private void Update ()
	{
		if (mTextKid != null) {
			if (mTextKidOpacity > 0 || mTextKid.color.a > 0) {
				// Fades by 0.05 per second, so full opacity takes 20 seconds to reach 0. The extra
				// check on the colour's alpha lets one last frame write alpha 0.
				mTextKidOpacity -= 0.05f * Time.deltaTime;
				mTextKidOpacity = Mathf.Clamp01 (mTextKidOpacity);

				mTextKid.color = new Color (mTextKidColour.r, mTextKidColour.g, mTextKidColour.b, mTextKidOpacity);

				if (mImageKidWave != null) {
					// The wave finishes within the first tenth of the fade: scaleTime reaches 1
					// once opacity falls to 0.9, about 2 seconds in. At opacity 0.95, scaleTime is
					// 0.5, which gives scale 15.5 and alpha 0.5.
					float scaleTime = Mathf.Clamp (10.0f * (1.0f - mTextKidOpacity), 0f, 1f);
					mImageKidWave.transform.localScale = (1.0f + 29f * scaleTime) * Vector3.one;

					mImageKidWave.color = new Color (mTextKidColour.r, mTextKidColour.g, mTextKidColour.b, 1f - scaleTime);
				}
			}
		}

		if (mKidWarningSecondsLeft > 0) {
			// The upper bound is the duration. Once UpdateData zeroes it in kid mode, the
			// countdown drops to 0 on the next frame and the blinking stops.
			mKidWarningSecondsLeft = Mathf.Clamp (mKidWarningSecondsLeft - Time.deltaTime, 0, mKidWarningSecondsDuration);

			if (mTextButtonKid != null) {
				mTextButtonKid.color = new Color (mTextButtonKid.color.r, mTextButtonKid.color.g, mTextButtonKid.color.b, ((int)mKidWarningSecondsLeft % 2 == 0) ? 0f : 1f);
			}
		}
	}

	public void SetKidWarningEnabled (bool isEnabled)
	{
		mTextKidOpacity = isEnabled ? 1.0f : 0.0f;
	}

	public void UpdateData ()
	{
		if (mTextRank != null) {
			int rank = ScoreManager.GetInstance ().GetLocalRank ();

			string onlyStarRank = string.Empty;

			// A rank of 3 gives three filled stars; a rank of 0 or less shows one hollow star.
			for (int i = 0; i < rank; i++) {
				onlyStarRank += "★";
			}

			mTextRank.text = rank > 0 ? onlyStarRank : "☆";
		}

		if (mImageKid != null) {
			Color imageKidColor = mImageKid.color;
			mImageKid.color = new Color (imageKidColor.r, imageKidColor.g, imageKidColor.b, QuestionGroupManager.GetInstance ().IsKidModeEnabled () ? 1.0f : 0.0f);
		}

		if (QuestionGroupManager.GetInstance ().IsKidModeEnabled ()) {
			mKidWarningSecondsDuration = 0.0f;
		}

		// Starts the wave at the kid text's current colour and opacity.
		if (mImageKidWave != null) {
			mImageKidWave.color = mTextKid.color;
		}
	}

	public static void SearchForRankControlComponentsAndUpdateData ()
	{
		// Only RankControl components on objects tagged Canvas are reached.
		GameObject[] canvasArray = GameObject.FindGameObjectsWithTag ("Canvas");

		for (int i = 0; i < canvasArray.Length; i++) {
			if (canvasArray [i].GetComponent<RankControl> () != null) {
				canvasArray [i].GetComponent<RankControl> ().UpdateData ();
			}
		}
	}

	public static void SearchForRankControlComponentsAndSetKidWarningEnabled (bool isEnabled)
	{
		GameObject[] canvasArray = GameObject.FindGameObjectsWithTag ("Canvas");

		for (int i = 0; i < canvasArray.Length; i++) {
			if (canvasArray [i].GetComponent<RankControl> () != null) {
				canvasArray [i].GetComponent<RankControl> ().SetKidWarningEnabled (isEnabled);
			}
		}
	}
}
