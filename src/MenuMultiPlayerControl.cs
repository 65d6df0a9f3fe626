/*
 * Sets up the local multiplayer screen. It fills the player-count dropdown with 2, or with 2 to 4
 * outside arcade mode, restores the last choice, localizes the labels and reports the player count
 * to the PlayerManager singleton. The chosen index is kept in a static field, so it outlives this
 * component, and the count is always that index plus 2. In arcade mode the cancel button is sent
 * back to the main menu scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;



public class MenuMultiPlayerControl : MonoBehaviour
{
	private Dropdown mDropdownNumberOfPlayers;
	/// <summary>
	/// Static so the choice persists while the program runs; index 0 means 2 players and index 2
	/// means 4.
	/// </summary>
	private static int mDropdownNumberOfPlayersSelectedIndex;



	void Start()
	{
		// Builds the dropdown before the count is pushed, so a count is set even if the player
		// never touches the dropdown.
		StartInternal(false);

		// Example: a stored index of 1 yields 3 players.
		Singleton<PlayerManager>.GetInstance().SetNumberOfPlayersToBeCreated(2 + mDropdownNumberOfPlayersSelectedIndex);
	}

	void Update()
	{

	}



	void DropdownNumberOfPlayersOnValueChangeControl(Dropdown dropDownNumberOfPlayers)
	{
		mDropdownNumberOfPlayersSelectedIndex = dropDownNumberOfPlayers.value;
		// In arcade mode only index 0 exists, so the count here can only be 2.
		Singleton<PlayerManager>.GetInstance().SetNumberOfPlayersToBeCreated(2 + mDropdownNumberOfPlayersSelectedIndex);
	}

	/// <summary>
	/// With false it builds the dropdown options and attaches the listener; with true it would only
	/// rewrite the caption and labels.
	/// </summary>
	void StartInternal(bool isOnlyTextChanged)
	{
		// Dropdown number of players.
		GameObject dropDownNumberOfPlayersObject = GameObject.Find("DropdownNumberOfPlayers");
		if (dropDownNumberOfPlayersObject != null) {
			if (!isOnlyTextChanged) {
				mDropdownNumberOfPlayers = dropDownNumberOfPlayersObject.GetComponent<Dropdown>();
				List<string> dropdownNumberOfPlayersOptions = new List<string>();
				dropdownNumberOfPlayersOptions.Add(2.ToString());
				if (!ConfigurationManager.IS_ARCADE_MODE_ENABLED) {
					dropdownNumberOfPlayersOptions.Add(3.ToString());
					dropdownNumberOfPlayersOptions.Add(4.ToString());
				}
				mDropdownNumberOfPlayers.AddOptions(dropdownNumberOfPlayersOptions);
				// Restored before the listener is attached, so setting it does not run the change
				// handler.
				mDropdownNumberOfPlayers.value = mDropdownNumberOfPlayersSelectedIndex;
				mDropdownNumberOfPlayers.onValueChanged.AddListener(delegate {
					DropdownNumberOfPlayersOnValueChangeControl(mDropdownNumberOfPlayers);
				});
			}
			Text dropdownNumberOfPlayersText = dropDownNumberOfPlayersObject.GetComponentInChildren<Text>();
			if (dropdownNumberOfPlayersText != null) {
				dropdownNumberOfPlayersText.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_NUMBER);
			}
		}

		// TextMenuMultiPlayerTitle.
		GameObject textMenuMultiPlayerTitleObject = GameObject.Find("TextMenuMultiPlayerTitle");
		if (textMenuMultiPlayerTitleObject != null) {
			Text textMenuMultiPlayerTitleText = textMenuMultiPlayerTitleObject.GetComponent<Text>();
			textMenuMultiPlayerTitleText.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MULTIPLAYER_LOCAL_MULTIPLAYER);
		}

		// ButtonOK.
		GameObject buttonOKObject = GameObject.Find("ButtonOK");
		if (buttonOKObject != null) {
			buttonOKObject.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT);
		}
		// ButtonCancel.
		GameObject buttonCancelObject = GameObject.Find("ButtonCancel");
		if (buttonCancelObject != null) {
			buttonCancelObject.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
			if (ConfigurationManager.IS_ARCADE_MODE_ENABLED) {
				// Arcade mode overrides the scene this button loads, pointing Cancel at the main
				// menu.
				buttonCancelObject.GetComponent<ButtonControl>().mSceneNameLoadedOnClick = "SceneMenuMain";
			}
		}
	}
}
