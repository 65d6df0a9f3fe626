/*
 * Drives the tournament lobby screen, where the player picks a region and one of the open
 * tournament games. Start builds eight localized region names and eight empty per-region game
 * lists. It then wires the scene widgets through StartInternal and asks NetClientManager for each
 * tournament leaderboard. Every frame, UpdateNet waits until every requested leaderboard reports a
 * version other than -1, then lists each game whose version is odd and rebuilds the game dropdown.
 * Every ten seconds Update empties the selected region's list so it is rebuilt from fresh data.
 * The selected region and game indices are shared state that index both mGames and
 * mGameOptionList, and a Join click stores the chosen name and fires a hidden button to leave the
 * lobby.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MenuLobbyControl : MonoBehaviour {
    const bool IS_TEST_SELECTION_RESTRICTED = false;
    public const bool IS_TEST_ACCESS_BLOCKED = true;

    InputField mInputFieldNickname = null;
    Dropdown mDropdownRegionSelection = null;
    Dropdown mDropdownGameSelection = null;
    /// <summary>
    /// Hidden button whose onClick is invoked after a join, so the scene change lives in whatever
    /// is bound to it rather than in this class.
    /// </summary>
    Button mButtonGhostNextScene = null;
    Button mButtonJoin = null;
    Button mButtonCreate = null;
    Text mTextWarning = null;

    int mDropdownRegionSelectionChildCount = 0;
    /// <summary>
    /// Index of the chosen region. It selects the entry in mGames and mGameOptionList and is also
    /// cast to ScoreManager.RegionType, so the dropdown order must follow the enum order.
    /// </summary>
    int mDropdownRegionSelectionSelectedIndex = 0;
    /// <summary>
    /// Localized region names in a fixed order; position i in this list is the region index i used
    /// everywhere else.
    /// </summary>
    List<string> mRegions = null;
    List<string> mRegionOptionList = null;

    int mDropdownGameSelectionChildCount = 0;
    int mDropdownGameSelectionSelectedIndex = 0;
    /// <summary>
    /// One game-label list per region, filled by UpdateNet from leaderboard versions. Only the list
    /// at the selected region index is ever filled or cleared.
    /// </summary>
    List<List<string>> mGames = null;
    /// <summary>
    /// Copy of the game lists that is handed to the dropdown. Join reads the game name from here,
    /// so it must hold the same items in the same order as the dropdown's options.
    /// </summary>
    List<List<string>> mGameOptionList = null;

    /// <summary>
    /// Seconds since the last leaderboard refresh; Update compares it against 10.
    /// </summary>
    float mRefreshSecondsPassed = 0f;

    // Use this for initialization
    void Start () {
        mDropdownRegionSelectionSelectedIndex = 0;
        mDropdownGameSelectionSelectedIndex = 0;

        // These lists must exist before StartInternal runs, because it reads mRegions and mGames
        // at the selected index.
        mRegions = new List<string>();
        mRegions.Clear();
        // Add order is the index order: the second name (Europe) sits at index 1, which the region
        // handler casts to (RegionType)1.
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_WORLD));
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_EUROPE));
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_ASIA));
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_NORTH_AMERICA));
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_SOUTH_AMERICA));
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_OCEANIA));
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_AFRICA));
        mRegions.Add(Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_REGION_ANTARCTICA));

        mRegionOptionList = new List<string>();
        mRegionOptionList.Clear();

        // The loop adds one list per step until the region reaches REGION_TYPES, 8. With WORLD at
        // 0, that gives eight lists to match the eight region names, so any valid region index is
        // also valid here.
        mGames = new List<List<string>>((int)ScoreManager.RegionType.REGION_TYPES);
        for (ScoreManager.RegionType region = ScoreManager.RegionType.REGION_TYPE_WORLD; region < ScoreManager.RegionType.REGION_TYPES; region++) {
            mGames.Add(new List<string>());
        }
        
        // Built in the same way as mGames, so both outer lists have the same length and share a
        // region index.
        mGameOptionList = new List<List<string>>((int)ScoreManager.RegionType.REGION_TYPES);
        for (ScoreManager.RegionType region = ScoreManager.RegionType.REGION_TYPE_WORLD; region < ScoreManager.RegionType.REGION_TYPES; region++) {
            mGameOptionList.Add(new List<string>());
        }

		// update
		StartInternal(false);

		// init
        DropdownGameSelectionOnValueChangeControl(mDropdownGameSelection);

        // initial game name retrieve
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_AQUACLISM));
        // No leaderboard has answered yet, so the call to the selection handler just above saw an
        // empty list: Join is hidden and the warning shows the no-games text until UpdateNet fills
        // the list.
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ));
        // The salvage leaderboard is requested only when this configuration flag is on. UpdateNet
        // tests the same flag, so both places must change together or its all-versions gate would
        // wait on a leaderboard that was never requested.
        if (Singleton<ConfigurationManager>.GetInstance().IsTournamentCurieEnabled()) {
            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ_SALVAGE));
        }
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE));
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA));
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA));
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS));
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING));
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TUBE_TUMBLER_EXPRESS));
        Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_EDDINGTON));
        
		// update again
		StartInternal(true);

		// init
        DropdownGameSelectionOnValueChangeControl(mDropdownGameSelection);
	}

	// Update is called once per frame
	void Update () {
        // Time.deltaTime sums real frame time, so the refresh interval does not depend on frame
        // rate.
        mRefreshSecondsPassed += Time.deltaTime;
        if (mRefreshSecondsPassed >= 10) {
            // Only the selected region's list is emptied. The next UpdateNet that passes its gate
            // re-adds each game whose version is still odd, which triggers a dropdown rebuild. A
            // game whose version is now even is not re-added.
            mGames[mDropdownRegionSelectionSelectedIndex].Clear();

            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_AQUACLISM));
			Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ));
			if (Singleton<ConfigurationManager>.GetInstance().IsTournamentCurieEnabled()) {
				Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ_SALVAGE));
			}
			Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE));
            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA));
            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA));
            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS));
            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING));
            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TUBE_TUMBLER_EXPRESS));
            Singleton<NetClientManager>.GetInstance().RetrieveLeaderBoardForTournament(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_EDDINGTON));
            
		    // Resetting to 0 instead of subtracting 10 drops the leftover fraction, so consecutive
		    // refreshes are at least ten seconds apart.
		    mRefreshSecondsPassed = 0;
        }

        // Runs every frame and not only on refresh frames, because leaderboard answers arrive some
        // frames after the requests.
        UpdateNet();
        UpdateGameCreationOrJoinRequest();
	}

    /// <summary>
    /// Polls a click flag kept by ButtonControl instead of listening on onClick, so the join is
    /// handled inside Update after the network pass of the same frame.
    /// </summary>
    void UpdateGameCreationOrJoinRequest() {
        if (mButtonJoin.GetComponent<ButtonControl>().IsClickFlagOn()) {
            mButtonJoin.GetComponent<ButtonControl>().ResetClickFlag();
            mButtonJoin.interactable = true;
            // Both indices are read into mGameOptionList, which matches the dropdown's options.
            // The game handler hides Join whenever the game index is out of range, so a click here
            // comes only from a valid selection.
            Singleton<PlayerManager>.GetInstance().SetCurrentGameName(mGameOptionList[mDropdownRegionSelectionSelectedIndex][mDropdownGameSelectionSelectedIndex]);
            mButtonGhostNextScene.onClick.Invoke();
        }
    }

    /// <summary>
    /// Listener for the region dropdown, registered in StartInternal. The validity check affects
    /// only whether the region dropdown itself stays interactable.
    /// </summary>
    void DropdownRegionSelectionOnValueChangeControl(Dropdown dropDownTestSelection) {
        mDropdownRegionSelectionSelectedIndex = dropDownTestSelection.value;
        bool isAllowed = IsRegionSelectionAllowed(mDropdownRegionSelectionSelectedIndex);
        mDropdownRegionSelection.interactable = isAllowed;
        mDropdownRegionSelection.enabled = true;
        mDropdownRegionSelection.gameObject.SetActive(true);

        // Example: choosing the third entry (Asia) stores (RegionType)2. The game list for the new
        // region is empty at first, so the next UpdateNet that passes its gate fills it and
        // rebuilds the game dropdown.
        Singleton<PlayerManager>.GetInstance().SetCurrentRegion((ScoreManager.RegionType)mDropdownRegionSelectionSelectedIndex);
    }

    /// <summary>
    /// Listener for the game dropdown, also called directly from Start and after each rebuild in
    /// UpdateNet. It syncs the Join button and the warning text with the current game index.
    /// </summary>
    void DropdownGameSelectionOnValueChangeControl(Dropdown dropDownTestSelection) {
        mDropdownGameSelectionSelectedIndex = dropDownTestSelection.value;

        // mButtonJoin stays null when StartInternal found no ButtonJoin object; in that case
        // nothing here runs.
        if (mButtonJoin != null) {
            bool isAllowed = IsGameSelectionAllowed(mDropdownGameSelectionSelectedIndex);
            mButtonJoin.interactable = isAllowed;
            mButtonJoin.enabled = isAllowed;
            // Join is hidden entirely when the index is outside the list. For example, an empty
            // list with index 0 fails 0 < 0, which hides Join and shows the no-games text.
            mButtonJoin.gameObject.SetActive(isAllowed);
            mDropdownGameSelection.interactable = isAllowed;
            mDropdownGameSelection.enabled = true;
            mDropdownGameSelection.gameObject.SetActive(true);

            string leftString = "";
            if (isAllowed) {
                // The reset time is looked up by the label taken from mGames. After a rebuild it
                // holds the same items as the option list the player sees.
                double leftSecs = Singleton<NetClientManager>.GetInstance().GetLeaderboardResetTime(mGames[mDropdownRegionSelectionSelectedIndex][mDropdownGameSelectionSelectedIndex]);
                // Worked example: 5430 seconds gives floor(5430/3600) = 1 hour, and 5430 % 3600 =
                // 1830, so floor(1830/60) = 30 minutes. The result is the time-left label, a line
                // break, then "1 <hours>, 30 <minutes>".
                leftString = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_TIME_LEFT) + "\n" + Mathf.Floor((float)(leftSecs / 3600f)).ToString() + " " + Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_HOURS) + ", " + Mathf.Floor((float)((leftSecs % 3600f) / 60f)).ToString() + " " + Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_MINUTES);
            }

            // Nested choice: a disallowed index shows the no-games text; an allowed index with a
            // reset time above 0 shows the countdown; an allowed index with 0 or less leaves the
            // warning empty.
            mTextWarning.text = isAllowed? Singleton<NetClientManager>.GetInstance().GetLeaderboardResetTime(mGames[mDropdownRegionSelectionSelectedIndex][mDropdownGameSelectionSelectedIndex]) > 0f ? leftString : string.Empty : Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_NO_GAMES);
        }
    }

    /// <summary>
    /// Finds the lobby widgets by their scene object names and sets their localized labels. With
    /// isOnlyTextChanged false it also stores references, fills the dropdowns and registers
    /// listeners; with true it only refreshes the labels. Any object not found is skipped.
    /// </summary>
    void StartInternal(bool isOnlyTextChanged) {
        GameObject dropdownRegionSelectionNoVersion = GameObject.Find("DropdownRegionSelection");
        if (dropdownRegionSelectionNoVersion != null) {
            if (!isOnlyTextChanged) {
                mDropdownRegionSelection = dropdownRegionSelectionNoVersion.GetComponent<Dropdown>();
                mDropdownRegionSelectionChildCount = mDropdownRegionSelection.transform.childCount;

                mRegionOptionList.Clear();
                for (int i = 0; i < mRegions.Count; i++) {
                    mRegionOptionList.Add(mRegions[i]);
                }
                // AddOptions appends to the options the dropdown already has, so each full pass
                // adds the names again.
                mDropdownRegionSelection.AddOptions(mRegionOptionList);
                // The listener is registered only after this assignment, so setting the value here
                // does not run the region handler.
                mDropdownRegionSelection.value = mDropdownRegionSelectionSelectedIndex;
                // The delegate ignores the new value passed by onValueChanged and reads it back
                // from the stored dropdown instead.
                mDropdownRegionSelection.onValueChanged.AddListener(delegate {
                    DropdownRegionSelectionOnValueChangeControl(mDropdownRegionSelection);
                });
            }
            // The first Text found on the object or its children receives the heading; which child
            // that is depends on the hierarchy order.
            Text textPanelLabel = dropdownRegionSelectionNoVersion.GetComponentInChildren<Text>();
            if (textPanelLabel != null) {
                textPanelLabel.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_REGION);
            }
        }


        GameObject dropdownGameSelectionNoVersion = GameObject.Find("DropdownGameSelection");
        if (dropdownGameSelectionNoVersion != null) {
            if (!isOnlyTextChanged) {
                mDropdownGameSelection = dropdownGameSelectionNoVersion.GetComponent<Dropdown>();
                mDropdownGameSelectionChildCount = mDropdownGameSelection.transform.childCount;

                // Copies the selected region's games into the option list. During Start no
                // leaderboard has been processed yet, so this copies nothing.
                mGameOptionList[mDropdownRegionSelectionSelectedIndex].Clear();
                for (int i = 0; i < mGames[mDropdownRegionSelectionSelectedIndex].Count; i++) {
                    mGameOptionList[mDropdownRegionSelectionSelectedIndex].Add(mGames[mDropdownRegionSelectionSelectedIndex][i]);
                }
                mDropdownGameSelection.AddOptions(mGameOptionList[mDropdownRegionSelectionSelectedIndex]);
                // The listener is added after this assignment as well, so the game handler is not
                // triggered by it; Start calls the handler directly instead.
                mDropdownGameSelection.value = mDropdownGameSelectionSelectedIndex;
                mDropdownGameSelection.onValueChanged.AddListener(delegate {
                    DropdownGameSelectionOnValueChangeControl(mDropdownGameSelection);
                });
            }       

            Text textPanelLabel = dropdownGameSelectionNoVersion.GetComponentInChildren<Text>();
            if (textPanelLabel != null) {
                textPanelLabel.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_GAMES_AVAILABLE);
            }
        }
      
        GameObject textMenuLobbyTitle = GameObject.Find("TextMenuLobbyTitle");
        if (textMenuLobbyTitle != null) {
            textMenuLobbyTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_TITLE);
        }
     

        GameObject textWarningNoVersion = GameObject.Find("TextWarning");
        if (textWarningNoVersion != null) {
            mTextWarning = textWarningNoVersion.GetComponent<Text>();
            // The warning is blanked on every pass; Start then sets it through the game handler
            // right after each call.
            mTextWarning.text = String.Empty;
        }


        GameObject ghostNextSceneButtonNoVersion = GameObject.Find("ButtonGhostNextScene");
        if (ghostNextSceneButtonNoVersion != null) {
            if (!isOnlyTextChanged) {
                mButtonGhostNextScene = ghostNextSceneButtonNoVersion.GetComponent<Button>();
            }
        }

		GameObject buttonCreate = GameObject.Find("ButtonCreate");
        if (buttonCreate != null) {
            if (!isOnlyTextChanged) {
                mButtonCreate = buttonCreate.GetComponent<Button>();
            }
			// The label is set even when only text changes, through the reference stored during a
			// full pass.
			mButtonCreate.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_CREATE_GAME);
        }

		GameObject buttonJoin = GameObject.Find("ButtonJoin");
		if (buttonJoin != null) {
            if (!isOnlyTextChanged) {
                mButtonJoin = buttonJoin.GetComponent<Button>();
            }
			// Join's label is set in the same way; its visibility is controlled by the game
			// handler, not here.
			mButtonJoin.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOBBY_JOIN);
        }
       
        GameObject buttonCancel = GameObject.Find("ButtonCancel");
        if (buttonCancel != null) {
            // Only the label is set here; this class attaches no action to ButtonCancel.
            buttonCancel.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
        }
    }

    /// <summary>
    /// True only for an index inside the region name list. Eight names are added in Start, so the
    /// valid range is 0 through 7.
    /// </summary>
    public bool IsRegionSelectionAllowed(int index) {
        bool isAllowed = false;
        if (index >= 0 && index < mRegions.Count) {
            isAllowed = true; 
        }
        return isAllowed;
    }

    /// <summary>
    /// Checks the index against the selected region's game list; an empty list allows no index at
    /// all.
    /// </summary>
    public bool IsGameSelectionAllowed(int index) {
        bool isAllowed = false;
        if (index >= 0 && index < mGames[mDropdownRegionSelectionSelectedIndex].Count) {
            isAllowed = true;
        }
        return isAllowed;
    }

    /// <summary>
    /// Reads leaderboard state from NetClientManager each frame and turns it into the selected
    /// region's game list. The dropdown is rebuilt only when a game was added or a refresh emptied
    /// the list.
    /// </summary>
    void UpdateNet() {
        // leader board version retrieve
        if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS)) {
            // version was retrieved with no error
        }
        else if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL)) {
            // version was retrieved with error
        }

        if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS)) {
            // version was retrieved with no error
        }
        else if (Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL)) {
            // version was retrieved with error
        }

        // use leader board version to infer game names
        bool isUpdated = false;        
        // Gate: nothing is added until every requested leaderboard reports a version other than
        // -1. The salvage one counts only when its configuration flag is on, matching the requests
        // in Start and Update.
        if (Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_AQUACLISM)) != -1 &&
            Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ)) != -1 &&
            (!Singleton<ConfigurationManager>.GetInstance().IsTournamentCurieEnabled() || Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ_SALVAGE)) != -1) &&
			Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE)) != -1 &&
            Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA)) != -1 &&
            Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA)) != -1 &&
            Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS)) != -1 &&
            Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING)) != -1 &&
            Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TUBE_TUMBLER_EXPRESS)) != -1 &&
            Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_EDDINGTON)) != -1) {

            // A game is added only when it is not listed yet and its version is odd. For example,
            // version 3 adds it once and later frames skip it through Contains, while version 4
            // never adds it. The order of these checks sets the dropdown order.
            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_AQUACLISM)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_AQUACLISM)) % 2 != 0) {
                mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_AQUACLISM));
                isUpdated = true;
            }
            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ)) % 2 != 0) {
                mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ));
                isUpdated = true;
            }
            // Same rule as the others, but only while the salvage flag is on, matching the gate
            // above.
            if (Singleton<ConfigurationManager>.GetInstance().IsTournamentCurieEnabled() &&
                !mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ_SALVAGE)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ_SALVAGE)) % 2 != 0) {
                mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TSUNAMI_BLITZ_SALVAGE));
                isUpdated = true;
            }
			if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE)) % 2 != 0) {
				mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE));
				isUpdated = true;
			}
            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA)) % 2 != 0) {
				mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA));
				isUpdated = true;
			}
            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA)) % 2 != 0) {
				mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA));
				isUpdated = true;
			}

            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS)) % 2 != 0) {
				mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS));
				isUpdated = true;
			}
            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING)) % 2 != 0) {
				mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING));
				isUpdated = true;
			}
            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TUBE_TUMBLER_EXPRESS)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TUBE_TUMBLER_EXPRESS)) % 2 != 0) {
				mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_TUBE_TUMBLER_EXPRESS));
				isUpdated = true;
			}
            if (!mGames[mDropdownRegionSelectionSelectedIndex].Contains(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_EDDINGTON)) &&
                Singleton<NetClientManager>.GetInstance().GetLeaderboardVersion(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_EDDINGTON)) % 2 != 0) {
				mGames[mDropdownRegionSelectionSelectedIndex].Add(Singleton<TextManager>.GetInstance().GetGameLabel(TextManager.GameLabel.GAME_LABEL_EDDINGTON));
				isUpdated = true;
			}
        }
        
        // Rebuild: copy the games into the option list, replace the dropdown options with it, then
        // rerun the game handler so Join and the countdown match the new list. A refresh that
        // emptied the list with no game added back rebuilds too.
        if (isUpdated || mGameOptionList[mDropdownRegionSelectionSelectedIndex].Count != mGames[mDropdownRegionSelectionSelectedIndex].Count) {
            mGameOptionList[mDropdownRegionSelectionSelectedIndex].Clear();
            for (int i = 0; i < mGames[mDropdownRegionSelectionSelectedIndex].Count; i++) {
                mGameOptionList[mDropdownRegionSelectionSelectedIndex].Add(mGames[mDropdownRegionSelectionSelectedIndex][i]);
            }
            // Clearing before adding makes the dropdown match the option list exactly, so index i
            // in the dropdown names the same game as index i in mGameOptionList.
            mDropdownGameSelection.ClearOptions();
            mDropdownGameSelection.AddOptions(mGameOptionList[mDropdownRegionSelectionSelectedIndex]);
            // The dropdown keeps its current index through the rebuild, and the handler checks
            // that index against the new list length.
            DropdownGameSelectionOnValueChangeControl(mDropdownGameSelection);
        }
    }
}
