/*
 * Runs the online flow against temporary copies of the data files plus a seed file for the online
 * service. Start sets up the folders and launches the game. SignIn fills the login form,
 * PlayUntilTheRanking plays a quiz that a miss ends, and End signs out and clears the data path.
 * Each test pairs Start with End in try/finally, so one test's account never leaks into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests
{
	/// <summary>
	/// Returns the data folder so a test can inspect the Settings.xml written there.
	/// </summary>
	private static string Start()
	{
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid()));
		string dataPath = StartTests.UseDataPathWith("Scenes.txt", "XML/Settings.xml", "XML/TextsEN.xml", "XML/Questions.xml");
		// The seed file is placed beside the copied resources, where the launched game reads its
		// data.
		File.Copy(Path.Combine(AppContext.BaseDirectory, "PlayFabSeed.json"), Path.Combine(dataPath, "PlayFabSeed.json"));
		Engine.Launch();
		Engine.Wait(3.0f);
		return dataPath;
	}

	private static void End()
	{
		// The sign-out status is read right away so the slot is free for the next test's requests.
		Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT);
		Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
	}

	/// <summary>
	/// Starts from the main menu's ranking button and leaves a short wait for the sign-in result to
	/// arrive.
	/// </summary>
	private static void SignIn(string nickname, string info, string password)
	{
		Engine.Command("click ButtonRanking");
		Engine.Command("type InputFieldNickname " + nickname);
		Engine.Command("type InputFieldInfo " + info);
		Engine.Command("type InputFieldPassword " + password);
		Engine.Command("click ButtonContinue");
		Engine.Wait(0.1f);
	}

	/// <summary>A ranking row by the account's nickname, whether it shows the name or the additional info just now.</summary>
	private static string RowOf(int row) => QuizTests.TextOf("ImageRankingName" + row).Replace("Team1", "Ann").Replace("School2", "Bob");

	/// <summary>Plays an online quiz that a miss ends: the given number of right answers, then a wrong one, up to the final ranking.</summary>
	private static void PlayUntilTheRanking(int rightAnswers)
	{
		Assert.Equal("SceneLoadingOnline", Engine.SceneName);
		Assert.Equal("Loading the game", QuizTests.TextOf("TextLoadingOnlineTitle"));
		Engine.Wait(3.5f);
		Assert.Equal("SceneGameQuiz", Engine.SceneName);
		Engine.Wait(3.0f);
		Engine.Command("click ButtonLaunchOK");
		// The loop runs rightAnswers + 1 times and only the last answer is wrong; for 1 this
		// answers question 0 right and question 1 wrong.
		for (int question = 0; question <= rightAnswers; question++)
		{
			QuizTests.Answer(question < rightAnswers);
			Engine.Command("click ButtonResponseContinue");
		}
		// The waits give the review and ranking panels time to fade in before their buttons are
		// clicked and checked.
		Engine.Wait(3.0f);
		Engine.Command("click ButtonReviewOK");
		Engine.Wait(3.0f);
		Assert.True(QuizTests.IsShown("PanelGUIRanking"));
	}

	[Fact]
	public void SignInFiltersTheFieldsMovesOnAndAWrongPasswordOrNoNicknameShowsTheErrorForFourSeconds()
	{
		string dataPath = Start();
		try
		{
			// The punctuation is expected to be dropped: "Ann!" is saved as "Ann" and "Team 1?" as
			// "Team 1", while the space is kept.
			SignIn("Ann!", "Team 1?", "pw-1");
			Assert.Equal("SceneMenuOnline", Engine.SceneName);
			Assert.True(Singleton<NetClientManager>.GetInstance().IsLoggedIn());
			Assert.Equal("Team 1", Singleton<PlayerManager>.GetInstance().GetLocalPlayerAdditionalInfo());
			// The nickname is expected in Settings.xml as the nk attribute.
			Assert.Contains("nk=\"Ann\"", File.ReadAllText(Path.Combine(dataPath, "Resources", "XML", "Settings.xml")));

			Assert.Null(GameObject.Find("ButtonGymkhana"));
			Engine.Command("click ButtonSignOut");
			Engine.Wait(0.1f);
			Assert.Equal("SceneMenuMain", Engine.SceneName);
			Assert.False(Singleton<NetClientManager>.GetInstance().IsLoggedIn());

			// Each string is split at its space: "Ann other" is Ann with a wrong password, and "
			// pw1" is an empty nickname with password pw1.
			foreach (string nicknameAndPassword in new[] { "Ann other", " pw1" })
			{
				SignIn(nicknameAndPassword.Split(' ')[0], "", nicknameAndPassword.Split(' ')[1]);
				Assert.Equal("SceneMenuLogin", Engine.SceneName);
				Assert.NotEqual("", QuizTests.TextOf("TextWarningError"));
				Assert.True(GameObject.Find("ButtonContinue").GetComponent<Button>().interactable);
				// After four seconds the error text is expected to be empty again.
				Engine.Wait(4.1f);
				Assert.Equal("", QuizTests.TextOf("TextWarningError"));
				Engine.Command("click ButtonCancel");
			}
		}
		finally
		{
			End();
		}
	}

	[Fact]
	public void TwoAccountsPlayingTheGlobalCompetitionAreRankedByScoreInTheGameAndInTheRankingMenu()
	{
		Start();
		try
		{
			SignIn("Ann", "Team1", "pw1");
			Engine.Command("click ButtonGlobal");
			// Ann gets one right answer and Bob two, so Bob's score is expected to be higher and
			// he should rank above Ann.
			PlayUntilTheRanking(1);
			Assert.Equal("1.  Ann", RowOf(0));
			Engine.Command("click ButtonRankingOK");
			Engine.Wait(3.0f);
			Engine.Command("click ButtonExitOK");

			SignIn("Bob", "School2", "pw2");
			Engine.Command("click ButtonGlobal");
			PlayUntilTheRanking(2);
			Assert.Equal("1.  Bob", RowOf(0));
			Assert.Equal("2.  Ann", RowOf(1));
			Engine.Command("click ButtonRankingOK");
			Engine.Wait(3.0f);
			Engine.Command("click ButtonExitOK");

			Engine.Command("click ButtonRanking");
			Engine.Command("click ButtonContinue");
			Engine.Wait(0.1f);
			Engine.Command("click ButtonLeaderboard");
			Engine.Wait(1.0f);
			Assert.Equal("1.  Bob", RowOf(0));
			Assert.Equal("2.  Ann", RowOf(1));
			// Row scores are compared as integers, so the top row must hold the strictly higher
			// score.
			Assert.True(int.Parse(QuizTests.TextOf("ImageRankingScore0")) > int.Parse(QuizTests.TextOf("ImageRankingScore1")));
			// The rows come in with names; the 4-second swap flag is shared by every ranking, so the
			// first swap may keep names and the next one shows the additional info.
			HashSet<string> shown = new HashSet<string> { QuizTests.TextOf("ImageRankingName0") };
			for (int swap = 0; swap < 2; swap++)
			{
				Engine.Wait(4.5f);
				shown.Add(QuizTests.TextOf("ImageRankingName0"));
			}
			Assert.Equal(new HashSet<string> { "1.  Bob", "1.  School2" }, shown);

			// The board chosen last stays chosen; once the lobby's region is World, the list has no
			// regional board and the last one is still the one requested.
			Dropdown boards = GameObject.Find("DropdownRegion").GetComponent<Dropdown>();
			Engine.Command("select DropdownRegion " + (boards.options.Count - 1));
			Engine.Wait(0.1f);
			Engine.Command("click ButtonBack");
			Engine.Command("click ButtonTournament");
			// Choosing region 1 and then 0 puts the lobby back on World before the leaderboard is
			// reopened.
			Engine.Command("select DropdownRegionSelection 1");
			Engine.Command("select DropdownRegionSelection 0");
			Engine.Command("click ButtonCancel");
			Engine.Command("click ButtonLeaderboard");
			Engine.Wait(0.1f);
			boards = GameObject.Find("DropdownRegion").GetComponent<Dropdown>();
			// The dropdown must still be usable after the reopen, not locked waiting for a
			// request.
			Assert.Equal(boards.options.Count - 1, boards.value);
			Assert.True(boards.interactable);
		}
		finally
		{
			End();
		}
	}

	[Fact]
	public void TheLobbyListsTheOpenTournamentGamesAndAJoinedGameIsPlayedOnItsOwnBoard()
	{
		Start();
		try
		{
			SignIn("Cid", "", "pw3");
			Engine.Command("click ButtonTournament");
			Engine.Wait(1.0f);
			// The region dropdown is expected to offer eight entries.
			Assert.Equal(8, GameObject.Find("DropdownRegionSelection").GetComponent<Dropdown>().options.Count);
			Dropdown games = GameObject.Find("DropdownGameSelection").GetComponent<Dropdown>();
			Assert.Contains(games.options, o => o.text == "Aquaclism");
			// Only open games are listed, so Tsunami_Blitz is expected to be missing.
			Assert.DoesNotContain(games.options, o => o.text == "Tsunami_Blitz");
			Engine.Command("select DropdownGameSelection 1");
			// The name is read after selecting index 1 so that it can be compared with the joined
			// game and its ranking title.
			string game = games.options[1].text;

			Engine.Command("click ButtonJoin");
			Assert.Equal(game, Singleton<PlayerManager>.GetInstance().GetCurrentGameName());
			PlayUntilTheRanking(1);
			Assert.Equal(game, QuizTests.TextOf("TextRankingGame"));
			Assert.Equal("1.  Cid", QuizTests.TextOf("ImageRankingName0"));
			foreach (string board in new[] { "LEADERBOARD_EUROPE", "Global" })
			{
				// Each request fills two status slots. Both are read and reset before the next
				// board is asked for, because a busy slot drops a new request.
				Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, board);
				Assert.Equal("Cid", PlayfabManager.GetLeaderboard(board)[0].DisplayName);
				Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS);
				Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS);
			}
		}
		finally
		{
			End();
		}
	}
}
