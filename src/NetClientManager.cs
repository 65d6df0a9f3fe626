/*
 * Tracks one status slot per kind of online request so the game can start a request and later poll
 * for its outcome. Request only acts when that kind's slot is idle. It marks the slot waiting,
 * keeps the caller's text in a parallel list and hands the call to PlayfabManager, whose callbacks
 * write success or fail into the slot. A caller consumes the outcome with
 * IsRequestStatusRetrievedAndReset, which returns the slot to idle. Downloading a leaderboard
 * takes two steps: the top-entries callback fills ScoreManager and requests the player-centred
 * entries for the same statistic name, and that second callback's outcome marks both slots.
 */
using System.Collections.Generic;

using PlayFab.ClientModels;

using UnityEngine;

public class NetClientManager : Singleton<NetClientManager> {
  private const float DEFAULT_CONNECTION_TEST_PERIOD_TIME = 1.0f;

  public enum RequestStatus {
    REQUEST_STATUS_NONE = -1,
    REQUEST_STATUS_IDLE = 0,
    REQUEST_STATUS_WAITING,
    REQUEST_STATUS_SUCCESS,
    REQUEST_STATUS_FAIL,
    REQUEST_STATII
  }
  public enum RequestType {
    REQUEST_TYPE_NONE = -1,
    REQUEST_TYPE_REQUEST_SIGN_IN = 0,
    REQUEST_TYPE_REQUEST_SIGN_OUT,
    REQUEST_TYPE_REQUEST_GET_LEADERBOARD,
    REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2,
    REQUEST_TYPE_REQUEST_UPLOAD_SCORE,
    NET_EVENT_TYPE_REQUEST_NEW_GAME_CREATION,
    NET_EVENT_TYPE_REQUEST_JOIN_GAME,
    REQUEST_TYPES
  };

  /// <summary>
  /// Indexed by (int)RequestType; holds each kind's status from Request until the caller retrieves
  /// it.
  /// </summary>
  List<RequestStatus> mRequestsPending;
  /// <summary>
  /// Parallel to mRequestsPending; keeps the text each request started with, so callbacks can read
  /// the statistic name back.
  /// </summary>
  List<string> mRequestsPendingOptionalTexts;
  float mSecondsToConnectionTest = DEFAULT_CONNECTION_TEST_PERIOD_TIME;

  public NetClientManager() {
    mRequestsPending = new List<RequestStatus>((int)RequestType.REQUEST_TYPES);
    mRequestsPendingOptionalTexts = new List<string>((int)RequestType.REQUEST_TYPES);

    // Adds one idle slot and one empty text per RequestType from SIGN_IN up to but not including
    // REQUEST_TYPES, giving seven entries; REQUEST_TYPE_NONE gets no slot.
    for ( var i = RequestType.REQUEST_TYPE_REQUEST_SIGN_IN; i < RequestType.REQUEST_TYPES; ++i) {
      mRequestsPending.Add(RequestStatus.REQUEST_STATUS_IDLE);
      mRequestsPendingOptionalTexts.Add("");
    }
  }

  public bool IsLoggedIn() {
    return PlayfabManager.IsLoggedIn();
  }

  public void Request(RequestType requestType) {
    Request(requestType, "");
  }

