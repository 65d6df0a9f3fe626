// Stand-in for the PlayFab online service, which cannot be had here: just the types and members the
// game calls. It answers from a small store of its own, kept in PlayFabStore.json under
// Application.persistentDataPath and first filled from PlayFabSeed.json beside the game; callbacks run at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using PlayFab.ClientModels;

namespace PlayFab
{
	/// <summary>
	/// In this stub ErrorMessage holds code names such as AccountNotFound; in PlayFab that name is
	/// the Error code, ErrorMessage is readable text, and GenerateErrorReport adds the details.
	/// </summary>
	public class PlayFabError
	{
		public string ErrorMessage;
		public string GenerateErrorReport() => ErrorMessage;
	}

	public static class PlayFabClientAPI
	{
		public class Account { public string Password { get; set; } = ""; public string DisplayName { get; set; } = ""; public string ContinentCode { get; set; } = ""; }
		public class Board { public int Version { get; set; } public double ResetSeconds { get; set; } public Dictionary<string, int> Values { get; set; } = new Dictionary<string, int>(); }
		public class Store
		{
			public string DefaultContinentCode { get; set; } = "";
			public Dictionary<string, Account> Accounts { get; set; } = new Dictionary<string, Account>();
			public Dictionary<string, Board> Boards { get; set; } = new Dictionary<string, Board>();
		}

		private static string mLoggedInName;

		private static string StorePath => Path.Combine(UnityEngine.Application.persistentDataPath, "PlayFabStore.json");

		private static Store Load()
		{
			string path = File.Exists(StorePath) ? StorePath : Path.Combine(UnityEngine.Application.dataPath, "PlayFabSeed.json");
			return File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
		}

		private static void Save(Store store)
		{
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			File.WriteAllText(StorePath, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
		}

		private static void Fail(Action<PlayFabError> errorCallback, string message) => errorCallback?.Invoke(new PlayFabError { ErrorMessage = message });

		public static bool IsClientLoggedIn() => mLoggedInName != null;

		public static void ForgetAllCredentials() => mLoggedInName = null;

		/// <summary>Letters and digits, padded with spaces at most.</summary>
		private static bool IsValidUsername(string username) => !string.IsNullOrWhiteSpace(username) && username.TrimEnd(' ').All(char.IsLetterOrDigit);

		public static void LoginWithPlayFab(LoginWithPlayFabRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Store store = Load();
			// This stub checks no lengths, unlike PlayFab, which takes usernames of 3 to 20
			// characters and passwords of at least 6.
			if (!IsValidUsername(request.Username)) { Fail(errorCallback, "Invalid username"); return; }
			if (!store.Accounts.TryGetValue(request.Username, out Account account)) { Fail(errorCallback, "AccountNotFound"); return; }
			if (account.Password != request.Password) { Fail(errorCallback, "Invalid username or password"); return; }
			mLoggedInName = request.Username;
			resultCallback?.Invoke(new LoginResult { PlayFabId = request.Username, ContinentCode = account.ContinentCode });
		}

		public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			Store store = Load();
			if (!IsValidUsername(request.Username)) { Fail(errorCallback, "Invalid username"); return; }
			if (store.Accounts.ContainsKey(request.Username)) { Fail(errorCallback, "UsernameNotAvailable"); return; }
			store.Accounts[request.Username] = new Account { Password = request.Password ?? "", ContinentCode = store.DefaultContinentCode };
			Save(store);
			resultCallback?.Invoke(new RegisterPlayFabUserResult { PlayFabId = request.Username });
		}

		public static void UpdateUserTitleDisplayName(UpdateUserTitleDisplayNameRequest request, Action<UpdateUserTitleDisplayNameResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!IsClientLoggedIn()) { Fail(errorCallback, "NotLoggedIn"); return; }
			Store store = Load();
			store.Accounts[mLoggedInName].DisplayName = request.DisplayName;
			Save(store);
			resultCallback?.Invoke(new UpdateUserTitleDisplayNameResult { DisplayName = request.DisplayName });
		}

