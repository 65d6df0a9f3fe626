/*
 * Drives the online menu. Start localizes the title and button labels and stores the world region
 * label as the current game name. When gymkhana is enabled it shows that button, moves global and
 * tournament one slot up and leaderboard and sign-out one slot down, and links the tournament and
 * leaderboard navigation neighbours to it; otherwise it hides the gymkhana button. Each frame,
 * Update checks the sign-out result from NetClientManager and then consumes the click flags that
 * ButtonControl sets. A sign-out click disables its button and sends the request. Success clicks
 * the hidden ghost button to move on, and failure enables sign-out again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOnlineControl : MonoBehaviour
{
	private Button mButtonGymkhana;
	private Button mButtonGlobal;
	private Button mButtonSignOut;
	/// <summary>
	/// Never clicked by the player here; its onClick is invoked from code after a successful
	/// sign-out.
	/// </summary>
	private Button mButtonGhostNextScene;



	void Start()
	{
		// TextMenuOnlineTitle.
		GameObject textMenuOnlineTitleObject = GameObject.Find("TextMenuOnlineTitle");
		if (textMenuOnlineTitleObject != null) {
			Text textMenuOnlineTitleObjectText = textMenuOnlineTitleObject.GetComponent<Text>();
			textMenuOnlineTitleObjectText.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_TITLE);
		}

		// One button slot of 110 units, used to spread the other buttons apart around the gymkhana
		// button.
		Vector2 moveUp = 110.0f * Vector2.up;
		Vector2 moveDown = 110.0f * Vector2.down;
		// Stays false when the gymkhana object is missing, has no Button, or gymkhana is disabled,
		// and in those cases no other button is moved.
		bool isGymkhanaActive = false;

		// ButtonGymkhana.
		GameObject buttonGymkhanaObject = GameObject.Find("ButtonGymkhana");
		if (buttonGymkhanaObject != null) {
			mButtonGymkhana = buttonGymkhanaObject.GetComponent<Button>();
			if (mButtonGymkhana != null) {
				if (ConfigurationManager.IS_GYMKHANA_ENABLED) {
					isGymkhanaActive = true;
					mButtonGymkhana.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_GYMKHANA);
				}
				else {
					mButtonGymkhana.gameObject.SetActive(false);
				}
			}
		}

		// ButtonGlobal.
		GameObject buttonGlobalObject = GameObject.Find("ButtonGlobal");
		if (buttonGlobalObject != null) {
			mButtonGlobal = buttonGlobalObject.GetComponent<Button>();
			mButtonGlobal.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_GLOBAL_COMPETITION);
			if (isGymkhanaActive) {
				mButtonGlobal.GetComponent<RectTransform>().anchoredPosition += moveUp;
			}
		}

		// ButtonTournament.
		GameObject buttonTournamentObject = GameObject.Find("ButtonTournament");
		if (buttonTournamentObject != null) {
			buttonTournamentObject.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_TOURNAMENT);
			if (isGymkhanaActive) {
				buttonTournamentObject.GetComponent<RectTransform>().anchoredPosition += moveUp;
				// The NeighbourSet down link from tournament and the up link from leaderboard both
				// point at the gymkhana button, placing it between them for navigation.
				buttonTournamentObject.GetComponent<NeighbourSet>().mDown = mButtonGymkhana;
			}
		}

		// ButtonLeaderboard.
		GameObject buttonLeaderboardObject = GameObject.Find("ButtonLeaderboard");
		if (buttonLeaderboardObject != null) {
			buttonLeaderboardObject.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_LEADERBOARD);
			if (isGymkhanaActive) {
				buttonLeaderboardObject.GetComponent<RectTransform>().anchoredPosition += moveDown;
				buttonLeaderboardObject.GetComponent<NeighbourSet>().mUp = mButtonGymkhana;
			}
		}

		// ButtonSignOut.
		GameObject buttonSignOutObject = GameObject.Find("ButtonSignOut");
		if (buttonSignOutObject != null) {
			mButtonSignOut = buttonSignOutObject.GetComponent<Button>();
			mButtonSignOut.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_SIGN_OUT);
			if (isGymkhanaActive) {
				buttonSignOutObject.GetComponent<RectTransform>().anchoredPosition += moveDown;
			}
		}

		// ButtonGhostNextScene.
		GameObject buttonGhostNextSceneObject = GameObject.Find("ButtonGhostNextScene");
		if (buttonGhostNextSceneObject != null) {
			mButtonGhostNextScene = buttonGhostNextSceneObject.GetComponent<Button>();
		}

		// Player.
		Singleton<PlayerManager>.GetInstance().SetCurrentGameName(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_WORLD));
	}

	private void UpdateGlobalCompetitionRequest()
	{
		// Consumes the click flag so the same click is not handled again next frame; the button
		// stays interactable.
		if (mButtonGlobal.GetComponent<ButtonControl>().IsClickFlagOn()) {
			mButtonGlobal.GetComponent<ButtonControl>().ResetClickFlag();
			mButtonGlobal.interactable = true;
		}
	}

	private void UpdateSignOutRequest() {
		if (mButtonSignOut.GetComponent<ButtonControl>().IsClickFlagOn()) {
			mButtonSignOut.GetComponent<ButtonControl>().ResetClickFlag();
			// Disabled while the request is pending, so further clicks cannot send a second
			// sign-out.
			mButtonSignOut.interactable = false;
			Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT);
		}
	}

	private void UpdateNet() {
		// Failure is checked only when success is not reported on that frame.
		if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS)) {
			// Runs the listeners attached to the ghost button, which handle the move to the next
			// screen.
			mButtonGhostNextScene.onClick.Invoke();
		}
		else if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL)) {
			// Enables the button again so the player can retry signing out.
			mButtonSignOut.interactable = true;
		}
	}

	void Update()
	{
		// Results are handled before new clicks, so a sign-out sent this frame is checked no
		// earlier than the next frame.
		UpdateNet();
		UpdateGlobalCompetitionRequest();
		UpdateSignOutRequest();
	}
}
