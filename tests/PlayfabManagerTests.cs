/*
 * Calls the online-service wrapper's static methods directly, with no scene running. It checks
 * account sign-in and leaderboard ranking.
 */
using System;
using System.IO;
using Xunit;

public class PlayfabManagerTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets its own persistent-data
	/// folder.
	/// </summary>
	public PlayfabManagerTests()
	{
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid()));
	}

	[Fact]
	public void SignInCreatesTheAccountAndRefusesAWrongPasswordOrAnEmptyNickname()
	{
		int successes = 0, failures = 0;
		PlayfabManager.Login("Ada", "secret", "Lab", result => successes++, error => failures++, true);
		Assert.Equal((1, 0), (successes, failures));
		Assert.True(PlayfabManager.IsLoggedIn());
		Assert.Equal(ScoreManager.RegionType.REGION_TYPE_EUROPE, PlayfabManager.GetCurrentLogingRegionType());

		// Stored credentials are forgotten so the next Login calls below are judged only by the
		// nickname and password passed in.
		PlayfabManager.ForgetAllCredentials();
		PlayfabManager.Login("Ada", "wrong", "", result => successes++, error => failures++, true);
		PlayfabManager.Login("", "secret", "", result => successes++, error => failures++, true);
		// One success from before and two failures: a wrong password and an empty nickname each
		// reach the error callback.
		Assert.Equal((1, 2), (successes, failures));
		Assert.False(PlayfabManager.IsLoggedIn());
	}

	[Fact]
	public void UploadedScoresAreRankedByValueFromPositionZero()
	{
		foreach (var (name, score) in new[] { ("Ann", 30), ("Bob", 50) })
		{
			// Each account signs in and then posts its own score to the Global board.
			PlayfabManager.Login(name, "p", "", result => { }, error => { }, true);
			PlayfabManager.UpdateStatistic("Global", score);
		}
		bool isDownloaded = false;
		PlayfabManager.RetrieveLeaderboard("Global", () => isDownloaded = true, () => { }, 10);

		// The download callback must already have run when RetrieveLeaderboard returns.
		Assert.True(isDownloaded);
		var board = PlayfabManager.GetLeaderboard("Global");
		Assert.Equal(new[] { "Bob", "Ann" }, board.ConvertAll(e => e.DisplayName));
		// Positions start at 0 and follow the score, highest first.
		Assert.Equal(new[] { 0, 1 }, board.ConvertAll(e => e.Position));
		// A board that was never downloaded reports version -1.
		Assert.Equal(-1, PlayfabManager.GetLeaderboardVersion("Unknown"));
	}
}
