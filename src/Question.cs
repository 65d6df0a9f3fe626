/*
 * Defines Question, one quiz item with its answer choices, explanations, author, centre, image
 * name, difficulty and subject. The constructor replaces º with ° in the question, the answers and
 * both explanations, and sets the right choice to index 0, so the correct answer must come first
 * in the list passed in. RandomizeAnswers then shuffles the first four choices through
 * SwapAnswers, which keeps mRightChoiceIndex on the correct answer.
 */
using UnityEngine;

using System.Collections.Generic;

public class Question {
	public enum DifficultyLevel {
		DIFFICULTY_LEVEL_NONE = -1,

		DIFFICULTY_LEVEL_EASY = 0,
		DIFFICULTY_LEVEL_MEDIUM,
		DIFFICULTY_LEVEL_HARD,
		DIFFICULTY_LEVEL_PRIMARY_SCHOOL,
		DIFFICULTY_LEVEL_IMPOSSIBLE,

		DIFFICULTY_LEVELS
	};

	public enum Subject {
		SUBJECT_NONE = -1,

		SUBJECT_CHEMISTRY = 0,
		SUBJECT_MATERIALS,
		SUBJECT_INSTITUTIONAL,
		SUBJECT_ASTRONOMY,
		SUBJECT_BIOLOGY,
		SUBJECT_GEOLOGY,
		SUBJECT_MATHEMATICS,
		SUBJECT_NANOMATERIALS,
		SUBJECT_QUIZ,
		SUBJECT_EXTRA,
		SUBJECT_PERIODIC_TABLE,
		SUBJECT_FEMALE_RESEARCHER,
		SUBJECT_PHYSICS,
		SUBJECT_ENVIRONMENT,
		SUBJECT_ENERGY,
		SUBJECT_NANOTECHNOLOGY,
		SUBJECT_ENOLOGY,
		SUBJECT_ADULTS,
		SUBJECT_PRIMARY_SCHOOL,
		SUBJECT_EVOLUTION,
		SUBJECT_OCEANOGRAPHY,
		SUBJECT_SDG,
		SUBJECT_ARCHEOLOGY,
        SUBJECT_INORGANIC_NOMENCLATURE,
        SUBJECT_ORGANIC_NOMENCLATURE,
		SUBJECT_ECLIPSE,

		SUBJECTS
	};

	private string mQuestion;
	private List<string> mAnswers;
	private string mShortExplanation;
	private string mLongExplanation;
	private string mAuthor;
	private string mCenter;
	private string mImageName;
	private DifficultyLevel mDifficultyLevel;
	private Subject mSubject;
	/// <summary>
	/// Position of the correct answer in mAnswers; 0 at construction and moved only by SwapAnswers.
	/// </summary>
	private int mRightChoiceIndex;
	private int mQuestionCommonID;

	public Question(string question, List<string> answers, string shortExplanation, string longExplanation, string author, string center, string imageName, DifficultyLevel difficultyLevel, Subject subject, int questionCommonID) {
		mQuestion = ProcessSpecialCharacters(ref question);
		// ProcessSpecialCharacters rewrites the caller's list in place before it is copied, so the
		// caller's strings lose their º as well.
		mAnswers = new List<string>(ProcessSpecialCharacters(ref answers));
		mShortExplanation = ProcessSpecialCharacters(ref shortExplanation);
		mLongExplanation = ProcessSpecialCharacters(ref longExplanation);
		mAuthor = author;
		mCenter = center;
		mImageName = imageName;
		mDifficultyLevel = difficultyLevel;
		mSubject = subject;
		mRightChoiceIndex = 0;

		mQuestionCommonID = questionCommonID;
	}

	private string ProcessExtensionJPG(ref string fileName) {
		if (fileName.Length > 0) {
			if ((fileName.Length <= 3) || (fileName[fileName.Length - 4] != '.')) {
				fileName = fileName + ".jpg";
			}
		}
		return fileName;
	}

	private string ProcessSpecialCharacters(ref string info) {
		info = info.Replace("º", "°");

		return info;
	}

	private List<string> ProcessSpecialCharacters(ref List<string> info) {
		for (int option = 0; option < info.Count; ++option) {
			info[option] = info[option].Replace("º", "°");
		}

		return info;
	}

	public string GetQuestion() {
		return mQuestion;
	}

	public List<string> GetAnswers() {
		return mAnswers;
	}

	public string GetAnswer(int index) {
		return mAnswers[index];
	}

	public string GetShortExplanation() {
		return mShortExplanation;
	}

	public string GetLongExplanation() {
		return mLongExplanation;
	}

	public string GetAuthor() {
		return mAuthor;
	}

	public string GetCenter() {
		return mCenter;
	}

	public string GetImageName() {
		return mImageName;
	}

	public DifficultyLevel GetDifficultyLevel() {
		return mDifficultyLevel;
	}

	public Subject GetSubject() {
		return mSubject;
	}

	public int GetRightChoiceIndex() {
		return mRightChoiceIndex;
	}

	public int GetQuestionCommonID() {
		return mQuestionCommonID;
	}

	/// <summary>
	/// Range(0, 4) yields 0 to 3, so at least four answers are required. On a fresh question the
	/// first swap moves the correct answer from slot 0 to a random slot, then three random swaps
	/// follow. Trace: Swap(0,2) moves it to 2, Swap(2,3) to 3, Swap(1,1) does nothing, Swap(0,1)
	/// leaves it at 3.
	/// </summary>
	public void RandomizeAnswers() {
		SwapAnswers(0, Random.Range(0, 4));

		for (int swapIndex = 0; swapIndex < 3; ++swapIndex) {
			SwapAnswers(Random.Range(0, 4), Random.Range(0, 4));
		}
	}

	private void SwapAnswers(int index1, int index2) {
		if (index1 != index2) {
			string tempAnswer = mAnswers[index1];
			mAnswers[index1] = mAnswers[index2];
			mAnswers[index2] = tempAnswer;
			// The right index follows whichever slot the correct answer moved to, and is untouched
			// when neither slot held it.
			if (mRightChoiceIndex == index1) {
				mRightChoiceIndex = index2;
			} else if (mRightChoiceIndex == index2) {
				mRightChoiceIndex = index1;
			}
		}
	}
};
