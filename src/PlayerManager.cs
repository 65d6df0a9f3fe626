/*
 * Holds the local player's nickname, password and additional info, loaded from
 * ConfigurationManager when the singleton is built, plus the list of players in the current match
 * and whose turn it is. Turn order runs through mCurrentPlayerIndex, which AdvancePlayer moves
 * forward and wraps back to the first player. AddScoreToCurrentPlayer records an answer on the
 * current player. While logged in, it also uploads the new total through NetClientManager and may
 * end the question run on a miss. Static helpers read the gymkhana kind and number from a game
 * name.
 */
using System.Collections.Generic;

using UnityEngine;

public class PlayerManager : Singleton<PlayerManager> {
  public const char NICKNAME_UNREGISTERED_CHAR  = '?';
  public const char NICKNAME_SEPARATOR_CHAR     = '|';
  public const char NICKNAME_INVALID_CHAR       = '¬';
  public static string NICKNAME_UNREGISTERED_STRING = char.ToString(NICKNAME_UNREGISTERED_CHAR);
  public static string NICKNAME_SEPARATOR_STRING = char.ToString(NICKNAME_SEPARATOR_CHAR);
  /// <summary>
  /// Three '¬' characters, used as the nickname until the configuration value is imported;
  /// IsLocalPlayerNicknameInvalid compares against it.
  /// </summary>
  public static string NICKNAME_INVALID           = new string(NICKNAME_INVALID_CHAR, 3);

  /// <summary>
  /// Upper bound for the number of players to create and for gymkhana numbers; AddPlayer does not
  /// check it.
  /// </summary>
  const int MAXIMUM_PLAYER_NUMBER               = 10;

  public enum GymkhanaType
  {
    GYMKHANA_TYPE_NONE = 0,
    GYMKHANA_TYPE_STANDARD,
    GYMKHANA_TYPE_FEMALE,
    GYMKHANA_TYPE_SUSTAINABILITY,
    GYMKHANA_TYPES
  };

  bool mIsOnlinePlayer;
  ScoreManager.RegionType mCurrentRegion;
  string mCurrentGameName;
  string mLocalPlayerNickname;
  string mLocalPlayerPass;
  string mLocalPlayerAdditionalInfo;
  /// <summary>
  /// Score read from the last leaderboard download; it is 0 before any download and -1 when the
  /// local nickname was not found on the board.
  /// </summary>
  int    mLocalPlayerScoreFromLeaderboardDownload;

  List<Player> mPlayers;
  int mCurrentPlayerIndex;
  int mNumberOfPlayersToBeCreated;

  public PlayerManager() {
    mCurrentRegion              = ScoreManager.RegionType.REGION_TYPE_NONE;
    mCurrentGameName            = "";
    mLocalPlayerNickname        = NICKNAME_INVALID;
    mLocalPlayerPass            = "";
    mLocalPlayerAdditionalInfo  = "";

    mPlayers                  = new List<Player>(MAXIMUM_PLAYER_NUMBER);
    mPlayers.Clear();
    mCurrentPlayerIndex       = 0;
    mNumberOfPlayersToBeCreated = 1;

    // Imports run after the defaults and replace them with whatever ConfigurationManager holds.
    ImportLocalPlayerNickname();
    ImportLocalPlayerPass();
    ImportLocalPlayerAdditionalInfo();
  }

  public int GetLocalPlayerScoreFromLeaderboardDownload() {
    return mLocalPlayerScoreFromLeaderboardDownload;
  }

  public void SetLocalPlayerScoreFromLeaderboardDownload(int score) {
    mLocalPlayerScoreFromLeaderboardDownload = score;
  }

  public ScoreManager.RegionType GetCurrentRegion() {
    return mCurrentRegion;
  }

  public void SetCurrentRegion(ScoreManager.RegionType regionType) {
    mCurrentRegion = regionType;
  }

  public string GetCurrentGameName() {
    return mCurrentGameName;
  }

  public void SetCurrentGameName(string currentGameName) {
    mCurrentGameName = currentGameName;
  }

