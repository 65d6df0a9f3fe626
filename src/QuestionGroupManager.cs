/*
 * Builds the pack of questions that one quiz plays and walks through it. A normal pack draws its
 * questions from the difficulty of the player's quiz level (primary school ones in kid mode), the
 * arcade pack mixes the levels, a challenge or gymkhana pack is the same for every player of that
 * online game, and a test pack is the same each time that test is chosen. Also keeps the kid mode
 * and the chosen test of the test menu.
 */
using System.Collections.Generic;

using UnityEngine;

public class QuestionGroupManager : Singleton<QuestionGroupManager> {
	public enum QuizLevel {
		QUIZ_LEVEL_NONE = -1,
		QUIZ_LEVEL_ENTRY = 0,
		QUIZ_LEVEL_INTERMEDIATE,
		QUIZ_LEVEL_ADVANCED,
		QUIZ_LEVEL_EXPERT,
		QUIZ_LEVEL_MASTER,
		QUIZ_LEVEL_ARCADE,
		QUIZ_LEVELS
	};

	private const int NUMBER_OF_QUESTIONS_PER_PLAYER = 10;
	private const int NUMBER_OF_QUESTIONS_PER_PLAYER_REDUCED = 5;
	private const int NUMBER_OF_QUESTIONS_PER_TEST = 10;
	private const int NUMBER_OF_ECLIPSE_TESTS = 4;

	/// <summary>
	/// The quiz level of each test of the test menu, in menu order; the last twelve need a code and
	/// the last four of those are the eclipse tests.
	/// </summary>
	private static readonly QuizLevel[] TEST_COLLECTION = {
		QuizLevel.QUIZ_LEVEL_ENTRY, QuizLevel.QUIZ_LEVEL_INTERMEDIATE, QuizLevel.QUIZ_LEVEL_ADVANCED, QuizLevel.QUIZ_LEVEL_ENTRY,
		QuizLevel.QUIZ_LEVEL_INTERMEDIATE, QuizLevel.QUIZ_LEVEL_ADVANCED, QuizLevel.QUIZ_LEVEL_ENTRY, QuizLevel.QUIZ_LEVEL_INTERMEDIATE,
		QuizLevel.QUIZ_LEVEL_ENTRY, QuizLevel.QUIZ_LEVEL_ENTRY, QuizLevel.QUIZ_LEVEL_ENTRY, QuizLevel.QUIZ_LEVEL_ENTRY,
		QuizLevel.QUIZ_LEVEL_ENTRY, QuizLevel.QUIZ_LEVEL_MASTER, QuizLevel.QUIZ_LEVEL_MASTER, QuizLevel.QUIZ_LEVEL_MASTER,
		QuizLevel.QUIZ_LEVEL_MASTER
	};

	private bool mIsKidModeEnabled;
	private int mCurrentTestIndex = -1;
	private string mCurrentTestName = string.Empty;
	private List<int> mQuestionIndexes = new List<int>();
	private int mCurrentQuestionIndex;

	public QuestionGroupManager() {
		mIsKidModeEnabled = Singleton<ConfigurationManager>.GetInstance().IsKidModeEnabled();
	}

	public bool IsKidModeEnabled() {
		return mIsKidModeEnabled;
	}

	public void SetIsKidModeEnabled(bool isKidModeEnabled) {
		mIsKidModeEnabled = isKidModeEnabled;
	}

	public int GetCurrentTestIndex() {
		return mCurrentTestIndex;
	}

	public void SetCurrentTestIndex(int testIndex) {
		mCurrentTestIndex = testIndex;
	}

	public string GetCurrentTestName() {
		return mCurrentTestName;
	}

	public void SetCurrentTestName(string testName) {
		mCurrentTestName = testName;
	}

	public List<QuizLevel> GetTestCollection() {
		return new List<QuizLevel>(TEST_COLLECTION);
	}