  /// <summary>
  /// A request whose slot is waiting or holds an unretrieved result is dropped without notice, so
  /// callers must retrieve the previous outcome first. Passing REQUEST_TYPE_NONE or REQUEST_TYPES
  /// throws from the list indexer.
  /// </summary>
  public void Request(RequestType requestType, string optionalText) {
    if (mRequestsPending[(int)requestType] == RequestStatus.REQUEST_STATUS_IDLE) {
      mRequestsPending[(int)requestType] = RequestStatus.REQUEST_STATUS_WAITING;
      mRequestsPendingOptionalTexts[(int)requestType] = optionalText;

      switch (requestType) {
      case RequestType.REQUEST_TYPE_REQUEST_SIGN_IN:
          // Sends the stored nickname and additional info together with the given text; the slot
          // stays waiting until OnSignInSuccess or OnSignInFailed runs.
          PlayfabManager.Login(Singleton<PlayerManager>.GetInstance().GetLocalPlayerNickname(), optionalText,
          Singleton<PlayerManager>.GetInstance().GetLocalPlayerAdditionalInfo(), OnSignInSuccess, OnSignInFailed, true);
        break;
      case RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT:
        if (IsLoggedIn()) {
          PlayfabManager.ForgetAllCredentials();
        }

         // Sign-out completes at once and reports success even when no one was logged in.
         mRequestsPending[(int)requestType] = RequestStatus.REQUEST_STATUS_SUCCESS;
        break;
      case RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD:
        if (IsLoggedIn()) {
          // The statistic name passed in optionalText stays in the text slot, where
          // OnGetLeaderboardSuccess reads it back and hands it to the second step.
          PlayfabManager.RetrieveLeaderboard(optionalText, OnGetLeaderboardSuccess, OnGetLeaderboardFailed, 10);
        } else {
          mRequestsPending[(int)requestType] = RequestStatus.REQUEST_STATUS_FAIL;
        }
        break;
      case RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2:
        if (IsLoggedIn()) {
          PlayfabManager.RetrieveLeaderboardForPlayer(optionalText, OnGetLeaderboardPart2Success, OnGetLeaderboardPart2Failed);
        } else {
          mRequestsPending[(int)requestType] = RequestStatus.REQUEST_STATUS_FAIL;
        }
        break;
      case RequestType.REQUEST_TYPE_REQUEST_UPLOAD_SCORE:
        if (IsLoggedIn())
        {
            //Upload new score to 3 boards
            mRequestsPending[(int)requestType] = RequestStatus.REQUEST_STATUS_SUCCESS;
            // Setting success and resetting it at once puts the slot back to idle before the
            // uploads go out, so each new score can be requested straight away. The three
            // UpdateStatistic calls pass no callbacks, so their outcome never reaches the slot.
            IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_UPLOAD_SCORE, RequestStatus.REQUEST_STATUS_SUCCESS);
            var currentGameName = Singleton<PlayerManager>.GetInstance().GetCurrentGameName();
            var regionName = Singleton<ScoreManager>.GetInstance().GetRegionLabel(Singleton<PlayerManager>.GetInstance().GetCurrentRegion());
            var worldName = Singleton<ScoreManager>.GetInstance().GetRegionLabel(ScoreManager.RegionType.REGION_TYPE_WORLD);
            // Convert.ToInt32 throws FormatException unless the text is a whole number; for
            // example, a score of 120 must arrive as "120".
            var convertedScore = System.Convert.ToInt32(optionalText);
            // Sends the same score to the current game's board, the player's region board and the
            // world board.
            PlayfabManager.UpdateStatistic(currentGameName, convertedScore);
            PlayfabManager.UpdateStatistic(regionName, convertedScore);
            PlayfabManager.UpdateStatistic(worldName, convertedScore);
        }
        else
        {
          mRequestsPending[(int)requestType] = RequestStatus.REQUEST_STATUS_FAIL;
          // When not logged in, the failure is also cleared at once, so callers never observe it.
          IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_UPLOAD_SCORE, RequestStatus.REQUEST_STATUS_FAIL);
        }

        break;
      }
    }
  }

  private void OnSignInSuccess(LoginResult result) {
    mRequestsPending[(int)RequestType.REQUEST_TYPE_REQUEST_SIGN_IN] = RequestStatus.REQUEST_STATUS_SUCCESS;

    // Stores the region reported by the login on PlayerManager, where the upload path reads it to
    // pick the region board.
    Singleton<PlayerManager>.GetInstance().SetCurrentRegion(PlayfabManager.GetCurrentLogingRegionType());
  }

  private void OnSignInFailed(PlayFab.PlayFabError error) {
    mRequestsPending[(int)RequestType.REQUEST_TYPE_REQUEST_SIGN_IN] = RequestStatus.REQUEST_STATUS_FAIL;

    Debug.LogError("ERROR: Login Failed.");
  }

  private void OnGetLeaderboardSuccess() {
    var statisticName = mRequestsPendingOptionalTexts[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD];
    var leaderboard = PlayfabManager.GetLeaderboard(statisticName);
    // Clears entries from any earlier download before the new ones are added.
    Singleton<ScoreManager>.GetInstance().ClearScoreEntries();
    var localPlayerIndex = -1;

    for (var i = 0; i < leaderboard.Count; ++i) {
      //If this table dont show 0 values, dont include them
      if (statisticName != "high_score" || leaderboard[i].StatValue != 0) {
        Singleton<ScoreManager>.GetInstance().TryToAddEntryAndGetIndex(
            leaderboard[i].DisplayName, leaderboard[i].StatValue, leaderboard[i].Position, false, 10);
      }

      // The first entry whose display name equals the local nickname supplies its StatValue, even
      // if that entry was skipped above for a zero high_score. With no match, -1 is stored.
      if (localPlayerIndex == -1 && leaderboard[i].DisplayName == Singleton<PlayerManager>.GetInstance().GetLocalPlayerNickname()) {
        localPlayerIndex = leaderboard[i].StatValue;
      }
    }

    Singleton<PlayerManager>.GetInstance().SetLocalPlayerScoreFromLeaderboardDownload(localPlayerIndex);

    // The GET_LEADERBOARD slot stays waiting here; only the part-two callbacks mark it. If
    // the part-two slot still holds an unretrieved result, this request is dropped.
    Request(RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, mRequestsPendingOptionalTexts[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD]);
  }

  private void OnGetLeaderboardFailed() {
    mRequestsPending[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD] = RequestStatus.REQUEST_STATUS_FAIL;

    Debug.LogError("ERROR: Leaderboard Retrieval Failed.");
  }

  private void OnGetLeaderboardPart2Success() {
    // Sets both slots, so a caller polling either one sees the whole download finished. Both must
    // be reset before the next download can run.
    mRequestsPending[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD]          = RequestStatus.REQUEST_STATUS_SUCCESS;
    mRequestsPending[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2]   = RequestStatus.REQUEST_STATUS_SUCCESS;

    var statisticName           = mRequestsPendingOptionalTexts[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD];
    var localPlayerLeaderboard  = PlayfabManager.GetLeaderboardForPlayer(statisticName);
    var numberOfEntries         = localPlayerLeaderboard.Count;

    for (var i = 0; i < numberOfEntries; ++i) {
      //Filter lines with invalid data, but dont filter 0 positions in case there are not players in the leaderboard yet so dont crash
      if (localPlayerLeaderboard[i].StatValue == 0 && localPlayerLeaderboard[i].Position == 0) {
        continue;
      }

      //And do not include entries with 0 value for high score
      if (statisticName == "high_score" && localPlayerLeaderboard[i].StatValue == 0) {
        continue;
      }

      // Passes true here, where the top-entries pass passes false.
      Singleton<ScoreManager>.GetInstance().TryToAddEntryAndGetIndex(
          localPlayerLeaderboard[i].DisplayName, localPlayerLeaderboard[i].StatValue, localPlayerLeaderboard[i].Position, true, 10);
    }
  }

  private void OnGetLeaderboardPart2Failed() {
    // Marks both slots as failed, so a caller polling either one sees the download end.
    mRequestsPending[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD]          = RequestStatus.REQUEST_STATUS_FAIL;
    mRequestsPending[(int)RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2]   = RequestStatus.REQUEST_STATUS_FAIL;

    Debug.LogError("ERROR: Player Leaderboard Retrieval Failed.");
  }

  public int GetLeaderboardVersion(string boardName) {
    return PlayfabManager.GetLeaderboardVersion(boardName);
  }

  public double GetLeaderboardResetTime(string boardName) {
    return PlayfabManager.GetLeaderboardResetTime(boardName);
  }

  /// <summary>
  /// Bypasses the slot check in Request, so it runs regardless of pending downloads; its outcome
  /// reaches no slot.
  /// </summary>
  public void RetrieveLeaderBoardForTournament(string boardName) {
    PlayfabManager.RetrieveLeaderboard(boardName, OnGetLeaderboardForTournamentSuccess, OnGetLeaderboardForTournamentFailed, 10);
  }

  void OnGetLeaderboardForTournamentSuccess() {
    return;
  }

  void OnGetLeaderboardForTournamentFailed() {
    Debug.LogError("ERROR: Leaderboard Retrieval Failed.");
  }

  /// <summary>
  /// Returns true, and resets the slot to idle with an empty text, only when the slot holds exactly
  /// the status asked for. For example, asking for SUCCESS while the slot is WAITING returns false
  /// and changes nothing.
  /// </summary>
  public bool IsRequestStatusRetrievedAndReset(RequestType requestType, RequestStatus requestStatus) {
    bool hasBeenRetrieved = false;

    if (mRequestsPending[(int)requestType] == requestStatus) {
      mRequestsPending[(int)requestType] = RequestStatus.REQUEST_STATUS_IDLE;
      mRequestsPendingOptionalTexts[(int)requestType] = "";

      hasBeenRetrieved = true;
    }

    return hasBeenRetrieved;
  }
}