		/// <summary>
		/// PlayFab refuses this call from a client unless the title allows clients to post
		/// statistics, and it applies each statistic's aggregation; this stub just overwrites the
		/// player's value.
		/// </summary>
		public static void UpdatePlayerStatistics(UpdatePlayerStatisticsRequest request, Action<UpdatePlayerStatisticsResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!IsClientLoggedIn()) { Fail(errorCallback, "NotLoggedIn"); return; }
			Store store = Load();
			foreach (StatisticUpdate update in request.Statistics)
			{
				if (!store.Boards.TryGetValue(update.StatisticName, out Board board)) store.Boards[update.StatisticName] = board = new Board();
				board.Values[mLoggedInName] = update.Value;
			}
			Save(store);
			resultCallback?.Invoke(new UpdatePlayerStatisticsResult());
		}

		/// <summary>The board ranked by value, highest first, positions from 0.</summary>
		private static List<PlayerLeaderboardEntry> Ranked(Store store, Board board) =>
			board.Values.OrderByDescending(v => v.Value).ThenBy(v => v.Key, StringComparer.Ordinal)
				.Select((v, i) => new PlayerLeaderboardEntry { PlayFabId = v.Key, DisplayName = store.Accounts.TryGetValue(v.Key, out Account a) && a.DisplayName != "" ? a.DisplayName : v.Key, StatValue = v.Value, Position = i }).ToList();

		public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!IsClientLoggedIn()) { Fail(errorCallback, "NotLoggedIn"); return; }
			Store store = Load();
			Board board = store.Boards.GetValueOrDefault(request.StatisticName) ?? new Board();
			// NextReset is always set here, to the current time when ResetSeconds is 0, while
			// PlayFab gives null for a statistic with no reset interval.
			resultCallback?.Invoke(new GetLeaderboardResult
			{
				Leaderboard = Ranked(store, board).Skip(request.StartPosition).Take(request.MaxResultsCount).ToList(),
				Version = board.Version,
				NextReset = DateTime.UtcNow.AddSeconds(board.ResetSeconds)
			});
		}

		/// <summary>The entries around the signed-in player, the player in the middle.</summary>
		public static void GetLeaderboardAroundPlayer(GetLeaderboardAroundPlayerRequest request, Action<GetLeaderboardAroundPlayerResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!IsClientLoggedIn()) { Fail(errorCallback, "NotLoggedIn"); return; }
			Store store = Load();
			Board board = store.Boards.GetValueOrDefault(request.StatisticName) ?? new Board();
			List<PlayerLeaderboardEntry> ranked = Ranked(store, board);
			int playerIndex = ranked.FindIndex(e => e.PlayFabId == mLoggedInName);
			int first = Math.Max(0, Math.Min(playerIndex - request.MaxResultsCount / 2, ranked.Count - request.MaxResultsCount));
			resultCallback?.Invoke(new GetLeaderboardAroundPlayerResult { Leaderboard = ranked.Skip(first).Take(request.MaxResultsCount).ToList(), Version = board.Version });
		}
	}
}

namespace PlayFab.ClientModels
{
	public class LoginWithPlayFabRequest { public string Username, Password; }
	public class LoginResult { public string PlayFabId, ContinentCode; }
	public class RegisterPlayFabUserRequest { public string Username, Password; }
	public class RegisterPlayFabUserResult { public string PlayFabId; }
	public class UpdateUserTitleDisplayNameRequest { public string DisplayName; }
	public class UpdateUserTitleDisplayNameResult { public string DisplayName; }
	public class StatisticUpdate { public string StatisticName; public int Value; }
	public class UpdatePlayerStatisticsRequest { public List<StatisticUpdate> Statistics = new List<StatisticUpdate>(); }
	public class UpdatePlayerStatisticsResult { }
	public class PlayerLeaderboardEntry { public string PlayFabId, DisplayName; public int StatValue, Position; }
	public class GetLeaderboardRequest { public string StatisticName; public int StartPosition, MaxResultsCount = 10; }
	public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; public int Version; public DateTime? NextReset; }
	public class GetLeaderboardAroundPlayerRequest { public string StatisticName; public int MaxResultsCount = 10; }
	public class GetLeaderboardAroundPlayerResult { public List<PlayerLeaderboardEntry> Leaderboard; public int Version; }
}