	public bool IsEclipseTestIndex(int testIndex) {
		return testIndex >= TEST_COLLECTION.Length - NUMBER_OF_ECLIPSE_TESTS && testIndex < TEST_COLLECTION.Length;
	}

	public int GetEclipseTestNumber(int testIndex) {
		return testIndex - (TEST_COLLECTION.Length - NUMBER_OF_ECLIPSE_TESTS) + 1;
	}

	public string GetQuizLevelName(QuizLevel quizLevel) {
		return Singleton<TextManager>.GetInstance().GetText(IsKidModeEnabled() ? TextManager.TextID.TEXT_ID_MENU_TEST_TYPE_KID : TextManager.TextID.TEXT_ID_MENU_TEST_TYPE_BRONZE + (int)quizLevel);
	}

	private Question.DifficultyLevel GetDifficultyLevel(QuizLevel quizLevel) {
		if (IsKidModeEnabled()) {
			return Question.DifficultyLevel.DIFFICULTY_LEVEL_PRIMARY_SCHOOL;
		}
		switch (quizLevel) {
		case QuizLevel.QUIZ_LEVEL_ENTRY: return Question.DifficultyLevel.DIFFICULTY_LEVEL_EASY;
		case QuizLevel.QUIZ_LEVEL_INTERMEDIATE: return Question.DifficultyLevel.DIFFICULTY_LEVEL_MEDIUM;
		case QuizLevel.QUIZ_LEVEL_ADVANCED: return Question.DifficultyLevel.DIFFICULTY_LEVEL_HARD;
		case QuizLevel.QUIZ_LEVEL_EXPERT: return Question.DifficultyLevel.DIFFICULTY_LEVEL_HARD;
		case QuizLevel.QUIZ_LEVEL_MASTER: return Question.DifficultyLevel.DIFFICULTY_LEVEL_IMPOSSIBLE;
		default: return Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE;
		}
	}

	private void StartPack() {
		mQuestionIndexes.Clear();
		mCurrentQuestionIndex = 0;
	}

	public void CreateQuestionPack(QuizLevel quizLevel, int numberOfPlayers) {
		StartPack();
		int numberOfQuestionsPerPlayer = ConfigurationManager.IS_ARCADE_NORMAL_QUIZ_NUMBER_OF_QUESTIONS_REDUCED ? NUMBER_OF_QUESTIONS_PER_PLAYER_REDUCED : NUMBER_OF_QUESTIONS_PER_PLAYER;
		Singleton<QuestionManager>.GetInstance().AddQuestions(ref mQuestionIndexes, numberOfQuestionsPerPlayer * numberOfPlayers, GetDifficultyLevel(quizLevel));
		RandomizeAnswersOfPack();
	}

	/// <summary>
	/// Easy questions first, then medium and hard ones, a third each.
	/// </summary>
	public void CreateQuestionPackArcade(int numberOfPlayers) {
		StartPack();
		int numberOfQuestions = NUMBER_OF_QUESTIONS_PER_PLAYER * numberOfPlayers;
		for (QuizLevel quizLevel = QuizLevel.QUIZ_LEVEL_ENTRY; quizLevel < QuizLevel.QUIZ_LEVEL_ARCADE; quizLevel++) {
			int numberOfQuestionsForLevel = numberOfQuestions * (1 + (int)quizLevel) / (int)QuizLevel.QUIZ_LEVEL_ARCADE - mQuestionIndexes.Count;
			Singleton<QuestionManager>.GetInstance().AddQuestions(ref mQuestionIndexes, numberOfQuestionsForLevel, GetDifficultyLevel(quizLevel));
		}
		RandomizeAnswersOfPack();
	}

	public void CreateQuestionPackChallenge(string gameName) {
		CreateQuestionPackWithSeed(gameName, Question.Subject.SUBJECT_NONE, NUMBER_OF_QUESTIONS_PER_PLAYER);
	}

