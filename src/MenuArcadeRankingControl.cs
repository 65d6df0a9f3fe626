/*
 * Shows the arcade leaderboard as two parallel columns of row images, one for names and one for
 * scores, with up to ten entries from ScoreManager. Start clears both columns and sets the title
 * and back labels. It then builds the board, highlighting the row just ranked or, failing that,
 * row 0. Rows for unregistered players turn grey, and that grey persists until CleanLeaderboard
 * resets colours. On the first Update after a fresh arcade ranking, the just-ranked flag is
 * cleared and joystick control may be handed to a player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MenuArcadeRankingControl : MonoBehaviour
{
	/// <summary>
	/// Colour for ordinary rows. CleanLeaderboard resets every row to it.
	/// </summary>
	private static Color mColorNormal = new Color(5.0f / 255.0f, 95.0f / 255.0f, 139.0f / 255.0f, 1.0f);
    private static Color mColorHighlighted = new Color(1.0f, 0.4f, 0.0f, 1.0f); // Orange
    /// <summary>
    /// Grey that marks unregistered players. Once a row is this colour, BuildLeaderboard never
    /// changes it.
    /// </summary>
    private static Color mColorUnknown = new Color(160.0f / 255.0f, 160.0f / 255.0f, 160.0f / 255.0f, 1.0f);
    private static int mDropdownRegionSelectedIndex = 0;
    private static float mRankingFrameSecondsPassed = 0.0f;
    private static bool mIsNameUsedInCurrentRankingFrame = true;

	// Use this for initialization
	void Start ()
	{
		CleanLeaderboard();

        GameObject TextRankingTitleLabel = GameObject.Find("TextMenuRankingTitle");
        if (TextRankingTitleLabel != null)
        {
			TextRankingTitleLabel.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_TITLE);
        }

        GameObject ButtonBackComponent = GameObject.Find("ButtonBack");
        if (ButtonBackComponent != null)
        {
			ButtonBackComponent.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_BACK);
        }
        
        // If nobody was just ranked, index 0 is passed, so the top row is highlighted.
        BuildLeaderboard(Singleton<ScoreManager>.GetInstance().GetArcadeJustRanked() ? Singleton<ScoreManager>.GetInstance().GetArcadeIndexToBeRanked() : 0);
    }

    public static void CleanLeaderboard(bool isCleanVerbose = true)
    {
        GameObject ImageRankingNameColumn = GameObject.Find("ImageRankingNameColumn");
        if (ImageRankingNameColumn != null)
        {
            Image ImageRankingNameColumnComponent = ImageRankingNameColumn.GetComponent<Image>();
            List<Image> imageChildren = new List<Image>();
            ImageRankingNameColumnComponent.GetComponentsInChildren<Image>(imageChildren);
            // GetComponentsInChildren includes the column's own Image first, so removing index 0
            // leaves only the row images.
            imageChildren.RemoveAt(0); // Remove background image
            for (int imageIndex = 0; imageIndex < imageChildren.Count; imageIndex++)
            {
                // Each row shows either the localized loading text or a single space. Its colour
                // is reset to normal, which is the only place the persistent grey is cleared.
                imageChildren[imageIndex].GetComponentInChildren<Text>().text = (isCleanVerbose ? Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_LOADING) : " ");
                imageChildren[imageIndex].GetComponentInChildren<Text>().color = mColorNormal;
            }
        }
        GameObject ImageRankingScoreColumn = GameObject.Find("ImageRankingScoreColumn");
        if (ImageRankingScoreColumn != null)
        {
            Image ImageRankingScoreColumnComponent = ImageRankingScoreColumn.GetComponent<Image>();
            List<Image> imageChildren = new List<Image>();
            ImageRankingScoreColumnComponent.GetComponentsInChildren<Image>(imageChildren);
            imageChildren.RemoveAt(0); // Remove background image
            for (int imageIndex = 0; imageIndex < imageChildren.Count; imageIndex++)
            {
                imageChildren[imageIndex].GetComponentInChildren<Text>().text = (isCleanVerbose ? Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_LOADING) : " ");
                imageChildren[imageIndex].GetComponentInChildren<Text>().color = mColorNormal;
            }
        }
    }

    public static void BuildLeaderboard(int playerIndex, bool isNameUsed = true)
    {
        Debug.Log("PlayerIndex: " + playerIndex);
        // Holds at most ten entries. With fewer entries, the extra score rows stay blank.
        int maxToVisualize = Mathf.Clamp(Singleton<ScoreManager>.GetInstance().GetNumberOfScoreEntries(), 0, 10);
        GameObject ImageRankingNameColumn = GameObject.Find("ImageRankingNameColumn");
        List<Image> imageChildren = new List<Image>();
        if (ImageRankingNameColumn != null)
        {
            ImageRankingNameColumn.GetComponent<Image>().GetComponentsInChildren<Image>(imageChildren);
            imageChildren.RemoveAt(0); // Remove background image
            for (int imageIndex = 0; imageIndex < imageChildren.Count; imageIndex++)
            {
                bool isPlayerToBeHighlighted = imageIndex == playerIndex;
                string playerName = Singleton<ScoreManager>.GetInstance().GetScoreEntry(imageIndex).GetName();

                // The "D1" format means at least one digit, so the rows read " 1.", " 2." and so
                // on up to " 10.".
                imageChildren[imageIndex].GetComponentInChildren<Text>().text = " " + (imageIndex + 1).ToString("D" + 1.ToString()) + ".  " + playerName; // Due to the font layout, behaves a bit differently on positioning the tab without text, therefore this work around
                if (imageChildren[imageIndex].GetComponentInChildren<Text>().color != mColorUnknown)
                {
                    // The colour is chosen while the unregistered marker is still in the text, so
                    // the two Replace calls below have to stay after this check.
                    imageChildren[imageIndex].GetComponentInChildren<Text>().color = (isPlayerToBeHighlighted ? mColorHighlighted : (imageChildren[imageIndex].GetComponentInChildren<Text>().text.Contains(PlayerManager.NICKNAME_UNREGISTERED_STRING) ? mColorUnknown : mColorNormal));
                }
                imageChildren[imageIndex].GetComponentInChildren<Text>().text = imageChildren[imageIndex].GetComponentInChildren<Text>().text.Replace(PlayerManager.NICKNAME_UNREGISTERED_STRING, "");
                // The invalid nickname is swapped for the localized anonymous label after the
                // marker has been removed.
                imageChildren[imageIndex].GetComponentInChildren<Text>().text = imageChildren[imageIndex].GetComponentInChildren<Text>().text.Replace(PlayerManager.NICKNAME_INVALID, Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS));
            }
        }
        GameObject ImageRankingScoreColumn = GameObject.Find("ImageRankingScoreColumn");
        if (ImageRankingScoreColumn != null)
        {
            Image ImageRankingScoreColumnComponent = ImageRankingScoreColumn.GetComponent<Image>();
            List<Image> imageChildren2 = new List<Image>();
            ImageRankingScoreColumnComponent.GetComponentsInChildren<Image>(imageChildren2);
            imageChildren2.RemoveAt(0); // Remove background image
            for (int imageIndex = 0; imageIndex < imageChildren2.Count; imageIndex++)
            {
                bool isPlayerToBeHighlighted = imageIndex == playerIndex;
                imageChildren2[imageIndex].GetComponentInChildren<Text>().text = (imageIndex >= maxToVisualize ? string.Empty : Singleton<ScoreManager>.GetInstance().GetScoreEntry(imageIndex).GetScore().ToString());
                // A trailing space is added to every score cell, blank ones included.
                imageChildren2[imageIndex].GetComponentInChildren<Text>().text += " "; // Due to the font layout, behaves a bit differently on positioning the tab without text, therefore this work around
                if (imageChildren2[imageIndex].GetComponentInChildren<Text>().color != mColorUnknown)
                {
                    // When both columns have the same number of rows, a grey name row also makes
                    // the score in that row grey, so the row's colour is the same across both
                    // columns.
                    if (imageChildren.Count == imageChildren2.Count && imageChildren[imageIndex].GetComponentInChildren<Text>().color == mColorUnknown)
                    {
                        imageChildren2[imageIndex].GetComponentInChildren<Text>().color = mColorUnknown; // Must match the name rank color position
                    }
                    else
                    {
                        imageChildren2[imageIndex].GetComponentInChildren<Text>().color = (isPlayerToBeHighlighted ? mColorHighlighted : (imageChildren2[imageIndex].GetComponentInChildren<Text>().text.Contains(PlayerManager.NICKNAME_UNREGISTERED_STRING) ? mColorUnknown : mColorNormal));
                    }
                }
            }
        }
    }

	// Update is called once per frame
	void Update ()
	{
        // Runs only on the first frame, after Start has built the board with the just-ranked
        // highlight.
        if (mIsFirstUpdate)
        {
            mIsFirstUpdate = false; // Important to be first, since the update will re-iterate to display the correct information
            if (Singleton<ScoreManager>.GetInstance().GetArcadeJustRanked() && ConfigurationManager.IS_ARCADE_MODE_ENABLED)
            {
                Debug.Log("Disabled");
                // Clearing the flag means that the next time this screen starts it highlights row
                // 0 instead of the same row again.
                Singleton<ScoreManager>.GetInstance().SetArcadeJustRanked(false);
                // When the top-scoring player index is below PLAYER_ID_2, the second joystick is
                // put in charge only if that index is PLAYER_ID_1.
                if (Singleton<PlayerManager>.GetInstance().GetHighestScorePlayerIndex() < (int)GamepadManager.PlayerID.PLAYER_ID_2)
                {
                    SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSecondJoystickInCharge(Singleton<PlayerManager>.GetInstance().GetHighestScorePlayerIndex() == (int)GamepadManager.PlayerID.PLAYER_ID_1);
                }
            }
        }
	}

    private float mRefreshSecondsPassed = 0.0f;
    private Dropdown mDropdownRegion = null;
    private List<string> mLeaderboardList = null;
    /// <summary>
    /// Set to false on the first frame, which makes the block in Update run once per instance.
    /// </summary>
    private bool mIsFirstUpdate = true;
}
