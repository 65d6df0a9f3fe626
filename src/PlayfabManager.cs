/*
 * The game's door to the online service: signs in (creating the account for a new nickname), signs
 * out, uploads statistics and downloads leaderboards, keeping what it fetched per board so that the
 * Get calls read it back. A board not fetched yet has version -1.
 */
using System;
using System.Collections.Generic;

using PlayFab;
using PlayFab.ClientModels;

public static class PlayfabManager {
	private static Dictionary<string, List<PlayerLeaderboardEntry>> mLeaderboards = new Dictionary<string, List<PlayerLeaderboardEntry>>();
	private static Dictionary<string, List<PlayerLeaderboardEntry>> mLeaderboardsForPlayer = new Dictionary<string, List<PlayerLeaderboardEntry>>();
	private static Dictionary<string, int> mLeaderboardVersions = new Dictionary<string, int>();
	private static Dictionary<string, DateTime> mLeaderboardResetTimes = new Dictionary<string, DateTime>();
	private static ScoreManager.RegionType mCurrentLoginRegionType = ScoreManager.RegionType.REGION_TYPE_NONE;

	public static bool IsLoggedIn() {
		return PlayFabClientAPI.IsClientLoggedIn();
	}

	/// <summary>
	/// When the nickname has no account yet and isAccountCreated is set, the account is made first.
	/// The additional info is stored with the account once signed in.
	/// </summary>
	public static void Login(string nickname, string password, string additionalInfo, Action<LoginResult> onSuccess, Action<PlayFabError> onFail, bool isAccountCreated) {
		LoginWithPlayFabRequest request = new LoginWithPlayFabRequest { Username = nickname, Password = password };
		Action<LoginResult> onLoggedIn = result => {
			mCurrentLoginRegionType = GetRegionType(result.ContinentCode);
			// Leaderboards show the display name, which carries the additional info after the separator.
			UpdateUserTitleDisplayNameRequest nameRequest = new UpdateUserTitleDisplayNameRequest { DisplayName = additionalInfo == "" ? nickname : nickname + PlayerManager.NICKNAME_SEPARATOR_STRING + additionalInfo };
			PlayFabClientAPI.UpdateUserTitleDisplayName(nameRequest, null, null);
			onSuccess(result);
		};
		PlayFabClientAPI.LoginWithPlayFab(request, onLoggedIn, error => {
			if (isAccountCreated && error.ErrorMessage == "AccountNotFound") {
				RegisterPlayFabUserRequest registerRequest = new RegisterPlayFabUserRequest { Username = nickname, Password = password };
				PlayFabClientAPI.RegisterPlayFabUser(registerRequest, registered => PlayFabClientAPI.LoginWithPlayFab(request, onLoggedIn, onFail), onFail);
			} else {
				onFail(error);
			}
		});
	}

	public static void ForgetAllCredentials() {
		PlayFabClientAPI.ForgetAllCredentials();
		mCurrentLoginRegionType = ScoreManager.RegionType.REGION_TYPE_NONE;
	}

	public static ScoreManager.RegionType GetCurrentLogingRegionType() {
		return mCurrentLoginRegionType;
	}

	private static ScoreManager.RegionType GetRegionType(string continentCode) {
		switch (continentCode) {
		case "EU": return ScoreManager.RegionType.REGION_TYPE_EUROPE;
		case "AS": return ScoreManager.RegionType.REGION_TYPE_ASIA;
		case "NA": return ScoreManager.RegionType.REGION_TYPE_NORTH_AMERICA;
		case "SA": return ScoreManager.RegionType.REGION_TYPE_SOUTH_AMERICA;
		case "OC": return ScoreManager.RegionType.REGION_TYPE_OCEANIA;
		case "AF": return ScoreManager.RegionType.REGION_TYPE_AFRICA;
		case "AN": return ScoreManager.RegionType.REGION_TYPE_ANTARCTICA;
		default: return ScoreManager.RegionType.REGION_TYPE_WORLD;
		}
	}

	/// <summary>
	/// Downloads the top entries of a board, with its version and reset time.
	/// </summary>
	public static void RetrieveLeaderboard(string boardName, Action onSuccess, Action onFail, int maximumEntries) {
		GetLeaderboardRequest request = new GetLeaderboardRequest { StatisticName = boardName, StartPosition = 0, MaxResultsCount = maximumEntries };
		PlayFabClientAPI.GetLeaderboard(request, result => {
			mLeaderboards[boardName] = result.Leaderboard;
			mLeaderboardVersions[boardName] = result.Version;
			mLeaderboardResetTimes[boardName] = result.NextReset ?? DateTime.UtcNow;
			onSuccess();
		}, error => onFail());
	}

	/// <summary>
	/// Downloads the entries around the signed-in player on a board.
	/// </summary>
	public static void RetrieveLeaderboardForPlayer(string boardName, Action onSuccess, Action onFail) {
		GetLeaderboardAroundPlayerRequest request = new GetLeaderboardAroundPlayerRequest { StatisticName = boardName, MaxResultsCount = 10 };
		PlayFabClientAPI.GetLeaderboardAroundPlayer(request, result => {
			mLeaderboardsForPlayer[boardName] = result.Leaderboard;
			onSuccess();
		}, error => onFail());
	}

	public static List<PlayerLeaderboardEntry> GetLeaderboard(string boardName) {
		return mLeaderboards.TryGetValue(boardName, out List<PlayerLeaderboardEntry> leaderboard) ? leaderboard : new List<PlayerLeaderboardEntry>();
	}

	public static List<PlayerLeaderboardEntry> GetLeaderboardForPlayer(string boardName) {
		return mLeaderboardsForPlayer.TryGetValue(boardName, out List<PlayerLeaderboardEntry> leaderboard) ? leaderboard : new List<PlayerLeaderboardEntry>();
	}

	public static int GetLeaderboardVersion(string boardName) {
		return mLeaderboardVersions.TryGetValue(boardName, out int version) ? version : -1;
	}

	/// <summary>
	/// Seconds left until the board resets, 0 when it is not known or already due.
	/// </summary>
	public static double GetLeaderboardResetTime(string boardName) {
		return mLeaderboardResetTimes.TryGetValue(boardName, out DateTime resetTime) ? Math.Max(0.0, (resetTime - DateTime.UtcNow).TotalSeconds) : 0.0;
	}

	public static void UpdateStatistic(string statisticName, int value) {
		UpdatePlayerStatisticsRequest request = new UpdatePlayerStatisticsRequest();
		request.Statistics.Add(new StatisticUpdate { StatisticName = statisticName, Value = value });
		PlayFabClientAPI.UpdatePlayerStatistics(request, null, null);
	}
}
