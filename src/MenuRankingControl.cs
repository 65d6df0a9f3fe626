/*
 * Drives the ranking menu. Start fills a dropdown with leaderboard choices and a parallel list of
 * server request keys, then clears the rows and requests the selected board. Each frame, Update
 * polls the network client; a successful fetch re-enables the dropdown, blanks the rows and fills
 * them from the score manager's imported entries. While no request is pending, the board is
 * rebuilt every 4 seconds with names and additional info swapped, and every 16 seconds the current
 * board is requested again. The static methods and static timers act on UI objects found by name,
 * so they are shared by every instance and keep their values between visits to the menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuRankingControl : MonoBehaviour
{
    /// <summary>
    /// Row text colours for normal rows, the current player's row and rows of unregistered players.
    /// BuildLeaderboard only recolours rows whose colour is not mColorUnknown, so a greyed row
    /// stays grey until CleanLeaderboard resets it.
    /// </summary>
    private static Color mColorNormal = new Color(0.019607844f, 0.37254903f, 0.54509807f, 1f);
    private static Color mColorHighlighted = new Color(1f, 0.4f, 0f, 1f);
    private static Color mColorUnknown = new Color(0.627451f, 0.627451f, 0.627451f, 1f);

    /// <summary>
    /// Seconds since the last automatic re-request; reaching 16 triggers a quiet refresh in Update.
    /// </summary>
    private float mRefreshSecondsPassed = 0.0f;

    private Dropdown mDropdownRegion;

    /// <summary>
    /// Request keys sent to the server, kept index-for-index with the dropdown's display options so
    /// that the dropdown value selects the key.
    /// </summary>
    private List<string> mLeaderboardList;
    /// <summary>
    /// Static, so the chosen board is selected again the next time this menu starts.
    /// </summary>
    private static int mDropdownRegionSelectedIndex = 0;

    /// <summary>
    /// Shared with the static UpdateLeaderboard: the seconds spent in the current frame, and
    /// whether that frame shows names or additional info.
    /// </summary>
    private static float mRankingFrameSecondsPassed = 0.0f;
    private static bool mIsNameUsedInCurrentRankingFrame = true;

    /// <summary>
    /// Builds the two parallel lists, restores the last selection, sends the first request and
    /// localizes the title and back button.
    /// </summary>
    private void Start()
    {
        GameObject dropdownObject = GameObject.Find("DropdownRegion");
        if (dropdownObject != null)
        {
            mDropdownRegion = dropdownObject.GetComponent<Dropdown>();

            List<string> mLeaderboardDisplayList = new List<string>();
            mLeaderboardList = new List<string>();
            
            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_WORLD));
            mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_WORLD));

            // The player's current region matches at most one of these checks, so the list holds
            // World, then zero or one regional board, then the rest. An index such as 2 can
            // therefore mean different boards for players in different regions.
            if (Singleton<PlayerManager>.GetInstance().GetCurrentRegion() == ScoreManager.RegionType.REGION_TYPE_EUROPE)
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_EUROPE));
                mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_EUROPE));
            }

            if (Singleton<PlayerManager>.GetInstance().GetCurrentRegion() == ScoreManager.RegionType.REGION_TYPE_ASIA)
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_ASIA));
                mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_ASIA));
            }

            if (Singleton<PlayerManager>.GetInstance().GetCurrentRegion() == ScoreManager.RegionType.REGION_TYPE_NORTH_AMERICA)
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_NORTH_AMERICA));
                mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_NORTH_AMERICA));
            }

            if (Singleton<PlayerManager>.GetInstance().GetCurrentRegion() == ScoreManager.RegionType.REGION_TYPE_SOUTH_AMERICA)
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_SOUTH_AMERICA));
                mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_SOUTH_AMERICA));
            }

            if (Singleton<PlayerManager>.GetInstance().GetCurrentRegion() == ScoreManager.RegionType.REGION_TYPE_OCEANIA)
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_OCEANIA));
                mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_OCEANIA));
            }

            if (Singleton<PlayerManager>.GetInstance().GetCurrentRegion() == ScoreManager.RegionType.REGION_TYPE_AFRICA)
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_AFRICA));
                mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_AFRICA));
            }

            if (Singleton<PlayerManager>.GetInstance().GetCurrentRegion() == ScoreManager.RegionType.REGION_TYPE_ANTARCTICA)
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_ANTARCTICA));
                mLeaderboardList.Add(Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_ANTARCTICA));
            }

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_TOURNAMENT_WINNERS));
            // Tournament winners use a fixed request key instead of a label from ScoreManager.
            mLeaderboardList.Add("high_score");

            // For game boards the localized game label is both the display text and the request
            // key.
            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_0));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_0));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_1));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_1));

            // Optional entry; when it is disabled, every later index shifts down by one.
            if (Singleton<ConfigurationManager>.GetInstance().IsTournamentCurieEnabled())
            {
                mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_2));
                mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_2));
            }

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_4));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_4));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_11));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_11));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_17));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_17));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_18));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_18));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_24));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_24));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_25));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_25));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_GYMKHANA_STD));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_GYMKHANA_STD));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_GYMKHANA_ODS));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_GYMKHANA_ODS));

            mLeaderboardDisplayList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_GYMKHANA_FEM));
            mLeaderboardList.Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_GYMKHANA_FEM));

            mDropdownRegion.AddOptions(mLeaderboardDisplayList);
            // Options are added before the value is set, and the dropdown keeps it within them, so
            // the stored index is read back to refer to the entry shown. The listener is attached
            // after that, so restoring the value does not fire DropdownRegionChanged and send a
            // request on top of the one below.
            mDropdownRegion.value = mDropdownRegionSelectedIndex;
            mDropdownRegionSelectedIndex = mDropdownRegion.value;

            mDropdownRegion.onValueChanged.AddListener(delegate { DropdownRegionChanged(mDropdownRegion); });
        }
        CleanLeaderboard();
        RequestLeaderboard(mDropdownRegionSelectedIndex);

        GameObject textTItleObject = GameObject.Find("TextMenuRankingTitle");
        if (textTItleObject != null)
        {
            textTItleObject.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_TITLE);
        }

        GameObject menuBackButton = GameObject.Find("ButtonBack");
        if (menuBackButton != null)
        {
            // *Back Button
            menuBackButton.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_BACK);
        }
    }

    /// <summary>
    /// Resets every row of the name and score columns to normal colour, with either the loading
    /// text or a blank. It skips a column whose object is not found by name.
    /// </summary>
    public static void CleanLeaderboard(bool isCleanVerbose = true)
    {
        GameObject playerRankingNameColumnObject = GameObject.Find("ImageRankingNameColumn");
        if (playerRankingNameColumnObject != null)
        {
            Image playerRankingNameColumn = playerRankingNameColumnObject.GetComponent<Image>();
            List<Image> listOfPlayerName = new List<Image>();
            playerRankingNameColumn.GetComponentsInChildren<Image>(listOfPlayerName);

            listOfPlayerName.RemoveAt(0);     // first element is not an actual player name

            for (int iNameIndex = 0; iNameIndex < listOfPlayerName.Count; iNameIndex++)
            {
                // Verbose mode shows the loading text. Otherwise a single space is written, which
                // is used just before fresh data replaces the rows.
                listOfPlayerName[iNameIndex].GetComponentInChildren<Text>().text = (isCleanVerbose ? Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_LOADING) : " ");
                // This is the only place in this class that clears a grey colour, because
                // BuildLeaderboard leaves grey rows as they are.
                listOfPlayerName[iNameIndex].GetComponentInChildren<Text>().color = mColorNormal;
            }
        }

        GameObject playerRankingScoreColumnObject = GameObject.Find("ImageRankingScoreColumn");
        if (playerRankingScoreColumnObject != null)
        {
            Image playerRankingScoreColumn = playerRankingScoreColumnObject.GetComponent<Image>();
            List<Image> listOfPlayerScore = new List<Image>();
            playerRankingScoreColumn.GetComponentsInChildren<Image>(listOfPlayerScore);

            listOfPlayerScore.RemoveAt(0);     // first element is not an actual player score

            for (int iScoreIndex = 0; iScoreIndex < listOfPlayerScore.Count; iScoreIndex++)
            {
                listOfPlayerScore[iScoreIndex].GetComponentInChildren<Text>().text = (isCleanVerbose ? Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_LOADING) : " ");
                listOfPlayerScore[iScoreIndex].GetComponentInChildren<Text>().color = mColorNormal;
            }
        }
    }

    /// <summary>
    /// Fills each row from ScoreManager entry i. playerIndex marks the row to highlight, and
    /// isNameUsed chooses between names and additional info. The name column is processed first
    /// because score colours copy the grey state of the name row at the same index.
    /// </summary>
    public static void BuildLeaderboard(int playerIndex, bool isNameUsed = true)
    {
        int numberOfLeaderboardEntries = Singleton<ScoreManager>.GetInstance().GetNumberOfScoreEntries();

        GameObject playerRankingNameColumnObject = GameObject.Find("ImageRankingNameColumn");
        List<Image> listOfCurrentPlayerName = new List<Image>();
        if (playerRankingNameColumnObject != null)
        {
            Image playerRankingNameColumn = playerRankingNameColumnObject.GetComponent<Image>();
            playerRankingNameColumn.GetComponentsInChildren<Image>(listOfCurrentPlayerName);

            listOfCurrentPlayerName.RemoveAt(0);     // first element is not an actual player name

            for (int iNameIndex = 0; iNameIndex < listOfCurrentPlayerName.Count; iNameIndex++)
            {
                bool isCurrentPlayer = (iNameIndex == playerIndex);

                // With isNameUsed false, the additional info is shown, but an entry with empty
                // info falls back to its name so the row is never blank.
                string playerName = (isNameUsed || Singleton<ScoreManager>.GetInstance().GetScoreEntry(iNameIndex).GetAdditionalInfo() == ""
                    ? Singleton<ScoreManager>.GetInstance().GetScoreEntry(iNameIndex).GetName()
                    : Singleton<ScoreManager>.GetInstance().GetScoreEntry(iNameIndex).GetAdditionalInfo()
                );
                // Rows past the entry count are emptied. Otherwise the text is the
                // other-leaderboard position plus one, then two spaces and the name, so position 0
                // with name X gives "1.  X".
                listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().text =
                    (iNameIndex < numberOfLeaderboardEntries
                        ? ((Singleton<ScoreManager>.GetInstance().GetScoreEntry(iNameIndex).GetPositionInOtherLeaderboard() + 1).ToString("D1"))
                            + ".  " + playerName
                        : string.Empty
                    );
                // This check runs while the text still contains the unregistered marker. Rows
                // already grey keep their colour; otherwise the player's row is highlighted, a row
                // with the marker is greyed, and the rest are normal.
                if (listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().color != mColorUnknown)
                {
                    listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().color = (isCurrentPlayer ? mColorHighlighted :
                        listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().text.Contains(PlayerManager.NICKNAME_UNREGISTERED_STRING) ?
                        mColorUnknown : mColorNormal);
                }
                // The marker is stripped only after the colour is decided; reversing these steps
                // would stop unregistered rows from being detected.
                listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().text = listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().text.Replace(PlayerManager.NICKNAME_UNREGISTERED_STRING, "");
                // An invalid nickname is shown as the localized anonymous label.
                listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().text = listOfCurrentPlayerName[iNameIndex].GetComponentInChildren<Text>().text.Replace(PlayerManager.NICKNAME_INVALID, Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS));
            }
        }

        GameObject playerRankingScoreColumnObject = GameObject.Find("ImageRankingScoreColumn");
        if (playerRankingScoreColumnObject != null)
        {
            Image playerRankingScoreColumn = playerRankingScoreColumnObject.GetComponent<Image>();
            List<Image> listOfPlayerScore = new List<Image>();
            playerRankingScoreColumn.GetComponentsInChildren<Image>(listOfPlayerScore);

            listOfPlayerScore.RemoveAt(0);     // first element is not an actual player score

            for (int iScoreIndex = 0; iScoreIndex < listOfPlayerScore.Count; iScoreIndex++)
            {
                bool isCurrentPlayer = (iScoreIndex == playerIndex);

                listOfPlayerScore[iScoreIndex].GetComponentInChildren<Text>().text
                    = (iScoreIndex < numberOfLeaderboardEntries ? Singleton<ScoreManager>.GetInstance().GetScoreEntry(iScoreIndex).GetScore().ToString() : string.Empty);
                if (listOfPlayerScore[iScoreIndex].GetComponentInChildren<Text>().color != mColorUnknown)
                {
                    // When both columns have the same row count, a score row follows the grey
                    // state of its name row. The score text itself only holds the number.
                    if (listOfCurrentPlayerName.Count == listOfPlayerScore.Count && listOfCurrentPlayerName[iScoreIndex].GetComponentInChildren<Text>().color == mColorUnknown)
                    {
                        listOfPlayerScore[iScoreIndex].GetComponentInChildren<Text>().color = mColorUnknown;
                    }
                    else
                    {
                        listOfPlayerScore[iScoreIndex].GetComponentInChildren<Text>().color = (isCurrentPlayer ? mColorHighlighted :
                            listOfPlayerScore[iScoreIndex].GetComponentInChildren<Text>().text.Contains(PlayerManager.NICKNAME_UNREGISTERED_STRING) ?
                            mColorUnknown : mColorNormal);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called every frame. isTimeControlEnabled is the dropdown's interactable state, so
    /// alternation pauses while a request is pending.
    /// </summary>
    public static void UpdateLeaderboard(bool isTimeControlEnabled = true)
    {
        mRankingFrameSecondsPassed += Time.deltaTime;
        // The timer keeps counting while alternation is disabled. For example, after a 6 second
        // wait the swap happens on the first enabled frame, and the timer then restarts from 0.
        if (isTimeControlEnabled && mRankingFrameSecondsPassed >= 4.0f)
        {
            mRankingFrameSecondsPassed = 0.0f;
            mIsNameUsedInCurrentRankingFrame = !mIsNameUsedInCurrentRankingFrame;
            // The entries are re-imported and the board is rebuilt without CleanLeaderboard, so
            // colour and text change in place.
            MenuRankingControl.BuildLeaderboard(Singleton<ScoreManager>.GetInstance().ImportScoreEntriesAndReturnPlayerIndex(false), mIsNameUsedInCurrentRankingFrame);
        }
    }

    // RANKING

    private void RequestLeaderboard(int leaderboardIndex)
    {
        // The dropdown is locked until UpdateNet sees this request succeed or fail. That also
        // pauses name alternation and stops a second selection from starting a second request.
        mDropdownRegion.interactable = false;
        Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, mLeaderboardList[leaderboardIndex]);
    }

    /// <summary>
    /// Stores the selection in the static index and requests that board. The quiet path skips
    /// clearing, so the old rows stay visible until new data arrives.
    /// </summary>
    private void DropdownRegionChanged(Dropdown dropDowRegion, bool isCleanVerbose = true)
    {
        mDropdownRegionSelectedIndex = dropDowRegion.value;

        if (isCleanVerbose)
        {
            MenuRankingControl.CleanLeaderboard();
        }

        RequestLeaderboard(mDropdownRegionSelectedIndex);
    }



    /// <summary>
    /// Polls the outcome of the leaderboard requests each frame; each successful or failed outcome
    /// unlocks the dropdown.
    /// </summary>
    private void UpdateNet()
    {
        if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS))
        {
            mDropdownRegion.interactable = true;
            // The rows are blanked rather than set to loading and colours are reset, then the
            // imported entries are written and the player's row index is highlighted.
            MenuRankingControl.CleanLeaderboard(false);
            MenuRankingControl.BuildLeaderboard(Singleton<ScoreManager>.GetInstance().ImportScoreEntriesAndReturnPlayerIndex(false));
        }
        else if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL))
        {
            mDropdownRegion.interactable = true;
        }

        // A success or failure of the second leaderboard request only unlocks the dropdown; it
        // does not rebuild the rows.
        if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS))
        {
            mDropdownRegion.interactable = true;
        }
        else if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL))
        {
            mDropdownRegion.interactable = true;
        }
    }


    /// <summary>
    /// The order within one frame is: periodic re-request, then polling the network, then the 4
    /// second name/info alternation, which is gated on the dropdown being unlocked.
    /// </summary>
    void Update()
    {
        mRefreshSecondsPassed += Time.deltaTime;
        if (mRefreshSecondsPassed >= 16.0f)
        {
            // Re-requests the current board every 16 seconds without showing loading text, so the
            // rows do not flicker.
            DropdownRegionChanged(mDropdownRegion, false);
            mRefreshSecondsPassed = 0.0f;
        }

        UpdateNet();
        // While a request is pending the dropdown is locked, so this call only advances the timer.
        MenuRankingControl.UpdateLeaderboard(mDropdownRegion.interactable);
    }
}
