/*
 * Checks the quiz's scoring rules. One test plays through the UI, two call the score manager
 * singleton directly, and one calls a plain question object. Each test that changes the score
 * manager replaces it in finally, so later tests start from a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuizRulesTests
{
	[Fact]
	public void ALaterRightAnswerEarnsASmallerPrize()
	{
		try
		{
			StartTests.UseDataPathWith("Scenes.txt", "XML/Settings.xml", "XML/TextsEN.xml", "XML/Questions.xml");
			Engine.Launch();
			Engine.Wait(3.0f);
			Engine.Command("click ButtonPlay");
			Engine.Wait(3.0f);
			Engine.Command("click ButtonLaunchOK");
			int[] prizes = new int[2];
			for (int question = 0; question < 2; question++)
			{
				// The second question is answered ten seconds later than the first (13 s against 3
				// s), so it should earn less.
				Engine.Wait(3.0f + 10.0f * question);
				int scoreBefore = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();
				// Choice buttons are numbered from 1 while the right-choice index starts at 0.
				Engine.Command("click ButtonChoice" + (1 + QuestionGroupManager.GetInstance().GetCurrentQuestion().GetRightChoiceIndex()));
				Engine.Wait(5.0f);
				// The prize is the score after the answer minus the score before it.
				prizes[question] = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore() - scoreBefore;
				Engine.Command("click ButtonResponseContinue");
			}
			Assert.True(prizes[0] > prizes[1]);
			Assert.True(prizes[1] > 0);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	[Fact]
	public void EnoughPointsRaiseTheRankOnceAndTheNextRankNeedsItsOwnThreshold()
	{
		Engine.Launch();
		Engine.Wait(3.0f);
		ScoreManager scoreManager = Singleton<ScoreManager>.CreateInstance();
		try
		{
			Assert.Equal(0, scoreManager.GetLocalRank());
			// 1999 points are expected to fall short of the first rank; the next 2500 push the
			// total past it.
			Assert.False(scoreManager.IncreaseRankPointsAndGetIsRankIncreased(1999));
			Assert.True(scoreManager.IncreaseRankPointsAndGetIsRankIncreased(2500));
			Assert.Equal(1, scoreManager.GetLocalRank());
			Assert.Equal(3000, scoreManager.GetPointsToNextRank());
		}
		finally
		{
			// A new instance replaces the one this test changed.
			Singleton<ScoreManager>.CreateInstance();
		}
	}

	[Fact]
	public void ShufflingTheAnswersKeepsTheRightOne()
	{
		Question question = new Question("Q", new List<string> { "right", "a", "b", "c" }, "", "", "", "", "", Question.DifficultyLevel.DIFFICULTY_LEVEL_EASY, Question.Subject.SUBJECT_NONE, 1);
		for (int shuffle = 0; shuffle < 20; shuffle++)
		{
			question.RandomizeAnswers();
			Assert.Equal("right", question.GetAnswer(question.GetRightChoiceIndex()));
			// The first four answers, once sorted, must equal the original set, so a shuffle only
			// reorders them.
			Assert.Equal(new[] { "a", "b", "c", "right" }, question.GetAnswers().GetRange(0, 4).ToArray().OrderBy(a => a));
		}
	}

	[Fact]
	public void ATiedScoreIsEnteredAfterTheEqualEntriesAndALowOneIsRefusedWhenTheTableIsFull()
	{
		Engine.Launch();
		Engine.Wait(3.0f);
		ScoreManager scoreManager = Singleton<ScoreManager>.CreateInstance();
		try
		{
			// The passed flag is true, so the stored entries are loaded into the table before the
			// inserts.
			scoreManager.ImportScoreEntriesAndReturnPlayerIndex(true);
			Assert.Equal(3, scoreManager.TryToAddEntryAndGetIndex("New", 120, 0));
			// A score of 120 goes in at index 3, after the equal entry, which stays at index 2.
			Assert.Equal("Niels01", scoreManager.GetScoreEntry(2).GetName());
			// -1 means the entry was refused because the table is full and 5 is too low.
			Assert.Equal(-1, scoreManager.TryToAddEntryAndGetIndex("Low", 5, 0));
		}
		finally
		{
			Singleton<ScoreManager>.CreateInstance();
		}
	}
}