  public void ClearPlayers() {
    mPlayers.Clear();
    mCurrentPlayerIndex = 0;
  }

  public void ImportLocalPlayerNickname() {
    mLocalPlayerNickname = Singleton<ConfigurationManager>.GetInstance().GetNickname();
  }

  public void SaveLocalPlayerNickname() {
    // Each Save method only calls SaveConfiguration with no argument; the value held here is not
    // passed along.
    Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
  }

  public string GetLocalPlayerNickname() {
    return mLocalPlayerNickname;
  }

  public void SetLocalPlayerNickname(string localPlayerNickname) {
    mLocalPlayerNickname = localPlayerNickname;
  }

  public bool IsLocalPlayerNicknameInvalid() {
    return mLocalPlayerNickname == NICKNAME_INVALID;
  }
  
  public void ImportLocalPlayerPass() {
    mLocalPlayerPass = Singleton<ConfigurationManager>.GetInstance().GetPass();
  }

  public void SaveLocalPlayerPass() {
    Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
  }


  public string GetLocalPlayerPass() {
    return mLocalPlayerPass;
  }

  public void SetLocalPlayerPass(string localPlayerPass) {
    mLocalPlayerPass = localPlayerPass;
  }

  public bool IsLocalPlayerPassInvalid() {
    // An empty string counts as no password; the same rule holds for additional info below.
    return mLocalPlayerPass == "";
  }
  
  public void ImportLocalPlayerAdditionalInfo() {
    mLocalPlayerAdditionalInfo = Singleton<ConfigurationManager>.GetInstance().GetAdditionalInfo();
  }

  public void SaveLocalPlayerAdditionalInfo() {
    Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
  }


  public string GetLocalPlayerAdditionalInfo() {
    return mLocalPlayerAdditionalInfo;
  }

  public void SetLocalPlayerAdditionalInfo(string localPlayerAdditionalInfo) {
    mLocalPlayerAdditionalInfo = localPlayerAdditionalInfo;
  }

  public bool IsLocalPlayerAdditionalInfoInvalid() {
    return mLocalPlayerAdditionalInfo == "";
  }

  public int GetNumberOfPlayersToBeCreated() {
    return mNumberOfPlayersToBeCreated;
  }

  public void SetNumberOfPlayersToBeCreated(int numberOfPlayersToBeCreated) {
    mNumberOfPlayersToBeCreated = numberOfPlayersToBeCreated;
    // Clamped to 1..10; for example, 0 becomes 1 and 15 becomes 10.
    mNumberOfPlayersToBeCreated = Mathf.Clamp(mNumberOfPlayersToBeCreated, 1, MAXIMUM_PLAYER_NUMBER);
  }

  public Player GetPlayer(int index) {
    return mPlayers[index];
  }

  public int GetCurrentPlayerIndex() {
    return mCurrentPlayerIndex;
  }

  public int GetNumberOfPlayers() {
    return mPlayers.Count;
  }

  public void AddPlayer() {
    mPlayers.Add(new Player());
  }

  public int GetHighestScoreFromPlayers() {
    // Starting from 0 means an empty list returns 0.
    var highscore = 0;

    for (var i = 0; i < mPlayers.Count; ++i) {
      highscore = Mathf.Max(highscore, mPlayers[i].GetScore());
    }

    return highscore;
  }

  public int GetHighestScorePlayerIndex() {
    var playerIndex = 0;

    for (var i = 0; i < mPlayers.Count; ++i) {
      // The strict comparison keeps the earliest player on ties, so scores 5, 8, 8 give index 1.
      // An empty list returns 0 without reading any player.
      if (mPlayers[i].GetScore() > mPlayers[playerIndex].GetScore()) {
        playerIndex = i;
      }
    }

    return playerIndex;
  }

  public float GetCurrentPlayerHitRate() {
    var hitRate = 0.0f;
        
    // With no players, or an index past the end, these current-player getters return 0 instead of
    // throwing.
    if (mPlayers.Count > mCurrentPlayerIndex) {
      hitRate = mPlayers[mCurrentPlayerIndex].GetHitRate();
    }

    return hitRate;
  }

