/*
 * Fills the online lobby's labels when the screen starts. Title, game, players, countdown and the
 * resign button get strings from TextManager, and the game name, player count and countdown number
 * get "***". Each label is looked up by GameObject name and skipped if not found, so the screen
 * still starts when some labels are absent. Nothing is changed after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingOnlineControl : MonoBehaviour
{
	private const float DEFAULT_MAXIMUM_SECONDS = 30.0f;

	// Use this for initialization
	void Start ()
	{
		// GameObject.Find only returns active objects, so a label that is inactive at Start keeps
		// the text set in the editor.
		GameObject TextTitleLabel = GameObject.Find("TextLoadingOnlineTitle");
        if (TextTitleLabel != null)
        {
			TextTitleLabel.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_ONLINE_LOADING_TITLE);
        }

		GameObject TextGameLabel = GameObject.Find("TextLoadingOnlineGame");
        if (TextGameLabel != null)
        {
			TextGameLabel.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_ONLINE_LOADING_GAME);
        }

		GameObject TextGameNameLabel = GameObject.Find("TextLoadingOnlineGameName");
        if (TextGameNameLabel != null)
        {
			// The game name, player count and countdown number fields get "***", and nothing else
			// in this script changes them.
			TextGameNameLabel.GetComponent<Text>().text = "***";
        }

		GameObject TextNumberOfPlayersLabel = GameObject.Find("TextLoadingOnlinePlayers");
        if (TextNumberOfPlayersLabel != null)
        {
			TextNumberOfPlayersLabel.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_ONLINE_LOADING_PLAYERS);
        }

		GameObject TextNumberOfPlayersNumber = GameObject.Find("TextLoadingOnlinePlayersNumber");
        if (TextNumberOfPlayersNumber != null)
        {
			TextNumberOfPlayersNumber.GetComponent<Text>().text = "***";
        }

		GameObject TextCountdown = GameObject.Find("TextLoadingOnlineCountdown");
        if (TextCountdown != null)
        {
			TextCountdown.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_ONLINE_LOADING_COUNTDOWN);
        }

		GameObject TextCountdownNumber = GameObject.Find("TextLoadingOnlineCountdownNumber");
        if (TextCountdownNumber != null)
        {
			TextCountdownNumber.GetComponent<Text>().text = "***";
        }

		GameObject ButtonResign = GameObject.Find("ButtonResign");
        if (ButtonResign != null)
        {
			// The resign text goes to the first Text found under the button.
			ButtonResign.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_ONLINE_LOADING_RESIGN);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private int mNumberOfCycles = 0;

	private AnimationBeatingTextVersion mLastAnimationBeatingTextVersion = null;
}
