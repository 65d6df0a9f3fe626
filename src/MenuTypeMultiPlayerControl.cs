/*
 * Offers a choice between online and local multiplayer and points the OK button at the matching
 * next scene. Start fixes the default choice and calls StartInternal, which fills the dropdown and
 * finds OK. Each later change writes the chosen scene name into the OK button's ButtonControl.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using System.Collections.Generic;

public class MenuTypeMultiPlayerControl : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance, but Start resets it each time from
	/// IS_ARCADE_MODE_ENABLED: 1 (local) in arcade mode, 0 (online) otherwise.
	/// </summary>
	private static int mDropdownTypeMultiPlayerSelectedIndex;

	private Dropdown mDropdownTypeMultiPlayer;

	private Button mButtonOK;

	/// <summary>
	/// Indexed like the dropdown options: 0 (online) leads to SceneMenuLogin and 1 (local) to
	/// SceneMenuMultiPlayer, so the two lists must keep the same order.
	/// </summary>
	private List<string> mNextSceneNameList;

	private void Start ()
	{
		mNextSceneNameList = new List<string> ();
		mNextSceneNameList.Add ("SceneMenuLogin");
		mNextSceneNameList.Add ("SceneMenuMultiPlayer");

		mDropdownTypeMultiPlayerSelectedIndex = ConfigurationManager.IS_ARCADE_MODE_ENABLED ? 1 : 0;

		StartInternal (false);
	
		// Runs after StartInternal because mButtonOK is found there. The initial dropdown value is
		// set before the listener exists, so this is the only place the default scene is applied.
		if (mButtonOK != null) {
			mButtonOK.GetComponent<ButtonControl> ().mSceneNameLoadedOnClick = mNextSceneNameList [mDropdownTypeMultiPlayerSelectedIndex];
		}
	}

	private void Update ()
	{

	}

	private void DropdownTypeMultiPlayerChanged (Dropdown dropDowTypeMultiplayer)
	{
		mDropdownTypeMultiPlayerSelectedIndex = dropDowTypeMultiplayer.value;

		if (mButtonOK != null) {
			mButtonOK.GetComponent<ButtonControl> ().mSceneNameLoadedOnClick = mNextSceneNameList [mDropdownTypeMultiPlayerSelectedIndex];
		}
	}

	private void StartInternal (bool isOnlyTextChanged)
	{
		GameObject dropDownTypeMultiPlayerGameObject = GameObject.Find ("DropdownTypeMultiPlayer");

		if (dropDownTypeMultiPlayerGameObject != null) {
			if (!isOnlyTextChanged) {
				mDropdownTypeMultiPlayer = dropDownTypeMultiPlayerGameObject.GetComponent<Dropdown> ();

				List<string> optionList = new List<string> ();

				optionList.Add (TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_ONLINE));
				optionList.Add (TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_LOCAL));

				mDropdownTypeMultiPlayer.AddOptions (optionList);

				// Set before AddListener so this does not call DropdownTypeMultiPlayerChanged;
				// Start applies the default instead.
				mDropdownTypeMultiPlayer.value = mDropdownTypeMultiPlayerSelectedIndex;

				mDropdownTypeMultiPlayer.onValueChanged.AddListener (delegate {
					DropdownTypeMultiPlayerChanged (mDropdownTypeMultiPlayer);
				});
			}

			Text dropDownTypeMultiPlayerText = dropDownTypeMultiPlayerGameObject.GetComponentInChildren<Text> ();

			if (dropDownTypeMultiPlayerText != null) {
				dropDownTypeMultiPlayerText.text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_TYPE);
			}
		}

		GameObject textMenuTypeMultiPlayerTitleGameObject = GameObject.Find ("TextMenuTypeMultiPlayerTitle");

		if (textMenuTypeMultiPlayerTitleGameObject != null) {
			textMenuTypeMultiPlayerTitleGameObject.GetComponent <Text> ().text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_TITLE);
		}

		GameObject buttonOKGameObject = GameObject.Find ("ButtonOK");

		if (buttonOKGameObject != null) {
			mButtonOK = buttonOKGameObject.GetComponent<Button> ();
			mButtonOK.GetComponentInChildren<Text> ().text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_GENERAL_ACCEPT);
		}

		GameObject buttonCancelGameObject = GameObject.Find ("ButtonCancel");

		if (buttonCancelGameObject != null) {
			buttonCancelGameObject.GetComponent<Button> ().GetComponentInChildren<Text> ().text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
		}
	}
}