  public float GetCurrentPlayerAverageResponseTime() {
    var averageResponseTime = 0.0f;
        
    if (mPlayers.Count > mCurrentPlayerIndex) {
      averageResponseTime = mPlayers[mCurrentPlayerIndex].GetAverageResponseTime();
    }

    return averageResponseTime;
  }

  public int GetCurrentPlayerScore() {
    var score = 0;

    if (mPlayers.Count > mCurrentPlayerIndex) {
      score = mPlayers[mCurrentPlayerIndex].GetScore();
    }

    return score;
  }

  public void AddScoreToCurrentPlayer(bool isHit, float responseTime, float maximumResponseTime, int overwrittenScore = -1) {
    if (mPlayers.Count > mCurrentPlayerIndex) {
      mPlayers[mCurrentPlayerIndex].AddScore(isHit, responseTime, maximumResponseTime, overwrittenScore);
    }
    
    // The upload and the early ending run only while logged in; offline play just records the
    // answer.
    if (Singleton<NetClientManager>.GetInstance().IsLoggedIn()) {
      // Sends the running total after this answer, not the points just earned. The upload request
      // resets its own slot, so every call is sent.
      var currentScore = GetCurrentPlayerScore();
      Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_UPLOAD_SCORE, currentScore.ToString());

      // A miss ends the question run at once in any game whose name does not start with Gymkhana.
      if (!isHit && !Singleton<PlayerManager>.GetInstance().GetCurrentGameName().StartsWith("Gymkhana")) {
        Singleton<QuestionGroupManager>.GetInstance().ForceEndingWithCurrentQuestion();
      }
    }
  }

  public void AdvancePlayer() {
    // Wraps to the first player after the last. With 3 players, index 2 goes to 0 and index 0 goes
    // to 1; with no players the index stays 0.
    if (mPlayers.Count - mCurrentPlayerIndex > 1) {
      ++mCurrentPlayerIndex;
    } else {
      mCurrentPlayerIndex = 0;
    }
  }

  public static GymkhanaType GetGymkhanaTypeForGameName(string gameName) {
    GymkhanaType gymkhanaType = GymkhanaType.GYMKHANA_TYPE_NONE;

    // Checks prefixes only, so any other name, even one not starting with Gymkhana, yields
    // STANDARD, and NONE is never returned.
    if (gameName.StartsWith("Gymkhana_ODS")) {
        gymkhanaType = GymkhanaType.GYMKHANA_TYPE_SUSTAINABILITY;
    } else if (gameName.StartsWith("Gymkhana_FEM")) {
        gymkhanaType = GymkhanaType.GYMKHANA_TYPE_FEMALE;
    } else {
        gymkhanaType = GymkhanaType.GYMKHANA_TYPE_STANDARD;
    }

    return gymkhanaType;
  }

  public static int GetGymkhanaNumberForGameName(string gameName) {
    string gameNameRemaining = gameName;
    int assignedGymkhanaNumber = 1;

    // Cuts the name down to the text after its last underscore, so "Gymkhana_FEM_4" leaves "4"; a
    // name without underscores is parsed whole.
    for (int i = gameNameRemaining.Length - 1; i >= 0; --i) {
      if (gameNameRemaining.Substring(i, 1) == "_") {
        gameNameRemaining = gameNameRemaining.Remove(0, (i + 1));
        break;
      }
    }

    // Unparsable text gives 1, and so does a number outside 1..10; for example, "Gymkhana_12"
    // yields 1.
    if (!int.TryParse(gameNameRemaining, out assignedGymkhanaNumber)) {
      assignedGymkhanaNumber = 1;
    }

    if (assignedGymkhanaNumber < 1 || assignedGymkhanaNumber > MAXIMUM_PLAYER_NUMBER) {
      assignedGymkhanaNumber = 1;
    }

    return assignedGymkhanaNumber;
  }
}
