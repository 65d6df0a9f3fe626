/*
 * Plays whole quizzes through engine commands on temporary copies of the data files. StartGame
 * runs a menu path and accepts the launch panel. Answer clicks a right or wrong choice, and
 * IsShown and TextOf read panel state and labels. OnlineTests reuses these three helpers. Each
 * test clears the data path, and any changed static or singleton state, in finally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests
{
	/// <summary>
	/// Takes several commands as one string split on ';', for example "click ButtonKid;click
	/// ButtonPlay".
	/// </summary>
	private static string StartGame(string goToGame)
	{
		string dataPath = StartTests.UseDataPathWith("Scenes.txt", "XML/Settings.xml", "XML/TextsEN.xml", "XML/Questions.xml");
		Engine.Launch();
		Engine.Wait(3.0f);
		foreach (string command in goToGame.Split(';')) Engine.Command(command);
		Engine.Wait(3.0f);
		Engine.Command("click ButtonLaunchOK");
		return dataPath;
	}

	/// <summary>Waits for the question panel, clicks the right or a wrong choice and waits for the response panel.</summary>
	internal static void Answer(bool isRight)
	{
		Engine.Wait(3.0f);
		int right = QuestionGroupManager.GetInstance().GetCurrentQuestion().GetRightChoiceIndex();
		// The wrong choice is the one after the right one, wrapping at four: right index 3 gives
		// index 0, which is ButtonChoice1.
		Engine.Command("click ButtonChoice" + (1 + (isRight ? right : (right + 1) % 4)));
		Engine.Wait(5.0f);
	}

	/// <summary>
	/// A panel counts as shown only when its CanvasGroup alpha is exactly 1, not while it is
	/// fading.
	/// </summary>
	internal static bool IsShown(string panelName) => GameObject.Find(panelName).GetComponent<CanvasGroup>().alpha == 1.0f;

	internal static string TextOf(string name) => GameObject.Find(name).GetComponentInChildren<Text>().text;

	[Fact]
	public void ASoloGameScoresTheRightAnswersAndItsPointsToTheNextRankAreKept()
	{
		try
		{
			StartGame("click ButtonPlay");
			Answer(true);
			int score = PlayerManagerScore();
			Assert.True(score > 0);
			Assert.Equal(score.ToString(), TextOf("TextResponseScore"));
			// A single space is the blank that the response panel holds when there is no
			// explanation.
			Assert.NotEqual(" ", TextOf("TextResponseShortExplanation"));

			Engine.Command("click ButtonResponseExit");
			Engine.Wait(3.0f);
			Assert.True(IsShown("PanelGUIExit"));
			// Cancelling the exit panel is expected to bring back the response panel, not leave
			// the game.
			Engine.Command("click ButtonExitCancel");
			Engine.Wait(3.0f);
			Assert.True(IsShown("PanelGUIResponse"));

			// Eleven of the twenty easy questions have a long explanation, so some of these ten do.
			bool isDetailsShown = false;
			// Questions 1 to 9 are answered wrong, so the score stays at the first answer's
			// points.
			for (int question = 1; question < 10; question++)
			{
				Engine.Command("click ButtonResponseContinue");
				Answer(false);
				string longExplanation = QuestionGroupManager.GetInstance().GetCurrentQuestion().GetLongExplanation();
				// Only an explanation of ten or more characters is opened, and only once.
				if (longExplanation.Length >= 10 && !isDetailsShown)
				{
					Engine.Command("click ButtonResponseDetails");
					Engine.Wait(3.0f);
					Assert.StartsWith(longExplanation, TextOf("TextDetailsLongExplanation"));
					Engine.Command("click ButtonDetailsExit");
					Engine.Wait(3.0f);
					isDetailsShown = IsShown("PanelGUIResponse");
				}
			}
			Assert.True(isDetailsShown);
			Engine.Command("click ButtonResponseContinue");
			Engine.Wait(3.0f);
			Assert.True(IsShown("PanelGUIReview"));
			Assert.Equal(score.ToString(), TextOf("TextReviewScore"));
			// One right answer out of ten gives a hit rate of 0.1.
			Assert.Equal(0.1f, Singleton<PlayerManager>.GetInstance().GetCurrentPlayerHitRate(), 3);
			// The last line holds the points still needed for the next rank; for example, a score
			// of 150 leaves 1850.
			Assert.EndsWith("\n" + (2000 - score), TextOf("TextReviewPointsNextRank"));

			// New instances read the saved files again, so this checks what was stored and not
			// what was held in memory.
			Singleton<ConfigurationManager>.CreateInstance();
			Assert.Equal(2000 - score, Singleton<ScoreManager>.CreateInstance().GetPointsToNextRank());
			Engine.Command("click ButtonReviewOK");
			Assert.Equal("SceneMenuMain", Engine.SceneName);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	private static int PlayerManagerScore() => Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();

	[Fact]
	public void WhenTheCountdownRunsOutTheQuestionIsAMiss()
	{
		try
		{
			StartGame("click ButtonPlay");
			Engine.Wait(3.0f);
			Assert.True(IsShown("PanelGUIQuestion"));

			// The wait covers the countdown, the full question timer and six seconds for the
			// response panel to appear.
			Engine.Wait(PlayerLeadershipControl.COUNTDOWN_SECONDS_DURATION + ImageTimerControlSeconds() + 6.0f);

			Assert.True(IsShown("PanelGUIResponse"));
			Assert.Equal(0, PlayerManagerScore());
			Assert.Equal(0.0f, Singleton<PlayerManager>.GetInstance().GetCurrentPlayerHitRate());
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	private static float ImageTimerControlSeconds() => GameObject.Find("ImageTimer").GetComponent<ImageTimerControl>().GetSecondsMaximum();

	[Fact]
	public void KidModePlaysPrimarySchoolQuestionsAndHidesWrongChoicesAsTimePasses()
	{
		try
		{
			StartGame("click ButtonKid;click ButtonPlay");
			Engine.Wait(3.0f);
			Assert.Equal(Question.DifficultyLevel.DIFFICULTY_LEVEL_PRIMARY_SCHOOL, QuestionGroupManager.GetInstance().GetCurrentQuestion().GetDifficultyLevel());
			// At half the timer, kid mode is expected to have hidden one or two wrong choices; a
			// hidden button is not found by name.
			Engine.Wait(ImageTimerControlSeconds() / 2.0f);

			int shownChoices = 0;
			for (int choice = 1; choice <= 4; choice++) shownChoices += GameObject.Find("ButtonChoice" + choice) != null ? 1 : 0;
			Assert.InRange(shownChoices, 2, 3);
			Assert.NotNull(GameObject.Find("ButtonChoice" + (1 + QuestionGroupManager.GetInstance().GetCurrentQuestion().GetRightChoiceIndex())));
		}
		finally
		{
			// Kid mode and the score values are set back on the shared instances so later tests
			// start in normal mode.
			QuestionGroupManager.GetInstance().SetIsKidModeEnabled(false);
			ScoreManager.GetInstance().UpdateScoreValues(false);
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	[Fact]
	public void ATestGamePlaysTheTestsOwnQuestionsWithoutShowingTheScore()
	{
		try
		{
			StartGame("click ButtonPlayTest;select DropdownTestSelection 2;click ButtonOK");
			Engine.Wait(3.0f);
			Question first = QuestionGroupManager.GetInstance().GetCurrentQuestion();
			Assert.Equal(Question.DifficultyLevel.DIFFICULTY_LEVEL_HARD, first.GetDifficultyLevel());
			// In a test game the score label holds a single space.
			Assert.Equal(" ", TextOf("TextQuestionScore"));
			Answer(true);
			Assert.Equal(" ", TextOf("TextResponseScore"));

			QuestionGroupManager.GetInstance().LoadQuestionPack(2);
			// Reloading pack 2 must keep the same question object as the current one.
			Assert.Same(first, QuestionGroupManager.GetInstance().GetCurrentQuestion());
		}
		finally
		{
			// -1 puts the shared instance back to having no test selected.
			QuestionGroupManager.GetInstance().SetCurrentTestIndex(-1);
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	[Fact]
	public void LocalPlayersTakeTurnsAndTheWinnerIsTheHighestScore()
	{
		try
		{
			// Player-count option 0 is expected to give two players.
			StartGame("click ButtonPlayMulti;select DropdownTypeMultiPlayer 1;click ButtonOK;select DropdownNumberOfPlayers 0;click ButtonOK");
			for (int question = 0; question < 20; question++)
			{
				Engine.Wait(3.0f);
				Assert.True(IsShown("PanelGUITurn"));
				// Turns alternate, P1 on even questions and P2 on odd ones, and only P2 answers
				// right.
				Assert.Equal("P" + (1 + question % 2), TextOf("ImageTurnPlayer"));
				Engine.Command("click ButtonTurnOK");
				Answer(question % 2 == 1);
				Engine.Command("click ButtonResponseContinue");
				// Questions 18 and 19 are each player's tenth, so each is followed by that
				// player's review panel.
				if (question >= 18)
				{
					Engine.Wait(3.0f);
					Assert.True(IsShown("PanelGUIReview"));
					Engine.Command("click ButtonReviewOK");
				}
			}
			Engine.Wait(3.0f);
			Assert.True(IsShown("PanelGUIWinner"));
			Assert.Equal(0, Singleton<PlayerManager>.GetInstance().GetPlayer(0).GetScore());
			Assert.True(Singleton<PlayerManager>.GetInstance().GetPlayer(1).GetScore() > 0);
			Assert.Equal("P2", TextOf("ImageWinnerPlayer"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	private static void PlayArcadeGame(bool isRight)
	{
		// Ten answers finish the game, and its review panel is then accepted.
		for (int question = 0; question < 10; question++)
		{
			Answer(isRight);
			Engine.Command("click ButtonResponseContinue");
		}
		Engine.Wait(3.0f);
		Engine.Command("click ButtonReviewOK");
	}

	[Fact]
	public void InArcadeModeARankeableScoreIsEnteredUnderTheTypedNicknameAndALowOneGoesStraightToTheRanking()
	{
		// The flag is static, so it is switched off again in finally.
		ConfigurationManager.IS_ARCADE_MODE_ENABLED = true;
		try
		{
			string dataPath = StartGame("click ButtonPlay");
			PlayArcadeGame(true);
			Assert.Equal("SceneMenuArcadeRecord", Engine.SceneName);
			// Typing nothing leaves "Anonymous" in the field, and the nickname counts as invalid.
			Engine.Command("type InputFieldNickname");
			Assert.Equal("Anonymous", GameObject.Find("InputFieldNickname").GetComponent<InputField>().text);
			Assert.True(Singleton<PlayerManager>.GetInstance().IsLocalPlayerNicknameInvalid());
			Engine.Command("type InputFieldNickname A!");
			// "A!" is expected to be kept as "A" followed by two spaces.
			Assert.Equal("A  ", Singleton<PlayerManager>.GetInstance().GetLocalPlayerNickname());
			Engine.Command("click ButtonContinue");

			Assert.Equal("SceneMenuArcadeRanking", Engine.SceneName);
			Assert.Equal(" 1.  A", TextOf("ImageRankingName0"));
			Assert.Equal(" 2.  Albert", TextOf("ImageRankingName1"));
			// The row for the entered score is expected to have a red channel of 1.
			Assert.Equal(1.0f, GameObject.Find("ImageRankingName0").GetComponentInChildren<Text>().color.r);
			string settings = System.IO.File.ReadAllText(System.IO.Path.Combine(dataPath, "Resources", "XML", "Settings.xml"));
			// The new table is expected in Settings.xml, with the new entry as t0 and Albert moved
			// down to t1.
			Assert.Contains("t0=\"A\"", settings);
			Assert.Contains("t1=\"Albert\"", settings);

			Engine.Command("click ButtonBack");
			Engine.Command("click ButtonPlay");
			Engine.Wait(3.0f);
			Engine.Command("click ButtonLaunchOK");
			// An all-wrong game is too low to enter the table, so it goes straight to the ranking
			// and A stays first.
			PlayArcadeGame(false);
			Assert.Equal("SceneMenuArcadeRanking", Engine.SceneName);
			Assert.Equal(" 1.  A", TextOf("ImageRankingName0"));
		}
		finally
		{
			ConfigurationManager.IS_ARCADE_MODE_ENABLED = false;
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}
}