	public void CreateQuestionPackGymkhana(PlayerManager.GymkhanaType gymkhanaType, int gymkhanaNumber) {
		Question.Subject subject = gymkhanaType == PlayerManager.GymkhanaType.GYMKHANA_TYPE_FEMALE ? Question.Subject.SUBJECT_FEMALE_RESEARCHER :
			gymkhanaType == PlayerManager.GymkhanaType.GYMKHANA_TYPE_SUSTAINABILITY ? Question.Subject.SUBJECT_SDG : Question.Subject.SUBJECT_NONE;
		CreateQuestionPackWithSeed(gymkhanaType.ToString() + gymkhanaNumber, subject, NUMBER_OF_QUESTIONS_PER_PLAYER);
	}

	public void LoadQuestionPack(int testIndex) {
		Question.DifficultyLevel difficultyLevel = testIndex >= 0 && testIndex < TEST_COLLECTION.Length ? GetDifficultyLevel(TEST_COLLECTION[testIndex]) : Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE;
		CreateQuestionPackWithSeed("Test" + testIndex, Question.Subject.SUBJECT_NONE, NUMBER_OF_QUESTIONS_PER_TEST, difficultyLevel);
	}

	/// <summary>
	/// The same seed always gives the same questions in the same order, so that everyone who plays
	/// one game or test gets the same pack. Questions of another subject or difficulty are skipped
	/// when a filter is given and enough questions match it.
	/// </summary>
	private void CreateQuestionPackWithSeed(string seed, Question.Subject subject, int numberOfQuestions, Question.DifficultyLevel difficultyLevel = Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE) {
		StartPack();
		QuestionManager questionManager = Singleton<QuestionManager>.GetInstance();
		List<int> candidates = new List<int>();
		for (int i = 0; i < questionManager.GetQuestionCount(); i++) {
			Question question = questionManager.GetQuestion(i);
			if ((subject == Question.Subject.SUBJECT_NONE || question.GetSubject() == subject) &&
				(difficultyLevel == Question.DifficultyLevel.DIFFICULTY_LEVEL_NONE || question.GetDifficultyLevel() == difficultyLevel)) {
				candidates.Add(i);
			}
		}
		if (candidates.Count < numberOfQuestions) {
			candidates.Clear();
			for (int i = 0; i < questionManager.GetQuestionCount(); i++) {
				candidates.Add(i);
			}
		}
		int seedValue = 17;
		foreach (char character in seed) {
			seedValue = seedValue * 31 + character;
		}
		System.Random random = new System.Random(seedValue);
		while (mQuestionIndexes.Count < numberOfQuestions && candidates.Count > 0) {
			int candidateIndex = random.Next(candidates.Count);
			mQuestionIndexes.Add(candidates[candidateIndex]);
			candidates.RemoveAt(candidateIndex);
		}
		RandomizeAnswersOfPack();
	}

	private void RandomizeAnswersOfPack() {
		foreach (int questionIndex in mQuestionIndexes) {
			Singleton<QuestionManager>.GetInstance().GetQuestion(questionIndex).RandomizeAnswers();
		}
	}

	public Question GetCurrentQuestion() {
		return Singleton<QuestionManager>.GetInstance().GetQuestion(mQuestionIndexes[mCurrentQuestionIndex]);
	}

	public void AdvanceQuestionIndex() {
		if (mCurrentQuestionIndex < mQuestionIndexes.Count - 1) {
			mCurrentQuestionIndex++;
		}
	}

	public int GetNumberOfQuestionsLeftBesidesOfCurrent() {
		return mQuestionIndexes.Count - 1 - mCurrentQuestionIndex;
	}

	/// <summary>
	/// Drops the questions after the current one, so the quiz ends with it.
	/// </summary>
	public void ForceEndingWithCurrentQuestion() {
		mQuestionIndexes.RemoveRange(mCurrentQuestionIndex + 1, mQuestionIndexes.Count - mCurrentQuestionIndex - 1);
	}
}
