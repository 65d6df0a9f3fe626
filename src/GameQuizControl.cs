/*
 * Drives one quiz scene as a state machine over ten panels, each a CanvasGroup whose index in
 * mCanvasGroups equals its QuizStatus value. Start caches every panel's UI and picks the question
 * pack. Each frame, Update polls network results and then the active status. A status change is
 * only requested: UpdateChangeStatus fades the old panel out, fills the new one in
 * HalfTransitionCallback, fades it in, and enables its buttons in StatusChangedCallback. Answers
 * flow from the choice buttons' click flags, through an optional suspense delay, into
 * PlayerManager scores, which the response, review, winner and ranking panels then read; for event
 * series a chain of leaderboard downloads sums the sub-game scores before the final ranking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Input is read each frame through ButtonControl click flags, not through onClick listeners, so
/// every polling method resets a flag after acting on it; otherwise the same click would be handled
/// again on the next frame.
/// </summary>
public class GameQuizControl : MonoBehaviour
{
	/// <summary>
	/// Outcome of the current question; any value above HIT_STATUS_NONE makes UpdateStatusQuestion
	/// animate the matching hit or miss image every frame.
	/// </summary>
	public enum HitStatus
		:int
	{
		HIT_STATUS_NONE = -1,
		HIT_STATUS_HIT = 0,
		HIT_STATUS_MISS = 1,
		HIT_STATII = 2,
	}
	/// <summary>
	/// Each value from LAUNCH to PRE_GYMKHANA_RANKING is also the index of its panel in
	/// mCanvasGroups and mCanvasInactiveOpacity, because the Start*Elements methods add the panels
	/// in exactly this order; NONE must never reach an index lookup.
	/// </summary>
	public enum QuizStatus
		:int
	{
		QUIZ_STATUS_NONE = -1,
		QUIZ_STATUS_LAUNCH = 0,
		QUIZ_STATUS_TURN = 1,
		QUIZ_STATUS_QUESTION = 2,
		QUIZ_STATUS_RESPONSE = 3,
		QUIZ_STATUS_DETAILS = 4,
		QUIZ_STATUS_REVIEW = 5,
		QUIZ_STATUS_RANKING = 6,
		QUIZ_STATUS_WINNER = 7,
		QUIZ_STATUS_EXIT = 8,
		/// <summary>
		/// Placed last so that its panel, added by the last Start*Elements call, lands at index 9.
		/// </summary>
		QUIZ_STATUS_PRE_GYMKHANA_RANKING = 9,
		QUIZ_STATII	= 10,
	}
	/// <summary>
	/// Copied into every choice button's ButtonControl, so choice clicks stay silent and the sounds
	/// played in UpdateStatusQuestion are the only audio feedback.
	/// </summary>
	private const bool IS_CHOICE_BUTTON_SOUND_ENABLED = false;
	private const bool IS_RANK_INCREASE_ENABLED_FOR_TEST = false;
	private const bool IS_RANK_INCREASE_ENABLED_FOR_MULTIPLAYER = false;
	private const bool IS_SCROLLBAR_DIRECTION_INVERTED = true;
	/// <summary>
	/// Seconds between swaps of the question's author line between author and center name, compared
	/// against mStatusSecondsPassed.
	/// </summary>
	private const float DELAY_FOR_AUTHOR_TEXT_CHANGE_DURATION = 3.0f;
	/// <summary>
	/// Normal-mode wait between picking an answer and revealing hit or miss, counted in
	/// UpdateStatusQuestionSuspense with unscaled time.
	/// </summary>
	private const float SUSPENSE_AFTER_CHOICE_NORMAL_DURATION = 1.75f;
	/// <summary>
	/// Delay passed to Invoke before the response panel when an answer is scored at once and the
	/// game is a test or the player is logged in.
	/// </summary>
	private const float SUSPENSE_AFTER_CHOICE_TEST_DURATION = 1.75f;
	/// <summary>
	/// Delay used instead of the test delay for answers scored at once while neither a test nor
	/// logged in.
	/// </summary>
	private const float SUSPENSE_AFTER_TIMEOUT_DURATION = 1.0f;
	/// <summary>
	/// Pause after a timeout or after the suspense reveal before the response panel is requested.
	/// </summary>
	private const float RESPONSE_DURATION = 1.0f;
	/// <summary>
	/// A long explanation shorter than this many characters keeps the details button hidden; a
	/// 9-character text hides it, a 10-character text allows it.
	/// </summary>
	private const int LONG_EXPLANATION_MINIMUM_LENGTH = 10;
	/// <summary>
	/// Set from PlayerManager after the players are created; it divides the questions left, so it
	/// is expected to be at least 1.
	/// </summary>
	private int mNumberOfPlayers = 1;
	
	/// <summary>
	/// Clamped local rank cast to a level; chooses the normal pack and the category label on the
	/// launch panel.
	/// </summary>
	private QuestionGroupManager.QuizLevel mQuizLevelForNormalMode = QuestionGroupManager.QuizLevel.QUIZ_LEVEL_ENTRY;
	private bool mIsTestGame;
	/// <summary>
	/// Lets the first entry into QUESTION use the pack's starting index; every later entry advances
	/// the index in BeforeStatusChangedCallback.
	/// </summary>
	private bool mIsFirstQuestionDone;

	/// <summary>
	/// Alpha change per unscaled second during fades; at 1.0 each half of a transition lasts about
	/// one second, at 2.0 about half a second.
	/// </summary>
	public float mTransitionVelocityFactor = 1.0f;
	/// <summary>
	/// True while the outgoing panel fades out, false while the incoming panel fades in.
	/// </summary>
	private bool mIsTransitionFirstHalf = true;
	private QuizStatus mCurrentQuizStatus = QuizStatus.QUIZ_STATUS_NONE;
	/// <summary>
	/// Pending status; NONE means no transition is running, so UpdateStatus polls the current panel
	/// instead of fading.
	/// </summary>
	private QuizStatus mTargetQuizStatus = QuizStatus.QUIZ_STATUS_NONE;
	/// <summary>
	/// Panel canvases indexed by (int)QuizStatus; public, but StartCommonElements replaces the
	/// list, so values set in the Inspector do not survive Start.
	/// </summary>
	public List<CanvasGroup> mCanvasGroups;
	/// <summary>
	/// Alpha floor each panel fades down to, parallel to mCanvasGroups; every entry added is 0.
	/// </summary>
	public List<float> mCanvasInactiveOpacity;
	/// <summary>
	/// Label under the current panel's player tag, cached by CustomPlayerTag only while logged in.
	/// </summary>
	private Text mTextPlayerRank;

	private Button mButtonLaunchOK;
	private Button mButtonLaunchCancel;

	private float mTimeToRealTimeRankRequest = 1.0f;
	
	/// <summary>
	/// Unscaled seconds spent idle in the current status; added in UpdateStatus, reset when a
	/// fade-out ends and by each author-line swap.
	/// </summary>
	private float mStatusSecondsPassed;

	private Button mButtonTurnOK;
	private Image mImageTurnPlayer;

	/// <summary>
	/// Set once the timer runs out, so a timeout is handled only once per question; cleared when
	/// the next question is prepared.
	/// </summary>
	private bool mIsTimeOver;
	private HitStatus mHitStatus = HitStatus.HIT_STATUS_NONE;
	/// <summary>
	/// Author and center names of the current question, with a single space standing for absent;
	/// the author line alternates between them.
	/// </summary>
	private string mCurrentQuestionAuthorName = " ";
	private string mCurrentQuestionCenterName = " ";
	/// <summary>
	/// 1-based number of the right answer, so the right button sits at index mRightChoiceNumber -
	/// 1.
	/// </summary>
	private int mRightChoiceNumber = 1;
	private ImageTimerControl mImageTimerControl;
	private Text mTextQuestionScore;
	private Text mTextQuestion;
	private Text mTextQuestionAuthor;
	/// <summary>
	/// Choice buttons found as ButtonChoice1 to ButtonChoice4 in that order; a missing one is
	/// skipped, and then later list indexes no longer match the button numbers.
	/// </summary>
	public List<Button> mButtonChoices;
	
	/// <summary>
	/// While true, UpdateStatus routes the question state to UpdateStatusQuestionSuspense instead
	/// of UpdateStatusQuestion.
	/// </summary>
	private bool mIsSuspenseEnabled;
	private float mSuspenseSecondsPassed;
	/// <summary>
	/// The chosen answer's outcome, time used and button number, held until the suspense reveal
	/// scores and colours it.
	/// </summary>
	private HitStatus mSuspenseHitStatus = HitStatus.HIT_STATUS_NONE;
	private float mSuspenseResponseSeconds;
	private int mSuspenseSelectedChoiceNumber = 1;

	private Image mImageHint;
	private Image mImageHit;
	private Image mImageMiss;

	private Image mImagePlayer;
	private Image mImageQuestionPlayerTag;

	private Text mTextResponseScore;
	private Text mTextResponseTitle;
	private Text mTextResponseQuestion;
	private Text mTextResponseShortExplanation;
	private Button mButtonResponseDetails;
	private Button mButtonResponseContinue;
	private Button mButtonResponseExit;
	private Image mImageResponsePlayerTag;

	/// <summary>
	/// Details scrollbar bookkeeping: Updated records that SetUpDetailsScrollbar already ran for
	/// this visit, and FitNeeded asks UpdateStatusDetails to force the handle size to 1 on the next
	/// frame.
	/// </summary>
	private bool mIsDetailsScrollbarUpdated;
	private bool mIsDetailsScrollbarFitNeeded;
	private Text mTextDetailsScore;
	private Text mTextDetailsQuestion;
	private Text mTextDetailsLongExplanation;
	private Button mButtonDetailsContinue;
	private Button mButtonDetailsExit;
	private Image mImageDetailsPlayerTag;

	private Button mButtonReviewOK;
	private Text mTextReviewScore;
	private Text mTextReviewRankIncreased;
	private Text mTextReviewSecretCode;
	private Text mTextReviewPointsNextRank;
	private StatsBarAnimatedControl mSliderReviewHitPercentage;
	private StatsBarAnimatedControl mSliderReviewAnswerTime;
	private Image mImageReviewPlayerTag;
	
	private Button mImageRankingRoot;
	private Button mButtonRankingOK;
	private Text mTextRankingWait;
	private Text mTextRankingGame;
	/// <summary>
	/// Unscaled seconds since the last leaderboard refresh in the ranking state; it is not reset on
	/// entry.
	/// </summary>
	private float mRefreshSecondsPassed;
	
	private Button mButtonWinnerOK;
	private StatsBarAnimatedControl mSliderWinnerScore;
	private Image mImageWinnerPlayer;
	
	private Button mButtonExitOK;
    private Button mButtonExitCancel;
	private Button mButtonExitRestart;

	/// <summary>
	/// True when the current game name starts with "Gymkhana"; such games score answers at once,
	/// hide scores, and end through the summed leaderboard chain.
	/// </summary>
	private bool mIsGymkhanaGame;
	/// <summary>
	/// Sum of the local player's sub-game scores gathered from the leaderboard chain, with negative
	/// or missing scores counted as 0.
	/// </summary>
	private int mGymkhanaTotalScore;
	/// <summary>
	/// Leaderboard name stem chosen on entering PRE_GYMKHANA_RANKING.
	/// </summary>
	private string mGymkhanaPrefix = string.Empty;
	/// <summary>
	/// Next sub-game to download, from 1; 11 means the plain-prefix request was sent, and 12 means
	/// the total was recorded and the ranking can follow.
	/// </summary>
	private int mGymkhanaSubgameSuffix = 1;
	private Text mTextPreGymkhanaRankingTitle;
	private Text mTextPreGymkhanaRankingName;

	/// <summary>
	/// The Start*Elements calls must stay in this order: StartCommonElements creates the lists the
	/// others fill, and each panel method appends its CanvasGroup at the index equal to its
	/// QuizStatus value, so a panel missing from the scene would shift every later index.
	/// </summary>
	void Start()
	{
		StartCommonElements();
		StartLaunchElements();
		StartTurnElements();
		StartQuestionElements();
		StartResponseElements();
		StartDetailsElements();
		StartReviewElements();
		StartRankingElements();
		StartWinnerElements();
		StartExitElements();
		StartPreGymkhanaRankingElements();

		// With no current status, the transition skips the fade-out and fills the launch panel at
		// once.
		RequestChangeStatus(QuizStatus.QUIZ_STATUS_LAUNCH);
	}

	/// <summary>
	/// Switches back to the first music clip when the scene ends, but only while the sound manager
	/// reports its audio sources intact.
	/// </summary>
	private void OnDestroy()
	{
		if(Singleton<SoundManager>.GetInstance().IsAudioSourceCollectionIntact())
		{
			Singleton<SoundManager>.GetInstance().ChangeBackgroundMusic(SoundManager.AudioClipID.AUDIO_CLIP_ID_MUSIC_1);
		}
	}

	/// <summary>
	/// Network results are handled before status polling, so a leaderboard result that completes
	/// the sub-game chain is acted on by UpdateStatusPreGymkhanaRanking in the same frame.
	/// </summary>
	void Update()
	{
		UpdateNet();
		UpdateStatus();
	}

	/// <summary>
	/// Consumes finished leaderboard requests each frame; each result is retrieved and reset, so it
	/// is handled once. In PRE_GYMKHANA_RANKING each result adds one sub-game score, none for a
	/// failure, and requests the next; in every other status a success rebuilds the shown
	/// leaderboard.
	/// </summary>
	private void UpdateNet()
	{
		// The first sub-game board is requested halfway through the transition, so its answer can
		// come while the panel is still fading in.
		if(mCurrentQuizStatus == QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING || mTargetQuizStatus == QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING)
		{
			// A failed or missing sub-game board adds no score, and the chain moves on as after a
			// success.
			bool isSubgameBoardFailed = Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL);
			if(isSubgameBoardFailed || Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS) == true)
			{
				// Trace: entry requests prefix_1 with suffix 1; each success while the suffix is 1
				// to 10 adds the score, increments the suffix and requests prefix_2 up to
				// prefix_10, and the success for prefix_10 raises the suffix to 11 and requests
				// the plain prefix instead.
				if(mGymkhanaSubgameSuffix <= 10)
				{
					int score = isSubgameBoardFailed ? 0 : Singleton<PlayerManager>.GetInstance().GetLocalPlayerScoreFromLeaderboardDownload();
					mGymkhanaTotalScore += (score > 0 ? score : 0);
					mGymkhanaSubgameSuffix++;
					Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, mGymkhanaPrefix + (mGymkhanaSubgameSuffix == 11 ? string.Empty : "_" + mGymkhanaSubgameSuffix));
				}
				// Runs in the same call as the tenth success: the ten-game total is recorded under
				// the plain prefix name and the suffix becomes 12, which
				// UpdateStatusPreGymkhanaRanking reads as done.
				if(mGymkhanaSubgameSuffix == 11)
				{
					Singleton<PlayerManager>.GetInstance().SetCurrentGameName(mGymkhanaPrefix);
					// Records the summed total for the current player under the game name just
					// set.
					Singleton<PlayerManager>.GetInstance().AddScoreToCurrentPlayer(true, 0.0f, 1.0f, mGymkhanaTotalScore);
					mGymkhanaSubgameSuffix++;
					// The ranking title now shows the series prefix instead of the sub-game name.
					mTextRankingGame.text = Singleton<PlayerManager>.GetInstance().GetCurrentGameName();
				}
			}
			// Second-part results are cleared without being read, on success or failure.
			if(Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS) == true)
			{
			}
			else
			{
				Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL);
			}
		}
		else
		{
			// Outside the sub-game chain, a downloaded leaderboard replaces the rows shown, after
			// blanking the pre-ranking texts.
			if(Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS) == true)
			{
				mTextPreGymkhanaRankingTitle.text = " ";
				mTextPreGymkhanaRankingName.text = " ";
				MenuRankingControl.CleanLeaderboard(false);
				// Imports the downloaded entries into ScoreManager and builds the rows from them,
				// passing on the player index the import returns.
				MenuRankingControl.BuildLeaderboard(Singleton<ScoreManager>.GetInstance().ImportScoreEntriesAndReturnPlayerIndex(false), true);
				if(mTimeToRealTimeRankRequest <= 0.0f)
				{
					mTimeToRealTimeRankRequest = 1.0f;
				}
			}
			else
			{
				Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL);
			}
			if(Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS) == true)
			{
			}
			else
			{
				Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL);
			}
		}
	}

	/// <summary>
	/// Decides the game kind and question pack, creates the players and the UI lists; it must run
	/// before every other Start*Elements method.
	/// </summary>
	private void StartCommonElements()
	{
		// A test index above -1 marks a test game; this changes score display and the exit flow
		// even when a logged-in pack is built below.
		mIsTestGame = (Singleton<QuestionGroupManager>.GetInstance().GetCurrentTestIndex() > -1);

		mIsGymkhanaGame = (Singleton<PlayerManager>.GetInstance().GetCurrentGameName().StartsWith("Gymkhana"));
		
		// With 4 levels, for example, a rank of 7 gives level 3 and a rank of -1 gives level 0.
		int quizLevelInt = Mathf.Clamp(Singleton<ScoreManager>.GetInstance().GetLocalRank(), 0, (int)ConfigurationManager.GetNumberOfQuizLevels() - 1); // local rank stays in [0, numberOfLevels -1]
		mQuizLevelForNormalMode = (QuestionGroupManager.QuizLevel)quizLevelInt;

		Singleton<PlayerManager>.GetInstance().ClearPlayers();
		for(int index = 0; index < Singleton<PlayerManager>.GetInstance().GetNumberOfPlayersToBeCreated(); index++)
		{
			Singleton<PlayerManager>.GetInstance().AddPlayer();
		}
		mNumberOfPlayers = Singleton<PlayerManager>.GetInstance().GetNumberOfPlayers();
		
		// Pack priority: a logged-in player gets the event-series or challenge pack for the
		// current game name; otherwise a test pack, then the arcade pack, then a normal pack for
		// the clamped level.
		if(Singleton<NetClientManager>.GetInstance().IsLoggedIn())
		{
			if(mIsGymkhanaGame)
			{
				PlayerManager.GymkhanaType gymkhanaType = PlayerManager.GetGymkhanaTypeForGameName(Singleton<PlayerManager>.GetInstance().GetCurrentGameName());
				// The event type and number are both taken from the current game name.
				int gymkhanaNumber = PlayerManager.GetGymkhanaNumberForGameName(Singleton<PlayerManager>.GetInstance().GetCurrentGameName());
				Singleton<QuestionGroupManager>.GetInstance().CreateQuestionPackGymkhana(gymkhanaType, gymkhanaNumber);
			}
			else
			{
				Singleton<QuestionGroupManager>.GetInstance().CreateQuestionPackChallenge(Singleton<PlayerManager>.GetInstance().GetCurrentGameName());
			}
		}
		else if(mIsTestGame)
		{
			Singleton<QuestionGroupManager>.GetInstance().LoadQuestionPack(Singleton<QuestionGroupManager>.GetInstance().GetCurrentTestIndex());
		}
		else if(ConfigurationManager.IS_ARCADE_MODE_ENABLED)
		{
			Singleton<QuestionGroupManager>.GetInstance().CreateQuestionPackArcade(mNumberOfPlayers);
		}
		else
		{
			Singleton<QuestionGroupManager>.GetInstance().CreateQuestionPack(mQuizLevelForNormalMode, mNumberOfPlayers);
		}

		mCanvasGroups = new List<CanvasGroup>();
		mCanvasInactiveOpacity = new List<float>();
		
		mButtonChoices = new List<Button>();

		// LaunchSwitchAndGetResult chooses between two background tracks for this game.
		Singleton<SoundManager>.GetInstance().ChangeBackgroundMusic(Singleton<SoundManager>.GetInstance().LaunchSwitchAndGetResult() ? SoundManager.AudioClipID.AUDIO_CLIP_ID_MUSIC_3 : SoundManager.AudioClipID.AUDIO_CLIP_ID_MUSIC_4);
	}

	/// <summary>
	/// Fills the launch panel texts and buttons; only the OK button is polled, in
	/// UpdateStatusLaunch.
	/// </summary>
	private void StartLaunchElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUILaunch");
			if(objectPanel != null)
			{
				// Index 0 must be this panel, matching QUIZ_STATUS_LAUNCH; each panel starts
				// hidden and non-interactive until its fade-in completes.
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_LAUNCH].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_LAUNCH].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_LAUNCH].alpha = 0.0f;
			}
		}
		{
			GameObject objectLaunchTitle = GameObject.Find("TextLaunchTitle");
			if(objectLaunchTitle != null)
			{
				objectLaunchTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_START_GAME_QUESTION);
			}
		}
		{
			GameObject objectLaunchTest = GameObject.Find("TextLaunchTest");
			if(objectLaunchTest != null)
			{
				// Test games show the test name between guillemets; other games get a blank text.
				objectLaunchTest.GetComponent<Text>().text = mIsTestGame ?
					Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_LAUNCHING_TEST) + "\n\u00AB " + Singleton<QuestionGroupManager>.GetInstance().GetCurrentTestName() + " \u00BB" :
					" ";
			}
		}
		{
			GameObject objectLaunchNormalCategory = GameObject.Find("TextLaunchNormalCategory");
			if(objectLaunchNormalCategory != null)
			{
				if(mIsGymkhanaGame)
				{
					objectLaunchNormalCategory.GetComponent<Text>().text = Singleton<PlayerManager>.GetInstance().GetCurrentGameName();
				}
				else
				{
					// The category text ID is found by offset from TEXT_ID_QUIZ_CATEGORY_INITIAL,
					// so the level texts must have consecutive IDs; level 2 uses INITIAL + 2.
					objectLaunchNormalCategory.GetComponent<Text>().text = mIsTestGame ?
						" " :
						Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_CATEGORY) + " " + Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_CATEGORY_INITIAL + (int)mQuizLevelForNormalMode);
				}
			}
		}
		{
			GameObject objectLaunchPointsNextRank = GameObject.Find("TextLaunchPointsNextRank");
			if(objectLaunchPointsNextRank != null)
			{
				// Points to the next rank are shown only to a single player outside tests and
				// event series.
				objectLaunchPointsNextRank.GetComponent<Text>().text =
					(mIsGymkhanaGame || mIsTestGame || mNumberOfPlayers != 1) ?
					" " :
					Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_POINTS_TO_NEXT_LEVEL) +
					"\n" +
					Singleton<ScoreManager>.GetInstance().GetPointsToNextRank();
			}
		}
		{
			GameObject objectLaunchOK = GameObject.Find("ButtonLaunchOK");
			if(objectLaunchOK != null)
			{
				mButtonLaunchOK = objectLaunchOK.GetComponent<Button>();
				mButtonLaunchOK.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT);
			}
		}
		{
			GameObject objectLaunchCancel = GameObject.Find("ButtonLaunchCancel");
			if(objectLaunchCancel != null)
			{
				mButtonLaunchCancel = objectLaunchCancel.GetComponent<Button>();
				mButtonLaunchCancel.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
			}
		}
	}

	/// <summary>
	/// Starts play on OK: multiplayer games show the turn panel first, and a single player goes
	/// straight to the first question.
	/// </summary>
	private void UpdateStatusLaunch()
	{
		if(mButtonLaunchOK.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonLaunchOK.GetComponent<ButtonControl>().ResetClickFlag();
			RequestChangeStatus(GetQuestionOrTurnStatusDependingOnTheNumberOfPlayers());
		}
	}

	/// <summary>
	/// Caches the turn panel shown before each question in multiplayer games.
	/// </summary>
	private void StartTurnElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUITurn");
			if(objectPanel != null)
			{
				// Index 1, matching QUIZ_STATUS_TURN.
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_TURN].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_TURN].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_TURN].alpha = 0.0f;
			}
		}
		{
			GameObject objectTurnTitle = GameObject.Find("TextTurnTitle");
			if(objectTurnTitle != null)
			{
				objectTurnTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_NEXT_TURN);
			}
		}
		{
			GameObject objectTurnOK = GameObject.Find("ButtonTurnOK");

			if(objectTurnOK != null)
			{
				mButtonTurnOK = objectTurnOK.GetComponent<Button>();

				mButtonTurnOK.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CONTINUE);
			}
		}
		{
			GameObject objectTurnPlayer = GameObject.Find("ImageTurnPlayer");

			if(objectTurnPlayer != null)
			{
				mImageTurnPlayer = objectTurnPlayer.GetComponent<Image>();
				mImageTurnPlayer.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
	}

	/// <summary>
	/// Continue on the turn panel always leads to a question for the player just announced.
	/// </summary>
	private void UpdateStatusTurn()
	{
		if(mButtonTurnOK.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonTurnOK.GetComponent<ButtonControl>().ResetClickFlag();
			RequestChangeStatus(QuizStatus.QUIZ_STATUS_QUESTION);
		}
	}

	/// <summary>
	/// Caches the question panel, the timer with its score labels, the hint and hit/miss images and
	/// the four choice buttons, then resets the suspense state.
	/// </summary>
	private void StartQuestionElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUIQuestion");
			if(objectPanel != null)
			{
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_QUESTION].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_QUESTION].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_QUESTION].alpha = 0.0f;
			}
		}
		{
			GameObject objectTimer = GameObject.Find("ImageTimer");

			if(objectTimer != null)
			{
				mImageTimerControl = objectTimer.GetComponent<ImageTimerControl>();
				// The timer shows the points still available band by band, taken from
				// ScoreManager's hit-score constants and formatted as "+", the value, and trailing
				// spaces.
				mImageTimerControl.SetLabelPrefix("+");
				mImageTimerControl.SetLabelSuffix("   ");
				mImageTimerControl.SetLabel99p5AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE.ToString());
				mImageTimerControl.SetLabel90AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_9p95_10.ToString());
				mImageTimerControl.SetLabel80AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_9_10.ToString());
				mImageTimerControl.SetLabel70AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_8_10.ToString());
				mImageTimerControl.SetLabel60AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_7_10.ToString());
				mImageTimerControl.SetLabel50AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_6_10.ToString());
				mImageTimerControl.SetLabel40AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_5_10.ToString());
				mImageTimerControl.SetLabel30AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_4_10.ToString());
				mImageTimerControl.SetLabel20AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_3_10.ToString());
				mImageTimerControl.SetLabel10AndGreater(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_2_10.ToString());
				mImageTimerControl.SetLabelLessThan10(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_1_10.ToString());
			}
		}
		{
			GameObject objectImageHint = GameObject.Find("ImageHint");

			if(objectImageHint != null)
			{
				mImageHint = objectImageHint.GetComponent<Image>();
			}
		}
		{
			GameObject objectImageHit = GameObject.Find("ImageHit");

			if(objectImageHit != null)
			{
				mImageHit = objectImageHit.GetComponent<Image>();
			}
		}
		{
			GameObject objectImageMiss = GameObject.Find("ImageMiss");

			if(objectImageMiss != null)
			{
				mImageMiss = objectImageMiss.GetComponent<Image>();
			}
		}
		{
			GameObject objectImagePlayer = GameObject.Find("ImageQuestionPlayer");
			
			if(objectImagePlayer != null)
			{
				mImagePlayer = objectImagePlayer.GetComponent<Image>();
				mImagePlayer.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
		{
			GameObject objectImagePlayerTag = GameObject.Find("ImageQuestionPlayerTag");

			if(objectImagePlayerTag != null)
			{
				mImageQuestionPlayerTag = objectImagePlayerTag.GetComponent<Image>();
				mImageQuestionPlayerTag.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
		{
			GameObject objectScore = GameObject.Find("TextQuestionScore");

			if(objectScore != null)
			{
				mTextQuestionScore = objectScore.GetComponentInChildren<Text>();
				mTextQuestionScore.text = " ";
			}
		}
		{
			GameObject objectQuestion = GameObject.Find("TextQuestion");

			if(objectQuestion != null)
			{
				mTextQuestion = objectQuestion.GetComponentInChildren<Text>();
				mTextQuestion.text = " ";
			}
		}
		{
			GameObject objectQuestionAuthor = GameObject.Find("TextQuestionAuthor");

			if(objectQuestionAuthor != null)
			{
				mTextQuestionAuthor = objectQuestionAuthor.GetComponentInChildren<Text>();
				mTextQuestionAuthor.text = " ";
			}
		}
		// The list order built here is the answer order used everywhere else: button index i shows
		// answer i.
		for(int numberOfChoices = 4, index = 0; index < numberOfChoices; index++)
		{
			GameObject objectButtonChoice = GameObject.Find("ButtonChoice" + (index + 1));

			if(objectButtonChoice != null)
			{
				mButtonChoices.Add(objectButtonChoice.GetComponent<Button>());
				mButtonChoices[mButtonChoices.Count - 1].GetComponentInChildren<Text>().text = " ";
				mButtonChoices[mButtonChoices.Count - 1].GetComponent<ButtonControl>().mIsSoundEnabled = IS_CHOICE_BUTTON_SOUND_ENABLED;
			}
		}
		
		mRightChoiceNumber = 1;

		mIsSuspenseEnabled = false;
		mSuspenseSecondsPassed = 0.0f;
		mSuspenseHitStatus = HitStatus.HIT_STATUS_NONE;
		mSuspenseResponseSeconds = 0.0f;
		mSuspenseSelectedChoiceNumber = 1;
		// Button 1 is marked right until HalfTransitionCallback loads the real question.
		for(int index = 0; index < mButtonChoices.Count; index++)
		{
			mButtonChoices[index].GetComponent<ButtonControl>().SetValidationValue(mRightChoiceNumber - 1 == index ? ButtonControl.ValidationValue.VALIDATION_VALUE_RIGHT : ButtonControl.ValidationValue.VALIDATION_VALUE_WRONG);
		}
	}

	/// <summary>
	/// Runs each idle frame of the question state while no suspense is pending. It reads at most
	/// one choice click, rotates the author line and animates the feedback image, then handles in
	/// priority order a timeout, a click, or in kid mode the removal of wrong answers. Finally it
	/// locks the buttons and schedules the response panel when the answer is already scored.
	/// </summary>
	private void UpdateStatusQuestion()
	{
		HintControl();

		int buttonChoiceNumber = 0;
		bool iCanLoopMore = true;
		// Only the first clicked button counts; a later flag in the same frame stays set, but the
		// buttons are locked below.
		for(int index = 0; iCanLoopMore && index < mButtonChoices.Count; index++)
		{
			if(mButtonChoices[index].GetComponent<ButtonControl>().IsClickFlagOn())
			{
				mButtonChoices[index].GetComponent<ButtonControl>().ResetClickFlag();
				buttonChoiceNumber = index + 1;
				iCanLoopMore = false;
			}
		}
		
		// Every 3 seconds the author line switches to the other name, and a blank alternative
		// leaves it unchanged; with author A and center C the line shows A, then C, then A again.
		if(mStatusSecondsPassed >= DELAY_FOR_AUTHOR_TEXT_CHANGE_DURATION)
		{
			mStatusSecondsPassed = 0.0f;
			string authorName = string.Empty;
			if(mTextQuestionAuthor.text == mCurrentQuestionAuthorName)
			{
				authorName = mCurrentQuestionCenterName;
			}
			else
			{
				authorName = mCurrentQuestionAuthorName;
			}
			if(authorName != string.Empty && authorName != " ")
			{
				mTextQuestionAuthor.text = authorName;
			}
		}

		if(mHitStatus > HitStatus.HIT_STATUS_NONE)
		{
			UpdateHitStatus();
		}

		bool isTimeOverCheckedNow = false;

		// The timeout is checked before the click, so a click arriving in the frame the timer
		// expires is not scored as an answer.
		if(!mIsTimeOver && mImageTimerControl.IsTimeOver())
		{
			isTimeOverCheckedNow = true;
			SetHitStatus(HitStatus.HIT_STATUS_MISS);

			Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_MISS_1);

			mIsTimeOver = true;
			mImageTimerControl.SetPaused(true);
			// A timeout is scored as a miss, with the full timer length passed for both time
			// arguments.
			Singleton<PlayerManager>.GetInstance().AddScoreToCurrentPlayer(false, mImageTimerControl.GetSecondsMaximum(), mImageTimerControl.GetSecondsMaximum());

			// The timeout schedules the response panel itself; mIsTimeOver keeps the block below
			// from scheduling it a second time.
			Invoke("RequestChangeStatusShortcutResponse", RESPONSE_DURATION);
		}
		else if(buttonChoiceNumber > 0)
		{
			isTimeOverCheckedNow = true;
			mImageTimerControl.SetPaused(true);

			float secondsUsed = mImageTimerControl.GetSecondsUsed();

			// Right and wrong choices follow the same path and differ only in the outcome stored
			// for later scoring.
			if(buttonChoiceNumber == mRightChoiceNumber)
			{
				mSuspenseSecondsPassed = 0.0f;
				mSuspenseHitStatus = HitStatus.HIT_STATUS_HIT;
				mSuspenseResponseSeconds = secondsUsed;
				mSuspenseSelectedChoiceNumber = buttonChoiceNumber;
				// Tests and event series score at once with no suspense; other games defer scoring
				// and the hit/miss display to UpdateStatusQuestionSuspense, which runs from the
				// next frame on.
				if(mIsTestGame || mIsGymkhanaGame)
				{
					mIsSuspenseEnabled = false;
					Singleton<PlayerManager>.GetInstance().AddScoreToCurrentPlayer(true, mSuspenseResponseSeconds, mImageTimerControl.GetSecondsDurationWithoutExtraTime());
				}
				else
				{
					mIsSuspenseEnabled = true;
				}
	
				Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_CHOICE_1);
			}
			else
			{
				mSuspenseSecondsPassed = 0.0f;
				mSuspenseHitStatus = HitStatus.HIT_STATUS_MISS;
				mSuspenseResponseSeconds = secondsUsed;
				mSuspenseSelectedChoiceNumber = buttonChoiceNumber;
				if(mIsTestGame || mIsGymkhanaGame)
				{
					mIsSuspenseEnabled = false;
					Singleton<PlayerManager>.GetInstance().AddScoreToCurrentPlayer(false, mSuspenseResponseSeconds, mImageTimerControl.GetSecondsDurationWithoutExtraTime());
				}
				else
				{
					mIsSuspenseEnabled = true;
				}

				Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_CHOICE_1);
			}
		}
		else if(Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled())
		{
			// Kid mode: with no click and no timeout, each frame collects the visible wrong
			// buttons in random order and hides one while their count is at least
			// GetCurrentNumberOfChoices; if that returns 2, four buttons go from three wrong to
			// two to one, and hiding stops with one wrong answer left beside the right one.
			int buttonChoicesToHide = Singleton<ScoreManager>.GetInstance().GetCurrentNumberOfChoices();
			
			List<int> inactiveIndexCollection = new List<int>();
			for(int index = 0; index < mButtonChoices.Count; index++)
			{
				if(mRightChoiceNumber - 1 != index && mButtonChoices[index].gameObject.activeInHierarchy)
				{
					// Each index goes randomly to the front or the back, so the button found at
					// position 0 is chosen by chance.
					inactiveIndexCollection.Insert(UnityEngine.Random.Range(0, 2) == 0 ? 0 : inactiveIndexCollection.Count, index);
				}
			}
			
			if(inactiveIndexCollection.Count >= buttonChoicesToHide)
			{
				int unluckyButtonIndex = inactiveIndexCollection[0];
				mButtonChoices[unluckyButtonIndex].gameObject.SetActive(false);

				// The hint image is moved onto the hidden button and made opaque; HintControl then
				// fades it out.
				mImageHint.transform.localPosition = mButtonChoices[unluckyButtonIndex].transform.localPosition;
				Color hintImageColor = mImageHint.GetComponent<Image>().color;
				hintImageColor.a = 1.0f;
				mImageHint.GetComponent<Image>().color = hintImageColor;
			}
		}
		
		// Set when a timeout or a click happened this frame: the choice buttons are locked and, if
		// the answer was already scored, the score label is refreshed and, unless the timeout
		// already did it, the response panel is scheduled.
		if(isTimeOverCheckedNow)
		{
			for(int index = 0; index < mButtonChoices.Count; index++)
			{
				mButtonChoices[index].interactable = false;
			}
			if(mIsSuspenseEnabled == false)
			{
				int playerScore = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();
	
				mTextQuestionScore.text = (mIsTestGame || mIsGymkhanaGame) ? " " : playerScore.ToString();
	
				if(mIsTimeOver == false)
				{
					// The delay is 1.75 s for tests or when logged in, else 1.0 s.
					Invoke("RequestChangeStatusShortcutResponse", (mIsTestGame || Singleton<NetClientManager>.GetInstance().IsLoggedIn()) ? SUSPENSE_AFTER_CHOICE_TEST_DURATION : SUSPENSE_AFTER_TIMEOUT_DURATION);
				}
			}
		}
	}

	/// <summary>
	/// Waits SUSPENSE_AFTER_CHOICE_NORMAL_DURATION of unscaled time after a choice, then shows hit
	/// or miss, colours the buttons, scores the answer and schedules the response panel. It then
	/// clears the suspense state, so UpdateStatus goes back to UpdateStatusQuestion for the
	/// remaining frames.
	/// </summary>
	private void UpdateStatusQuestionSuspense()
	{
		HintControl();

		mSuspenseSecondsPassed += Time.unscaledDeltaTime;

		if(mSuspenseSecondsPassed >= SUSPENSE_AFTER_CHOICE_NORMAL_DURATION)
		{
			if(mSuspenseHitStatus == HitStatus.HIT_STATUS_HIT)
			{
				SetHitStatus(HitStatus.HIT_STATUS_HIT);
				// Colours the right button by the validation value set when the question was
				// loaded.
				mButtonChoices[mRightChoiceNumber - 1].GetComponent<ButtonControl>().SetColourForCurrentValidationValue();
				Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_HIT_1);
				Singleton<PlayerManager>.GetInstance().AddScoreToCurrentPlayer(true, mSuspenseResponseSeconds, mImageTimerControl.GetSecondsDurationWithoutExtraTime());
			}
			else if(mSuspenseHitStatus == HitStatus.HIT_STATUS_MISS)
			{
				SetHitStatus(HitStatus.HIT_STATUS_MISS);
				mButtonChoices[mSuspenseSelectedChoiceNumber - 1].GetComponent<ButtonControl>().SetColourForCurrentValidationValue();
				Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_MISS_1);
				Singleton<PlayerManager>.GetInstance().AddScoreToCurrentPlayer(false, mSuspenseResponseSeconds, mImageTimerControl.GetSecondsDurationWithoutExtraTime());
				// On a miss the right answer is revealed by invoking its onClick silently; the
				// click flag this raises is reset so UpdateStatusQuestion does not read it as a
				// new answer.
				mButtonChoices[mRightChoiceNumber - 1].GetComponent<ButtonControl>().SetSoundEnabled(false);
				mButtonChoices[mRightChoiceNumber - 1].onClick.Invoke();
				mButtonChoices[mRightChoiceNumber - 1].GetComponent<ButtonControl>().SetColourForCurrentValidationValue();
				mButtonChoices[mRightChoiceNumber - 1].GetComponent<ButtonControl>().SetSoundEnabled(false);
				mButtonChoices[mRightChoiceNumber - 1].GetComponent<ButtonControl>().ResetClickFlag();
			}
			
			int playerScore = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();

			// Unlike the immediate-scoring path, only test games blank the score here.
			mTextQuestionScore.text = mIsTestGame ? " " : playerScore.ToString();

			Invoke("RequestChangeStatusShortcutResponse", RESPONSE_DURATION);
			// Clearing the flag hands the frames until the response panel back to
			// UpdateStatusQuestion, with every choice button already locked.
			mIsSuspenseEnabled = false;

			mSuspenseSecondsPassed = 0.0f;
			mSuspenseHitStatus = HitStatus.HIT_STATUS_NONE;
			mSuspenseResponseSeconds = 0.0f;
			mSuspenseSelectedChoiceNumber = 1;

		}
	}

	/// <summary>
	/// Caches the response panel's texts and its three buttons; their texts and visibility are
	/// refreshed on each entry by HalfTransitionCallback.
	/// </summary>
	private void StartResponseElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUIResponse");
			if(objectPanel != null)
			{
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_RESPONSE].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_RESPONSE].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_RESPONSE].alpha = 0.0f;
			}
		}
		{
			GameObject objectResponseScore = GameObject.Find("TextResponseScore");

			if(objectResponseScore != null)
			{
				mTextResponseScore = objectResponseScore.GetComponent<Text>();
				mTextResponseScore.text = " ";
			}
		}
		{
			GameObject objectResponseTitle = GameObject.Find("TextResponseTitle");

			if(objectResponseTitle != null)
			{
				mTextResponseTitle = objectResponseTitle.GetComponent<Text>();
				mTextResponseTitle.text = " ";
			}
		}
		{
			GameObject objectResponseQuestion = GameObject.Find("TextResponseQuestion");

			if(objectResponseQuestion != null)
			{
				mTextResponseQuestion = objectResponseQuestion.GetComponent<Text>();
				mTextResponseQuestion.text = " ";
			}
		}
		{
			GameObject objectResponseShortExplanation = GameObject.Find("TextResponseShortExplanation");

			if(objectResponseShortExplanation != null)
			{
				mTextResponseShortExplanation = objectResponseShortExplanation.GetComponent<Text>();
				mTextResponseShortExplanation.text = " ";
			}
		}
		{
			GameObject objectDetails = GameObject.Find("ButtonResponseDetails");

			if(objectDetails != null)
			{
				mButtonResponseDetails = objectDetails.GetComponent<Button>();

				mButtonResponseDetails.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_DETAILED_ANSWER);

				// Tests and logged-in games start with the details button removed;
				// HalfTransitionCallback decides again each time the response panel opens.
				if(mIsTestGame || Singleton<NetClientManager>.GetInstance().IsLoggedIn())
				{
					mButtonResponseDetails.interactable = false;
					mButtonResponseDetails.enabled = false;
					mButtonResponseDetails.gameObject.SetActive(false);
				}
			}
		}
		{
			GameObject objectContinue = GameObject.Find("ButtonResponseContinue");

			if(objectContinue != null)
			{
				mButtonResponseContinue = objectContinue.GetComponent<Button>();

				mButtonResponseContinue.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CONTINUE);
			}
		}
		{
			GameObject objectExit = GameObject.Find("ButtonResponseExit");

			if(objectExit != null)
			{
				mButtonResponseExit = objectExit.GetComponent<Button>();

				mButtonResponseExit.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_EXIT);
			}
		}
		{
			GameObject objectImagePlayerTag = GameObject.Find("ImageResponsePlayerTag");

			if(objectImagePlayerTag != null)
			{
				mImageResponsePlayerTag = objectImagePlayerTag.GetComponent<Image>();
				mImageResponsePlayerTag.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
	}

	/// <summary>
	/// Routes the three response buttons. Continue ends this player's questions once fewer whole
	/// rounds remain than one question per player.
	/// </summary>
	private void UpdateStatusResponse()
	{
		if(mButtonResponseDetails.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonResponseDetails.GetComponent<ButtonControl>().ResetClickFlag();
			RequestChangeStatus(QuizStatus.QUIZ_STATUS_DETAILS);
		}
		else if(mButtonResponseContinue.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonResponseContinue.GetComponent<ButtonControl>().ResetClickFlag();
			
			// Integer division by the player count: with 2 players and 1 question left besides the
			// current one, 1 / 2 = 0, so this player's review follows even though the other player
			// still has a question.
			int nextNumberOfQuestionsLeft = Singleton<QuestionGroupManager>.GetInstance().GetNumberOfQuestionsLeftBesidesOfCurrent() / mNumberOfPlayers;
			
			RequestChangeStatus(nextNumberOfQuestionsLeft <= 0 ? QuizStatus.QUIZ_STATUS_REVIEW : GetQuestionOrTurnStatusDependingOnTheNumberOfPlayers());
		}
		else if(mButtonResponseExit.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonResponseExit.GetComponent<ButtonControl>().ResetClickFlag();
			RequestChangeStatus(QuizStatus.QUIZ_STATUS_EXIT);
		}
	}

	/// <summary>
	/// Caches the details panel and fills the long explanation with a 400-character placeholder
	/// parked far above the view; the scrollbar is first set up against that placeholder.
	/// </summary>
	private void StartDetailsElements()
	{
		mIsDetailsScrollbarUpdated = false;
		mIsDetailsScrollbarFitNeeded = false;
		{
			GameObject objectPanel = GameObject.Find("PanelGUIDetails");
			if(objectPanel != null)
			{
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_DETAILS].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_DETAILS].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_DETAILS].alpha = 0.0f;
			}
		}
		{
			GameObject objectDetailsScore = GameObject.Find("TextDetailsScore");

			if(objectDetailsScore != null)
			{
				mTextDetailsScore = objectDetailsScore.GetComponent<Text>();
				mTextDetailsScore.GetComponentInChildren<Text>().text = " ";
			}
		}
		{
			GameObject objectDetailsQuestion = GameObject.Find("TextDetailsQuestion");

			if(objectDetailsQuestion != null)
			{
				mTextDetailsQuestion = objectDetailsQuestion.GetComponent<Text>();
				mTextDetailsQuestion.text = " ";
			}
		}
		{
			GameObject objectDetailsLongExplanation = GameObject.Find("TextDetailsLongExplanation");

			if(objectDetailsLongExplanation != null)
			{
				mTextDetailsLongExplanation = objectDetailsLongExplanation.GetComponent<Text>();
				// The same 400-asterisk placeholder is restored by BeforeStatusChangedCallback on
				// every transition that does not enter details.
				string shortString = new string('*', 400);
				mTextDetailsLongExplanation.text = shortString;
				mTextDetailsLongExplanation.transform.localScale.Set(mTextDetailsLongExplanation.transform.localScale.x, 100.0f, mTextDetailsLongExplanation.transform.localScale.z);
				// Moved to y = 10000 to keep the placeholder out of sight; SetUpDetailsScrollbar
				// moves short texts back to y = 0.
				mTextDetailsLongExplanation.transform.localPosition = new Vector3(mTextDetailsLongExplanation.transform.localPosition.x, 10000.0f, mTextDetailsLongExplanation.transform.localPosition.z);
			}
		}
		SetUpDetailsScrollbar();
		{
			GameObject objectDetailsContinue = GameObject.Find("ButtonDetailsContinue");
			
			if(objectDetailsContinue != null)
			{
				mButtonDetailsContinue = objectDetailsContinue.GetComponent<Button>();
				mButtonDetailsContinue.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CONTINUE);
			}
		}
		{
			GameObject objectDetailsExit = GameObject.Find("ButtonDetailsExit");

			if(objectDetailsExit != null)
			{
				mButtonDetailsExit = objectDetailsExit.GetComponent<Button>();
				mButtonDetailsExit.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_BACK);
			}
		}
		{
			GameObject objectImageDetailsPlayerTag = GameObject.Find("ImageDetailsPlayerTag");

			if(objectImageDetailsPlayerTag != null)
			{
				mImageDetailsPlayerTag = objectImageDetailsPlayerTag.GetComponent<Image>();
				mImageDetailsPlayerTag.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
	}

	/// <summary>
	/// Runs only once the details panel is fully visible. On its first frame it lays out the
	/// scrollbar for the new explanation; when that padded a short text, the following frame forces
	/// the scrollbar handle back to full size.
	/// </summary>
	private void UpdateStatusDetails()
	{
		if(mIsDetailsScrollbarFitNeeded == true)
		{
			GameObject objectDetailsLongExplanation = GameObject.Find("ScrollbarDetailsLongExplanation");
			if(objectDetailsLongExplanation != null)
			{
				objectDetailsLongExplanation.GetComponent<Scrollbar>().size = 1.0f;
			}
			mIsDetailsScrollbarFitNeeded = false;
		}
		
		if(mIsDetailsScrollbarUpdated == false)
		{
			SetUpDetailsScrollbar();
			mIsDetailsScrollbarUpdated = true;
		}
		
		if(mButtonDetailsContinue.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonDetailsContinue.GetComponent<ButtonControl>().ResetClickFlag();
		
			// Same end-of-questions test as Continue on the response panel.
			int nextNumberOfQuestionsLeft = Singleton<QuestionGroupManager>.GetInstance().GetNumberOfQuestionsLeftBesidesOfCurrent() / mNumberOfPlayers;
			
			RequestChangeStatus(nextNumberOfQuestionsLeft <= 0 ? QuizStatus.QUIZ_STATUS_REVIEW : GetQuestionOrTurnStatusDependingOnTheNumberOfPlayers());
		}
		else if(mButtonDetailsExit.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonDetailsExit.GetComponent<ButtonControl>().ResetClickFlag();
			RequestChangeStatus(QuizStatus.QUIZ_STATUS_RESPONSE);
		}
	}

	/// <summary>
	/// Event series first sum their sub-game leaderboards; other games go straight to the ranking.
	/// </summary>
	private QuizStatus GetFirstFinalStatus()
	{
		return mIsGymkhanaGame ? QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING : QuizStatus.QUIZ_STATUS_RANKING;
	}

	/// <summary>
	/// Caches the final-result panel and decides once, from player count, test and login, how its
	/// OK button leaves the panel.
	/// </summary>
	private void StartReviewElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUIReview");
			if(objectPanel != null)
			{
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_REVIEW].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_REVIEW].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_REVIEW].alpha = 0.0f;
			}
		}
		{
			GameObject objectReviewTitle = GameObject.Find("TextReviewTitle");
			if(objectReviewTitle != null)
			{
				objectReviewTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_FINAL_RESULT);
			}
		}
		{
			GameObject objectReviewScore = GameObject.Find("TextReviewScore");

			if(objectReviewScore != null)
			{
				mTextReviewScore = objectReviewScore.GetComponent<Text>();
				mTextReviewScore.text = " ";
			}
		}
		{
			GameObject objectReviewRankIncreased = GameObject.Find("TextReviewRankIncreased");

			if(objectReviewRankIncreased != null)
			{
				mTextReviewRankIncreased = objectReviewRankIncreased.GetComponent<Text>();
				mTextReviewRankIncreased.text = " ";
			}
		}
		{
			GameObject objectTextReviewSecretCode = GameObject.Find("TextReviewSecretCode");

			if(objectTextReviewSecretCode != null)
			{
				mTextReviewSecretCode = objectTextReviewSecretCode.GetComponent<Text>();
				mTextReviewSecretCode.text = " ";
			}
		}
		{
			GameObject objectTextReviewPointsNextRank = GameObject.Find("TextReviewPointsNextRank");

			if(objectTextReviewPointsNextRank != null)
			{
				mTextReviewPointsNextRank = objectTextReviewPointsNextRank.GetComponent<Text>();
				mTextReviewPointsNextRank.text = " ";
			}
		}
		{
			GameObject objectOK = GameObject.Find("ButtonReviewOK");

			if(objectOK != null)
			{
				mButtonReviewOK = objectOK.GetComponent<Button>();
				mButtonReviewOK.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT);
				
				// With several players, in tests or when logged in, UpdateStatusReview reads the
				// OK click flag; otherwise the button loads the main menu scene by itself, and
				// HalfTransitionCallback may replace that scene with an arcade scene.
				if(mNumberOfPlayers > 1)
				{
					mButtonReviewOK.GetComponent<ButtonControl>().mIsClickFlagUsed = true;
					mButtonReviewOK.GetComponent<ButtonControl>().mSceneNameLoadedOnClick = string.Empty;
				}
				else if(mIsTestGame || Singleton<NetClientManager>.GetInstance().IsLoggedIn())
				{
					mButtonReviewOK.GetComponent<ButtonControl>().mIsClickFlagUsed = true;
					mButtonReviewOK.GetComponent<ButtonControl>().mSceneNameLoadedOnClick = string.Empty;
				}
				else
				{
					mButtonReviewOK.GetComponent<ButtonControl>().mIsClickFlagUsed = false;
					mButtonReviewOK.GetComponent<ButtonControl>().mSceneNameLoadedOnClick = "SceneMenuMain";
				}
			}
		}
		{
			GameObject objectHitPercentage = GameObject.Find("SliderReviewHit");

			if(objectHitPercentage != null)
			{
				mSliderReviewHitPercentage = objectHitPercentage.GetComponent<StatsBarAnimatedControl>();
				mSliderReviewHitPercentage.ResetTimeAndValue();
				objectHitPercentage.transform.GetChild(0).GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_HIT_RATE);
			}
		}
		{
			GameObject objectSliderReviewAnswerTime = GameObject.Find("SliderReviewAnswerTime");

			if(objectSliderReviewAnswerTime != null)
			{
				mSliderReviewAnswerTime = objectSliderReviewAnswerTime.GetComponent<StatsBarAnimatedControl>();
				mSliderReviewAnswerTime.ResetTimeAndValue();
				objectSliderReviewAnswerTime.transform.GetChild(0).GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_AVERAGE_RESPONSE_TIME);
			}
		}
		{
			GameObject objectImageReviewPlayerTag = GameObject.Find("ImageReviewPlayerTag");

			if(objectImageReviewPlayerTag != null)
			{
				mImageReviewPlayerTag = objectImageReviewPlayerTag.GetComponent<Image>();
				mImageReviewPlayerTag.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
	}

	/// <summary>
	/// Reads OK only in the cases configured with a click flag in StartReviewElements; the offline
	/// single-player case leaves through the button's own scene load.
	/// </summary>
	private void UpdateStatusReview()
	{
		if(mNumberOfPlayers > 1)
		{
			if(mButtonReviewOK.GetComponent<ButtonControl>().IsClickFlagOn())
			{
				mButtonReviewOK.GetComponent<ButtonControl>().ResetClickFlag();
				// The current player is last when its index is count - 1: with 3 players, index 2
				// gives 3 - 2 = 1, so the winner panel follows; otherwise the next turn does.
				bool isLastPlayer = Singleton<PlayerManager>.GetInstance().GetNumberOfPlayers() - Singleton<PlayerManager>.GetInstance().GetCurrentPlayerIndex() == 1;
				RequestChangeStatus(isLastPlayer ? QuizStatus.QUIZ_STATUS_WINNER : QuizStatus.QUIZ_STATUS_TURN);
			}
		}
		else if(mIsTestGame)
		{
			if(mButtonReviewOK.GetComponent<ButtonControl>().IsClickFlagOn())
			{
				mButtonReviewOK.GetComponent<ButtonControl>().ResetClickFlag();
				RequestChangeStatus(QuizStatus.QUIZ_STATUS_EXIT);
			}
		}
		else if(Singleton<NetClientManager>.GetInstance().IsLoggedIn() && mButtonReviewOK.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			// Logged-in games continue to the summed event ranking or to the plain ranking.
			mButtonReviewOK.GetComponent<ButtonControl>().ResetClickFlag();
			RequestChangeStatus(GetFirstFinalStatus());
		}
	}

	/// <summary>
	/// Caches the ranking panel; MenuRankingControl builds its rows from downloaded leaderboards.
	/// </summary>
	private void StartRankingElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUIRanking");
			if(objectPanel != null)
			{
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_RANKING].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_RANKING].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_RANKING].alpha = 0.0f;
			}
		}
		{
			GameObject objectRankingTitle = GameObject.Find("TextRankingTitle");
			if(objectRankingTitle != null)
			{
				objectRankingTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_TITLE);
			}
		}
		{
			GameObject objectRankingWait = GameObject.Find("TextRankingWait");

			if(objectRankingWait != null)
			{
				mTextRankingWait = objectRankingWait.GetComponent<Text>();
				mTextRankingWait.text = " ";
			}
		}
		{
			GameObject objectRankingGame = GameObject.Find("TextRankingGame");

			if(objectRankingGame != null)
			{
				mTextRankingGame = objectRankingGame.GetComponent<Text>();
				// Shows the game name at start; UpdateNet replaces it with the series prefix after
				// summing.
				mTextRankingGame.text = Singleton<PlayerManager>.GetInstance().GetCurrentGameName();
			}
		}
		{
			GameObject objectRankingOK = GameObject.Find("ButtonRankingOK");

			if(objectRankingOK != null)
			{
				mButtonRankingOK = objectRankingOK.GetComponent<Button>();
				mButtonRankingOK.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CONTINUE);
			}
		}
	}

	/// <summary>
	/// Refreshes the leaderboard every 1 s for names starting with "Gymkhana" and every 16 s
	/// otherwise, reads the OK button, and lets MenuRankingControl update the rows every frame.
	/// </summary>
	private void UpdateStatusRanking()
	{
		mRefreshSecondsPassed += Time.unscaledDeltaTime;
		if(mRefreshSecondsPassed >= (Singleton<PlayerManager>.GetInstance().GetCurrentGameName().StartsWith("Gymkhana") ? 1.0f : 16.0f))
		{
			// The answer arrives through UpdateNet, which rebuilds the rows outside the
			// pre-ranking state.
			Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, Singleton<PlayerManager>.GetInstance().GetCurrentGameName());
			mRefreshSecondsPassed = 0.0f;
		}
		if(mButtonRankingOK.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonRankingOK.GetComponent<ButtonControl>().ResetClickFlag();
			RequestChangeStatus(QuizStatus.QUIZ_STATUS_EXIT);
		}

		MenuRankingControl.UpdateLeaderboard(true);
	}

	/// <summary>
	/// Caches the multiplayer winner panel, entered from the last player's review.
	/// </summary>
	private void StartWinnerElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUIWinner");
			if(objectPanel != null)
			{
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_WINNER].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_WINNER].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_WINNER].alpha = 0.0f;
			}
		}
		{
			GameObject objectWinnerTitle = GameObject.Find("TextWinnerTitle");
			if(objectWinnerTitle != null)
			{
				objectWinnerTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_WINNER);
			}
		}
		{
			GameObject objectWinnerOK = GameObject.Find("ButtonWinnerOK");

			if(objectWinnerOK != null)
			{
				mButtonWinnerOK = objectWinnerOK.GetComponent<Button>();
				mButtonWinnerOK.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CONTINUE);
			}
		}
		{
			GameObject objectWinnerPlayer = GameObject.Find("ImageWinnerPlayer");

			if(objectWinnerPlayer != null)
			{
				mImageWinnerPlayer = objectWinnerPlayer.GetComponent<Image>();
				mImageWinnerPlayer.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
		{
			GameObject objectWinnerScore = GameObject.Find("SliderWinnerScore");

			if(objectWinnerScore != null)
			{
				mSliderWinnerScore = objectWinnerScore.GetComponent<StatsBarAnimatedControl>();
				mSliderWinnerScore.ResetTimeAndValue();
				objectWinnerScore.transform.GetChild(0).GetComponent<Text>().text = " ";
			}
		}
	}

	/// <summary>
	/// No per-frame logic; on entry HalfTransitionCallback fills the panel and, in arcade mode,
	/// sets the scene its OK button loads.
	/// </summary>
	private void UpdateStatusWinner()
	{
	}

	/// <summary>
	/// Caches the exit prompt; its title and button labels can be rewritten into a finish prompt on
	/// entry.
	/// </summary>
	private void StartExitElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUIExit");
			if(objectPanel != null)
			{
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_EXIT].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_EXIT].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_EXIT].alpha = 0.0f;
			}
		}
		{
			GameObject objectExitTitle = GameObject.Find("TextExitTitle");
			if(objectExitTitle != null)
			{
				objectExitTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_QUIT_GAME_QUESTION);
			}
		}
		{
			GameObject objectExitOK = GameObject.Find("ButtonExitOK");

			if(objectExitOK != null)
			{
				mButtonExitOK = objectExitOK.GetComponent<Button>();
				mButtonExitOK.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_EXIT);
			}
		}
		{
			GameObject objectExitCancel = GameObject.Find("ButtonExitCancel");

			if(objectExitCancel != null)
			{
				mButtonExitCancel = objectExitCancel.GetComponent<Button>();
				mButtonExitCancel.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
			}
		}
		{
			GameObject objectExitRestart = GameObject.Find("ButtonExitRestart");

			if(objectExitRestart != null)
			{
				mButtonExitRestart = objectExitRestart.GetComponent<Button>();
				mButtonExitRestart.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_RESTART);
			}
		}
	}

	/// <summary>
	/// Only Cancel is read here. The OK label doubles as a mode marker: it reads ACCEPT only when
	/// the exit panel was entered from a test or logged-in review or from a logged-in event
	/// ranking, and Cancel then returns toward the end screens instead of the response panel.
	/// </summary>
	private void UpdateStatusExit()
	{
		if(mButtonExitCancel.GetComponent<ButtonControl>().IsClickFlagOn())
		{
			mButtonExitCancel.GetComponent<ButtonControl>().ResetClickFlag();
			if(mIsTestGame)
			{
				// Test: back to the review when the label is ACCEPT, else to the response panel.
				RequestChangeStatus(mButtonExitOK.GetComponentInChildren<Text>().text == Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT) ? QuizStatus.QUIZ_STATUS_REVIEW : QuizStatus.QUIZ_STATUS_RESPONSE);
			}
			else if(Singleton<NetClientManager>.GetInstance().IsLoggedIn())
			{
				// Event series go back to their ranking chain or to the response panel by the same
				// label test; other logged-in games go to the ranking whichever label is shown.
				if(mIsGymkhanaGame)
				{
					RequestChangeStatus(mButtonExitOK.GetComponentInChildren<Text>().text == Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT) ? GetFirstFinalStatus() : QuizStatus.QUIZ_STATUS_RESPONSE);
				}
				else
				{
					RequestChangeStatus(mButtonExitOK.GetComponentInChildren<Text>().text == Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT) ? GetFirstFinalStatus() : GetFirstFinalStatus());
				}
			}
			else
			{
				// Offline non-test games resume at the response panel.
				RequestChangeStatus(QuizStatus.QUIZ_STATUS_RESPONSE);
			}
		}
	}

	/// <summary>
	/// Caches the loading panel shown while the sub-game leaderboards are summed.
	/// </summary>
	private void StartPreGymkhanaRankingElements()
	{
		{
			GameObject objectPanel = GameObject.Find("PanelGUIPreGymkhanaRanking");
			if(objectPanel != null)
			{
				// Index 9, matching QUIZ_STATUS_PRE_GYMKHANA_RANKING.
				mCanvasGroups.Add(objectPanel.GetComponent<CanvasGroup>());
				mCanvasInactiveOpacity.Add(0.0f);
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING].blocksRaycasts = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING].interactable = false;
				mCanvasGroups[(int)QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING].alpha = 0.0f;
			}
		}
		{
			GameObject objectPreGymkhanaRankingTitle = GameObject.Find("TextPreGymkhanaRankingTitle");

			if(objectPreGymkhanaRankingTitle != null)
			{
				mTextPreGymkhanaRankingTitle = objectPreGymkhanaRankingTitle.GetComponent<Text>();
				mTextPreGymkhanaRankingTitle.text = " ";
			}
		}
		{
			GameObject objectPreGymkhanaRankingName = GameObject.Find("TextPreGymkhanaRankingName");

			if(objectPreGymkhanaRankingName != null)
			{
				mTextPreGymkhanaRankingName = objectPreGymkhanaRankingName.GetComponent<Text>();
				mTextPreGymkhanaRankingName.text = " ";
			}
		}
	}
	
	/// <summary>
	/// Leaves for the ranking once UpdateNet has recorded the summed score, which pushes the suffix
	/// to 12.
	/// </summary>
	private void UpdateStatusPreGymkhanaRanking()
	{
		if(mGymkhanaSubgameSuffix > 11)
		{
			RequestChangeStatus(QuizStatus.QUIZ_STATUS_RANKING);
		}
	}

	/// <summary>
	/// Fades the kid-mode hint image by 0.2 alpha per unscaled second, so a fully opaque hint
	/// disappears in 5 seconds; does nothing when kid mode is off.
	/// </summary>
	private void HintControl()
	{
		if(!Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled ())
		{
			return;
		}

		const float BUTTON_CHOICES_HIDE_SECONDS = 0.2f;
		
		float incrementPerFrame = BUTTON_CHOICES_HIDE_SECONDS * Time.unscaledDeltaTime;
		Color imageColor = mImageHint.GetComponent<Image>().color;
		float newAlpha = imageColor.a - incrementPerFrame;
		newAlpha = Mathf.Clamp01(newAlpha);
		imageColor.a = newAlpha;
		mImageHint.GetComponent<Image>().color = imageColor;
	}

	/// <summary>
	/// Runs the two halves of a panel transition, one step per frame. The first half lowers the
	/// current panel's alpha to its floor, then HalfTransitionCallback fills the target; the second
	/// half raises the target's alpha to 1, makes it interactive and current, and calls
	/// StatusChangedCallback. At factor 1 and 60 frames per second each step moves alpha by about
	/// 0.0167.
	/// </summary>
	private void UpdateChangeStatus()
	{
		float canvasAlpha = 0.0f;
		float canvasAlphaMinimum = 0.0f;

		if(mIsTransitionFirstHalf)
		{
			// At startup there is no panel to fade out, so the target is filled at once and the
			// fade-in starts next frame.
			if(mCurrentQuizStatus == QuizStatus.QUIZ_STATUS_NONE)
			{
				mIsTransitionFirstHalf = false;
				HalfTransitionCallback();
				return;
			}

			canvasAlpha = mCanvasGroups[(int)mCurrentQuizStatus].alpha;
			canvasAlphaMinimum = mCanvasInactiveOpacity[(int)mCurrentQuizStatus];
			canvasAlpha -= mTransitionVelocityFactor * Time.unscaledDeltaTime;
			canvasAlpha = Mathf.Clamp(canvasAlpha, canvasAlphaMinimum, 1.0f);
			mCanvasGroups[(int)mCurrentQuizStatus].alpha = canvasAlpha;
			// Clamping to the floor makes this test true exactly when the fade-out ends; the
			// status timer restarts here and counts again only once the new panel is current.
			if(canvasAlpha <= canvasAlphaMinimum)
			{
				mIsTransitionFirstHalf = false;
				HalfTransitionCallback();
				
				mStatusSecondsPassed = 0.0f;
			}
		}
		else
		{
			canvasAlpha = mCanvasGroups[(int)mTargetQuizStatus].alpha;
			canvasAlphaMinimum = mCanvasInactiveOpacity[(int)mTargetQuizStatus];
			canvasAlpha += mTransitionVelocityFactor * Time.unscaledDeltaTime;
			canvasAlpha = Mathf.Clamp(canvasAlpha, canvasAlphaMinimum, 1.0f);
			mCanvasGroups[(int)mTargetQuizStatus].alpha = canvasAlpha;
			if(canvasAlpha >= 1.0f)
			{
				mIsTransitionFirstHalf = true;
				mCanvasGroups[(int)mTargetQuizStatus].interactable = true;
				mCanvasGroups[(int)mTargetQuizStatus].blocksRaycasts = true;
				// The target becomes current before StatusChangedCallback, which switches on the
				// current status.
				mCurrentQuizStatus = mTargetQuizStatus;
				mTargetQuizStatus = QuizStatus.QUIZ_STATUS_NONE;
				StatusChangedCallback();
			}
		}
	}

	/// <summary>
	/// Polls the current panel only when no transition is pending, so no button acts during a fade;
	/// otherwise it advances the transition.
	/// </summary>
	private void UpdateStatus()
	{
		if(mTargetQuizStatus == QuizStatus.QUIZ_STATUS_NONE)
		{
			switch(mCurrentQuizStatus)
			{
			case QuizStatus.QUIZ_STATUS_LAUNCH:
				UpdateStatusLaunch();
				break;
			case QuizStatus.QUIZ_STATUS_TURN:
				UpdateStatusTurn();
				break;
			case QuizStatus.QUIZ_STATUS_QUESTION:
				// A pending suspense reveal replaces normal question polling.
				if(mIsSuspenseEnabled)
				{
					UpdateStatusQuestionSuspense();
				}
				else
				{
					UpdateStatusQuestion();
				}
				break;
			case QuizStatus.QUIZ_STATUS_RESPONSE:
				UpdateStatusResponse();
				break;
			case QuizStatus.QUIZ_STATUS_DETAILS:
				UpdateStatusDetails();
				break;
			case QuizStatus.QUIZ_STATUS_REVIEW:
				UpdateStatusReview();
				break;
			case QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING:
				UpdateStatusPreGymkhanaRanking();
				break;
			case QuizStatus.QUIZ_STATUS_RANKING:
				UpdateStatusRanking();
				break;
			case QuizStatus.QUIZ_STATUS_WINNER:
				UpdateStatusWinner();
				break;
			case QuizStatus.QUIZ_STATUS_EXIT:
				UpdateStatusExit();
				break;
			}
			
			// Counts only idle frames, so fade time is excluded.
			mStatusSecondsPassed += Time.unscaledDeltaTime;
		}
		else
		{
			UpdateChangeStatus();
		}
	}

	/// <summary>
	/// Starts a transition by storing the target and locking both the outgoing and incoming panels;
	/// the change itself happens over later frames in UpdateChangeStatus. The target must be a
	/// panel status, not NONE, because it is used as a list index.
	/// </summary>
	private void RequestChangeStatus(QuizStatus quizStatus)
	{
		mIsTransitionFirstHalf = true;
		mTargetQuizStatus = quizStatus;

		if(mCurrentQuizStatus != QuizStatus.QUIZ_STATUS_NONE)
		{
			mCanvasGroups[(int)mCurrentQuizStatus].interactable = false;
			mCanvasGroups[(int)mCurrentQuizStatus].blocksRaycasts = false;
		}

		mCanvasGroups[(int)mTargetQuizStatus].interactable = false;
		mCanvasGroups[(int)mTargetQuizStatus].blocksRaycasts = false;
	}

	/// <summary>
	/// Called at the midpoint of each transition, while mCurrentQuizStatus still holds the old
	/// status, to advance shared game state before the target panel is filled.
	/// </summary>
	private void BeforeStatusChangedCallback()
	{
		// advance player turn
		if(mTargetQuizStatus == QuizStatus.QUIZ_STATUS_QUESTION)
		{
			// Entering a question advances the pack, except the very first time.
			if(mIsFirstQuestionDone)
			{
				Singleton<QuestionGroupManager>.GetInstance().AdvanceQuestionIndex();
			}
			else
			{
				mIsFirstQuestionDone = true;
			}
		}
		else if(mTargetQuizStatus == QuizStatus.QUIZ_STATUS_TURN)
		{
			// Questions alternate between players: each entry into the turn panel, except from
			// launch, moves to the next player.
			if(mCurrentQuizStatus != QuizStatus.QUIZ_STATUS_LAUNCH)
			{
				Singleton<PlayerManager>.GetInstance().AdvancePlayer();
			}
		}
		else if(mTargetQuizStatus == QuizStatus.QUIZ_STATUS_RESPONSE)
		{
			if(mCurrentQuizStatus == QuizStatus.QUIZ_STATUS_QUESTION)
			{
				int numberOfQuestionsLeftToProcess = Singleton<QuestionGroupManager>.GetInstance().GetNumberOfQuestionsLeftBesidesOfCurrent() / mNumberOfPlayers;
			}
		}

		// Restores the placeholder on every transition except one entering details from another
		// panel, so the real explanation is present only while details is shown or being entered.
		if(mCurrentQuizStatus == QuizStatus.QUIZ_STATUS_DETAILS || mTargetQuizStatus != QuizStatus.QUIZ_STATUS_DETAILS)
		{
			string preInitialTextDetailsLongExplanation = new string('*', 400);
			mTextDetailsLongExplanation.text = preInitialTextDetailsLongExplanation;
			mTextDetailsLongExplanation.transform.localScale.Set(mTextDetailsLongExplanation.transform.localScale.x, 100.0f, mTextDetailsLongExplanation.transform.localScale.z);
			mTextDetailsLongExplanation.transform.localPosition = new Vector3(mTextDetailsLongExplanation.transform.localPosition.x, 10000.0f, mTextDetailsLongExplanation.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Called once the new panel is fully visible, to re-enable its buttons.
	/// </summary>
	private void StatusChangedCallback()
	{
		switch(mCurrentQuizStatus)
		{
		case QuizStatus.QUIZ_STATUS_LAUNCH:
			mButtonLaunchOK.interactable = true;
			mButtonLaunchCancel.interactable = true;
			break;
		case QuizStatus.QUIZ_STATUS_TURN:
			mButtonTurnOK.interactable = true;
			break;
		case QuizStatus.QUIZ_STATUS_QUESTION:
			// The timer starts only now, so answering time does not include the fade-in.
			mImageTimerControl.SetPaused(false);
			for(int index = 0; index < mButtonChoices.Count; index++)
			{
				mButtonChoices[index].interactable = true;
			}
			break;
		case QuizStatus.QUIZ_STATUS_RESPONSE:
			mButtonResponseDetails.interactable = true;
			mButtonResponseContinue.interactable = true;
			mButtonResponseExit.interactable = true;
			break;
		case QuizStatus.QUIZ_STATUS_DETAILS:
			mButtonDetailsContinue.interactable = true;
			mButtonDetailsExit.interactable = true;
			break;
		case QuizStatus.QUIZ_STATUS_RANKING:
			mButtonRankingOK.interactable = true;
			break;
		case QuizStatus.QUIZ_STATUS_WINNER:
			mButtonWinnerOK.interactable = true;
			// The stats sliders are display-only.
			mSliderWinnerScore.GetComponent<Slider>().interactable = false;
			break;
		case QuizStatus.QUIZ_STATUS_REVIEW:
			mButtonReviewOK.interactable = true;
			mSliderReviewHitPercentage.GetComponent<Slider>().interactable = false;
			mSliderReviewAnswerTime.GetComponent<Slider>().interactable = false;
			break;
		case QuizStatus.QUIZ_STATUS_EXIT:
			mButtonExitOK.interactable = true;
			mButtonExitCancel.interactable = true;
			mButtonExitRestart.interactable = true;
			break;
		case QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING:
			break;
		}
	}

	/// <summary>
	/// Fills the target panel at the midpoint of a transition, while it is still invisible. It
	/// first advances shared state and clears the navigation state, and at the end sets the player
	/// tag; each case also picks the button selected first and clears the Fire3 to Fire6 mappings.
	/// </summary>
	private void HalfTransitionCallback()
	{
		BeforeStatusChangedCallback();

		SingletonMonoBehaviour<NavigationManager>.GetInstance().CancelCurrentStatus();

		switch(mTargetQuizStatus)
		{
		case QuizStatus.QUIZ_STATUS_LAUNCH:
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonLaunchOK.name);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			break;
		case QuizStatus.QUIZ_STATUS_TURN:
			// Odd player indexes, that is players 2 and 4, hand control to the second joystick.
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSecondJoystickInCharge(Singleton<PlayerManager>.GetInstance().GetCurrentPlayerIndex() % 2 != 0);
			{
				string playerInitialNumber = " ";
				if(mNumberOfPlayers > 1)
				{
					int playerNumber = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerIndex() + 1;
					playerInitialNumber = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_PLAYER_INITIAL) + playerNumber;
				}
				mImageTurnPlayer.transform.GetChild(0).GetComponent<Text>().text = playerInitialNumber;
			}
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonTurnOK.name);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			break;
		case QuizStatus.QUIZ_STATUS_QUESTION:
			{
				// Resets everything the previous question changed: hit/miss state, timer, hint and
				// feedback images, buttons hidden by kid mode, and button colours.
				mHitStatus = HitStatus.HIT_STATUS_NONE;

				mIsTimeOver = false;
				mImageTimerControl.ResetTime();
				mImageTimerControl.transform.GetChild(0).GetComponent<AnimationSpinning>().ResetTransformAndSecondsPassed();

				Color imageHintColor = mImageHint.GetComponent<Image>().color;
				imageHintColor.a = 0.0f;
				mImageHint.GetComponent<Image>().color = imageHintColor;

				Color imageHitColor = mImageHit.GetComponent<Image>().color;
				imageHitColor.a = 0.0f;
				mImageHit.GetComponent<Image>().color = imageHitColor;
				Color imageMissColor = mImageMiss.GetComponent<Image>().color;
				imageMissColor.a = 0.0f;
				mImageMiss.GetComponent<Image>().color = imageMissColor;

				Color imagePlayerColor = mImagePlayer.GetComponent<Image>().color;
				imagePlayerColor.a = mNumberOfPlayers > 1 ? 1.0f : 0.0f;
				mImagePlayer.GetComponent<Image>().color = imagePlayerColor;
				{
					string playerInitialNumber = " ";
					if(mNumberOfPlayers > 1)
					{
						int playerNumber = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerIndex() + 1;
						playerInitialNumber = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_PLAYER_INITIAL) + playerNumber;
					}
					mImagePlayer.transform.GetChild(0).GetComponent<Text>().text = playerInitialNumber;
				}
				// Feedback images start at scale 3; UpdateHitStatus grows them by 3 per second
				// while fading them out.
				float lowerSizeScale = 3.0f;
				mImageHit.GetComponent<RectTransform>().localScale = new Vector3(lowerSizeScale, lowerSizeScale, lowerSizeScale);
				mImageMiss.GetComponent<RectTransform>().localScale = new Vector3(lowerSizeScale, lowerSizeScale, lowerSizeScale);

				Question question = Singleton<QuestionGroupManager>.GetInstance().GetCurrentQuestion();

				GameObject objectCurrentQuestionPicture = GameObject.Find("ImageQuestionPicture");
				if(objectCurrentQuestionPicture != null)
				{
					// The picture is loaded from Resources/Images/Questions by the question's
					// image name, with QuestionDefault when none is found.
					Sprite spriteFromResources = Resources.Load<Sprite>("Images/Questions/" + question.GetImageName());
					if(spriteFromResources != null)
					{
						objectCurrentQuestionPicture.GetComponent<Image>().sprite = spriteFromResources;
					}
					else
					{
						objectCurrentQuestionPicture.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Questions/QuestionDefault");
					}
				}

				int playerScore = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();

				mTextQuestionScore.text = (mIsTestGame || Singleton<NetClientManager>.GetInstance().IsLoggedIn()) ? " " : playerScore.ToString();

				mTextQuestion.text = question.GetQuestion();

				if(question.GetAuthor() != string.Empty && question.GetAuthor() != " ")
				{
					mCurrentQuestionAuthorName = question.GetAuthor();
				}
				else
				{
					mCurrentQuestionAuthorName = " ";
				}
				if(question.GetCenter() != string.Empty && question.GetCenter() != " ")
				{
					mCurrentQuestionCenterName = question.GetCenter();
				}
				else
				{
					mCurrentQuestionCenterName = " ";
				}

				// Net result of this block and the next: the author line shows the author when
				// present, else the center, else a single space.
				if(mCurrentQuestionAuthorName == string.Empty || mCurrentQuestionAuthorName == " ")
				{
					if(mCurrentQuestionCenterName != string.Empty && mCurrentQuestionCenterName != " ")
					{
						mTextQuestionAuthor.text = mCurrentQuestionCenterName;
					}
					else
					{
						mTextQuestionAuthor.text = mCurrentQuestionAuthorName;
					}
				}
				else
				{
					mTextQuestionAuthor.text = mCurrentQuestionAuthorName;
				}
				if(mTextQuestionAuthor.text == string.Empty || mTextQuestionAuthor.text == " ")
				{
					if(mCurrentQuestionCenterName == string.Empty || mCurrentQuestionCenterName == " ")
					{
						if(mCurrentQuestionAuthorName != string.Empty && mCurrentQuestionAuthorName != " ")
						{
							mTextQuestionAuthor.text = mCurrentQuestionAuthorName;
						}
						else
						{
							mTextQuestionAuthor.text = mCurrentQuestionCenterName;
						}
					}
					else
					{
						mTextQuestionAuthor.text = mCurrentQuestionCenterName;
					}
				}

				// GetRightChoiceIndex is 0-based; the stored number is 1-based.
				mRightChoiceNumber = question.GetRightChoiceIndex() + 1;
				for(int index = 0; index < mButtonChoices.Count; index++)
				{
					// Buttons hidden by kid mode during the previous question are shown again.
					mButtonChoices[index].gameObject.SetActive(true);
					mButtonChoices[index].GetComponent<ButtonControl>().ResetColour();
					mButtonChoices[index].GetComponent<ButtonControl>().SetValidationValue(mRightChoiceNumber - 1 == index ? ButtonControl.ValidationValue.VALIDATION_VALUE_RIGHT : ButtonControl.ValidationValue.VALIDATION_VALUE_WRONG);
					mButtonChoices[index].GetComponentInChildren<Text>().text = question.GetAnswer(index);
				}

				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonChoices[0].name);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			}
			break;
		case QuizStatus.QUIZ_STATUS_RESPONSE:
			{
				// Raw count of questions after the current one, and the whole rounds per player
				// derived from it.
				int numberOfQuestionsLeft = Singleton<QuestionGroupManager>.GetInstance().GetNumberOfQuestionsLeftBesidesOfCurrent();
				int numberOfQuestionsLeftToProcess = numberOfQuestionsLeft / mNumberOfPlayers;

				mTextResponseTitle.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_QUESTIONS_LEFT) + ": " + numberOfQuestionsLeftToProcess;

				int playerScore = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();

				mTextResponseScore.text = (mIsTestGame || mIsGymkhanaGame) ? " " : playerScore.ToString();

				Question question = Singleton<QuestionGroupManager>.GetInstance().GetCurrentQuestion();

				// Question and short explanation are blank for tests, event series and logged-in
				// games with rounds still ahead; a logged-in answer with no rounds ahead shows
				// them.
				mTextResponseQuestion.text = (mIsTestGame || mIsGymkhanaGame || (Singleton<NetClientManager>.GetInstance().IsLoggedIn() && numberOfQuestionsLeftToProcess > 0)) ? " " : question.GetQuestion();
				mTextResponseShortExplanation.text = (mIsTestGame || mIsGymkhanaGame || (Singleton<NetClientManager>.GetInstance().IsLoggedIn() && numberOfQuestionsLeftToProcess > 0)) ? " " : question.GetShortExplanation();

				bool isDetailsButtonEnabled = !(mIsTestGame || mIsGymkhanaGame || (Singleton<NetClientManager>.GetInstance().IsLoggedIn() && numberOfQuestionsLeftToProcess > 0)) && question.GetLongExplanation().Length >= LONG_EXPLANATION_MINIMUM_LENGTH;
				mButtonResponseDetails.interactable = isDetailsButtonEnabled;
				mButtonResponseDetails.enabled = isDetailsButtonEnabled;
				mButtonResponseDetails.gameObject.SetActive(isDetailsButtonEnabled);

				Color buttonResponseContinueTextColor = mButtonResponseContinue.GetComponentInChildren<Text>().color;
				// Exit is hidden after the pack's last question, leaving Continue to lead to the
				// review.
				mButtonResponseExit.interactable = numberOfQuestionsLeft > 0;
				mButtonResponseExit.enabled = numberOfQuestionsLeft > 0;
				mButtonResponseExit.gameObject.SetActive(numberOfQuestionsLeft > 0);
				buttonResponseContinueTextColor.a = numberOfQuestionsLeft > 0 ? buttonResponseContinueTextColor.a : 0.0f;
				mButtonResponseExit.GetComponentInChildren<Text>(true).color = buttonResponseContinueTextColor;

				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonResponseContinue.name);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			}
			break;
		case QuizStatus.QUIZ_STATUS_DETAILS:
			{
				int playerScore = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();

				mTextDetailsScore.text = (mIsTestGame || Singleton<NetClientManager>.GetInstance().IsLoggedIn()) ? " " : playerScore.ToString();

				Question question = Singleton<QuestionGroupManager>.GetInstance().GetCurrentQuestion();
				mTextDetailsQuestion.text = question.GetQuestion();

				mTextDetailsLongExplanation.text = question.GetLongExplanation();

				// Both flags are cleared so UpdateStatusDetails lays out the scrollbar for this
				// explanation on its first frame.
				mIsDetailsScrollbarUpdated = false;
				mIsDetailsScrollbarFitNeeded = false;

				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonDetailsContinue.name);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			}
			break;
		case QuizStatus.QUIZ_STATUS_REVIEW:
			{
				int playerScore = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerScore();

				mTextReviewScore.text = playerScore.ToString();

				bool isRankIncreased = false;
				string starUnicodes = string.Empty;
				// Rank points are earned only in non-arcade, non-series, non-test single-player
				// games, and one star is added for each rank reached.
				if(ConfigurationManager.IS_ARCADE_MODE_ENABLED == false && mIsGymkhanaGame == false
					&& mIsTestGame == false && mNumberOfPlayers == 1)
				{
					isRankIncreased = Singleton<ScoreManager>.GetInstance().IncreaseRankPointsAndGetIsRankIncreased(playerScore);
					
					for(int index = 0; index < Singleton<ScoreManager>.GetInstance().GetLocalRank(); index++)
					{
						starUnicodes += "★";
					}
				}
				
				if(mIsTestGame)
				{
					mTextReviewRankIncreased.text = " ";
					mTextReviewPointsNextRank.text = "« " + Singleton<QuestionGroupManager>.GetInstance().GetCurrentTestName() + " »\n" + Singleton<TextManager>.GetInstance().GetVersionTextID();
				}
				else
				{
					mTextReviewRankIncreased.text = isRankIncreased ? Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_LEVEL_UP) + "\n" + starUnicodes : " ";
					mTextReviewPointsNextRank.text = (!isRankIncreased && !mIsGymkhanaGame && mNumberOfPlayers <= 1 ) ? Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_POINTS_TO_NEXT_LEVEL) + "\n" + Singleton<ScoreManager>.GetInstance().GetPointsToNextRank() : " ";
				}
				// Above rank 4 a rank increase shows one of three fixed codes chosen by (rank - 2)
				// mod 3: rank 5 gives 0 and the first string, rank 6 gives 1 and the second, rank
				// 7 gives 2 and the third.
				if(isRankIncreased && Singleton<ScoreManager>.GetInstance().GetLocalRank() > 4)
				{
					int thirdCharFirstDigit = Singleton<ScoreManager>.GetInstance().GetLocalRank() - 2;
					string baseThirdCharUnicode = "44441111";
					if(thirdCharFirstDigit % 3 == 1)
					{
						baseThirdCharUnicode = "22211133";
					}
					else if(thirdCharFirstDigit % 3 == 2)
					{
						baseThirdCharUnicode = "33344222";
					}
					mTextReviewSecretCode.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_SECRET_CODE) + "\n\u00AB " + baseThirdCharUnicode + " \u00BB";
				}
				else
				{
					mTextReviewSecretCode.text = " ";
				}
				// Rank status is saved on every review, then each object tagged Canvas that
				// carries a RankControl refreshes its display.
				Singleton<ScoreManager>.GetInstance().SaveRankStatus();

				GameObject[] rankControlObjects = GameObject.FindGameObjectsWithTag("Canvas");
				foreach(GameObject rankControlObject in rankControlObjects)
				{
					if(rankControlObject.GetComponent<RankControl>() != null)
					{
						rankControlObject.GetComponent<RankControl>().UpdateData();
					}
				}
				
				// The bars animate to a fraction that mValueMultiplier scales back for the label:
				// a hit rate of 0.75 shows 75.0 %, and an average of 6 s on a 20-second timer is
				// set as 0.3 and shown as 6.0 seconds.
				float hitPercentage = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerHitRate();
				mSliderReviewHitPercentage.mCycleSeconds = 3.0f;
				mSliderReviewHitPercentage.mValueSuffix = " %";
				mSliderReviewHitPercentage.mValueMultiplier = 100.0f;
				mSliderReviewHitPercentage.mValueDecimals = 1;
				mSliderReviewHitPercentage.ResetTimeAndValue();
				mSliderReviewHitPercentage.SetMaximumValue(hitPercentage);
				
				float averageResponseTime = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerAverageResponseTime();
				mSliderReviewAnswerTime.mCycleSeconds = 3.0f;
				string nameOfSeconds = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_SECONDS);
				mSliderReviewAnswerTime.mValueSuffix = " " + nameOfSeconds;
				mSliderReviewAnswerTime.mValueMultiplier = mImageTimerControl.GetSecondsMaximum();
				mSliderReviewAnswerTime.mValueDecimals = 1;
				mSliderReviewAnswerTime.ResetTimeAndValue();
				mSliderReviewAnswerTime.SetMaximumValue(averageResponseTime / mImageTimerControl.GetSecondsMaximum());

				// Offline single-player arcade: OK leads to the record-entry scene when the score
				// qualifies, saving it first, and otherwise to the arcade table.
				if(ConfigurationManager.IS_ARCADE_MODE_ENABLED && mNumberOfPlayers == 1 && mIsTestGame == false && Singleton<NetClientManager>.GetInstance().IsLoggedIn() == false)
				{
					bool playerScoreRankeable = Singleton<ScoreManager>.GetInstance().IsRankeableInArcadeTable(playerScore);
					mButtonReviewOK.GetComponent<ButtonControl>().mSceneNameLoadedOnClick = playerScoreRankeable ? "SceneMenuArcadeRecord" : "SceneMenuArcadeRanking";
					if(playerScoreRankeable)
					{
						Singleton<ScoreManager>.GetInstance().SaveArcadeScoreToBeRanked(playerScore);
					}
				}

				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonReviewOK.name);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			}
			break;
		case QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING:
			{
				// Restarts the sub-game chain: the prefix depends on the event type, and the first
				// request is for sub-game 1.
				mGymkhanaSubgameSuffix = 1;
				mGymkhanaTotalScore = 0;
				mGymkhanaPrefix = string.Empty;
				PlayerManager.GymkhanaType gymkhanaType = PlayerManager.GetGymkhanaTypeForGameName(Singleton<PlayerManager>.GetInstance().GetCurrentGameName());
				if(gymkhanaType == PlayerManager.GymkhanaType.GYMKHANA_TYPE_SUSTAINABILITY)
				{
					mGymkhanaPrefix = "Gymkhana_ODS";
				}
				else if(gymkhanaType == PlayerManager.GymkhanaType.GYMKHANA_TYPE_FEMALE)
				{
					mGymkhanaPrefix = "Gymkhana_FEM";
				}
				else
				{
					mGymkhanaPrefix = "Gymkhana";
				}
				Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, mGymkhanaPrefix + "_" + mGymkhanaSubgameSuffix);
				mTextPreGymkhanaRankingTitle.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_RANKING_LOADING_RANKING);
				mTextPreGymkhanaRankingName.text = mGymkhanaPrefix;
			}
			break;
		case QuizStatus.QUIZ_STATUS_RANKING:
			// Entering the ranking requests the current game's leaderboard at once; later
			// refreshes come from UpdateStatusRanking.
			MenuRankingControl.CleanLeaderboard(true);
			Singleton<NetClientManager>.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, Singleton<PlayerManager>.GetInstance().GetCurrentGameName());
			if(mButtonRankingOK != null)
			{
				int numberOfQuestionsLeft = Singleton<QuestionGroupManager>.GetInstance().GetNumberOfQuestionsLeftBesidesOfCurrent();
				int numberOfQuestionsLeftToProcess = numberOfQuestionsLeft / mNumberOfPlayers;

				// The OK button is always made available here, so the waiting text stays blank.
				bool isRankingOKEnabled = true;
				mButtonRankingOK.interactable = isRankingOKEnabled;
				mButtonRankingOK.enabled = isRankingOKEnabled;
				mButtonRankingOK.gameObject.SetActive(isRankingOKEnabled);
				mTextRankingWait.text = isRankingOKEnabled ? " " : Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_WAITING_REST_PLAYERS);

				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonRankingOK.name);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			}
			break;
		case QuizStatus.QUIZ_STATUS_WINNER:
			{
				// In arcade mode a winner with index 0 or 1 takes control on the matching
				// joystick; otherwise the first joystick does.
				if(ConfigurationManager.IS_ARCADE_MODE_ENABLED && Singleton<PlayerManager>.GetInstance().GetHighestScorePlayerIndex() < (int)GamepadManager.PlayerID.PLAYER_ID_2)
				{
					SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSecondJoystickInCharge(Singleton<PlayerManager>.GetInstance().GetHighestScorePlayerIndex() == (int)GamepadManager.PlayerID.PLAYER_ID_1);
				}
				else
				{
					SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSecondJoystickInCharge(false);
				}

				int highestScore = Singleton<PlayerManager>.GetInstance().GetHighestScoreFromPlayers();
				mSliderWinnerScore.mCycleSeconds = 4.0f;
				mSliderWinnerScore.mValueSuffix = " ";
				// Animates to 1.0 scaled by the highest score, so the label counts up to that
				// score with no decimals over 4 seconds.
				mSliderWinnerScore.mValueMultiplier = highestScore;
				mSliderWinnerScore.mValueDecimals = 0;
				mSliderWinnerScore.ResetTimeAndValue();
				mSliderWinnerScore.SetMaximumValue(1.0f);

				string playerInitialNumber = " ";
				if(mNumberOfPlayers > 1)
				{
					int playerNumber = Singleton<PlayerManager>.GetInstance().GetHighestScorePlayerIndex() + 1;
					playerInitialNumber = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_PLAYER_INITIAL) + playerNumber;
				}
				mImageWinnerPlayer.transform.GetChild(0).GetComponent<Text>().text = playerInitialNumber;

				if(ConfigurationManager.IS_ARCADE_MODE_ENABLED && mIsTestGame == false && Singleton<NetClientManager>.GetInstance().IsLoggedIn() == false)
				{
					bool highestScoreRankeable = Singleton<ScoreManager>.GetInstance().IsRankeableInArcadeTable(highestScore);
					mButtonWinnerOK.GetComponent<ButtonControl>().mSceneNameLoadedOnClick = highestScoreRankeable ? "SceneMenuArcadeRecord" : "SceneMenuArcadeRanking";
					if(highestScoreRankeable)
					{
						Singleton<ScoreManager>.GetInstance().SaveArcadeScoreToBeRanked(highestScore);
					}
				}
				
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonWinnerOK.name);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
				SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			}
			break;
		case QuizStatus.QUIZ_STATUS_EXIT:
			// Entering exit from a test or logged-in review, or from a logged-in event ranking,
			// turns the panel into a finish prompt with ACCEPT and BACK; UpdateStatusExit later
			// checks the ACCEPT label to decide where Cancel goes.
			if((mCurrentQuizStatus == QuizStatus.QUIZ_STATUS_REVIEW && (mIsTestGame || Singleton<NetClientManager>.GetInstance().IsLoggedIn()))
				|| (mCurrentQuizStatus == QuizStatus.QUIZ_STATUS_RANKING && Singleton<NetClientManager>.GetInstance().IsLoggedIn() && mIsGymkhanaGame))
			{
				GameObject objectExitTitle = GameObject.Find("TextExitTitle");
				if(objectExitTitle != null)
				{
					objectExitTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_FINISH_TEST);
				}

				mButtonExitOK.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT);
				mButtonExitCancel.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_BACK);
			}
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetStartSelectableNameInCurrentScene(mButtonExitCancel.name);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire3", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire4", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire5", string.Empty);
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSelectableNameForChoiceButton("Fire6", string.Empty);
			break;
		}
		
		// Uses the target status because mCurrentQuizStatus still holds the old one at this point.
		CustomPlayerTag(mTargetQuizStatus);
	}

	/// <summary>
	/// Records the outcome and shows the matching feedback image at full opacity; UpdateHitStatus
	/// animates it on the following frames.
	/// </summary>
	private void SetHitStatus(HitStatus hitStatus)
	{
		mHitStatus = hitStatus;
		if(mHitStatus == HitStatus.HIT_STATUS_HIT)
		{
			Color hitImageColor = mImageHit.GetComponent<Image>().color;
			hitImageColor.a = 1.0f;
			mImageHit.GetComponent<Image>().color = hitImageColor;
		}
		else if(mHitStatus == HitStatus.HIT_STATUS_MISS)
		{
			Color missImageColor = mImageMiss.GetComponent<Image>().color;
			missImageColor.a = 1.0f;
			mImageMiss.GetComponent<Image>().color = missImageColor;
		}
	}

	/// <summary>
	/// Grows the active feedback image by 3 scale units and fades it by 1 alpha per unscaled
	/// second. Starting from scale 3 and alpha 1, it reaches about scale 6 and alpha 0 after one
	/// second, then keeps growing while invisible until the next question resets it.
	/// </summary>
	private void UpdateHitStatus()
	{
		float newScaleX = 1.0f;
		float newScaleY = 1.0f;
		float newScaleZ = 1.0f;
		float scaleIncrement = 3.0f * Time.unscaledDeltaTime;
		float alphaDecrement = 1.0f * Time.unscaledDeltaTime;
		if(mHitStatus == HitStatus.HIT_STATUS_HIT)
		{
			newScaleX = mImageHit.GetComponent<RectTransform>().localScale.x + scaleIncrement;
			newScaleY = mImageHit.GetComponent<RectTransform>().localScale.y + scaleIncrement;
			newScaleZ = mImageHit.GetComponent<RectTransform>().localScale.z + scaleIncrement;
			
			mImageHit.GetComponent<RectTransform>().localScale = new Vector3(newScaleX, newScaleY, newScaleZ);
			
			Color imageColor = mImageHit.GetComponent<Image>().color;
			float newAlpha = imageColor.a - alphaDecrement;
			newAlpha = Mathf.Clamp01(newAlpha);
			imageColor.a = newAlpha;
			mImageHit.GetComponent<Image>().color = imageColor;
		}
		else if(mHitStatus == HitStatus.HIT_STATUS_MISS)
		{
			newScaleX = mImageMiss.GetComponent<RectTransform>().localScale.x + scaleIncrement;
			newScaleY = mImageMiss.GetComponent<RectTransform>().localScale.y + scaleIncrement;
			newScaleZ = mImageMiss.GetComponent<RectTransform>().localScale.z + scaleIncrement;
			
			mImageMiss.GetComponent<RectTransform>().localScale = new Vector3(newScaleX, newScaleY, newScaleZ);

			Color imageColor = mImageMiss.GetComponent<Image>().color;
			float newAlpha = imageColor.a - alphaDecrement;
			newAlpha = Mathf.Clamp01(newAlpha);
			imageColor.a = newAlpha;
			mImageMiss.GetComponent<Image>().color = imageColor;
		}
	}
	
	/// <summary>
	/// Multiplayer games announce each player's turn before the question; a single player goes
	/// straight to the question.
	/// </summary>
	private QuizStatus GetQuestionOrTurnStatusDependingOnTheNumberOfPlayers()
	{
		return mNumberOfPlayers > 1 ? QuizStatus.QUIZ_STATUS_TURN : QuizStatus.QUIZ_STATUS_QUESTION;
	}

	// WORKAROUND: se necesitaba recibir la invocación desde un método para temporizador!
	private void RequestChangeStatusShortcutResponse()
	{
		// Invoke calls methods by name with no parameters, so this method wraps
		// RequestChangeStatus(RESPONSE) for the delayed calls.
		RequestChangeStatus(QuizStatus.QUIZ_STATUS_RESPONSE);
	}
	
	/// <summary>
	/// Pads the long explanation to at least 12 laid-out lines and configures the scrollbar. A
	/// padded text is moved to y = 0, the handle fills the track and stepping is off; a longer text
	/// keeps its handle size and gets 11 steps. In both cases the value is set to 1.
	/// </summary>
	private void SetUpDetailsScrollbar()
	{
		bool needsFit = false;
		{
			GameObject objectDetailsLongExplanation = GameObject.Find("TextDetailsLongExplanation");
			if(objectDetailsLongExplanation != null)
			{
				int numberOfLinesToFit = 12;
				// The line count comes from the text's last generated layout; with 5 lines found,
				// 7 newlines are appended.
				int numberOfLinesFound = objectDetailsLongExplanation.GetComponent<Text>().cachedTextGenerator.lineCount;
				int numberOfLinesMissing = numberOfLinesToFit - numberOfLinesFound;
				if(numberOfLinesMissing > 0)
				{
					needsFit = true;
					for(int index = 0; index < numberOfLinesMissing; index++)
					{
						objectDetailsLongExplanation.GetComponent<Text>().text += "\n";
					}
					objectDetailsLongExplanation.GetComponent<Text>().transform.localPosition = new Vector3(objectDetailsLongExplanation.GetComponent<Text>().transform.localPosition.x, 0.0f, objectDetailsLongExplanation.GetComponent<Text>().transform.localPosition.z);
				}
			}
		}
		{
			GameObject objectDetailsLongExplanation = GameObject.Find("ScrollbarDetailsLongExplanation");
			if(objectDetailsLongExplanation != null)
			{
				objectDetailsLongExplanation.GetComponent<Scrollbar>().direction = Scrollbar.Direction.TopToBottom;
				objectDetailsLongExplanation.GetComponent<Scrollbar>().size = needsFit ? 1.0f : objectDetailsLongExplanation.GetComponent<Scrollbar>().size;
				objectDetailsLongExplanation.GetComponent<Scrollbar>().numberOfSteps = needsFit ? 0 : 11;
				objectDetailsLongExplanation.GetComponent<Scrollbar>().value = 1.0f;
			}
		}
		// Tells UpdateStatusDetails to set the handle size to 1 again on the next frame when
		// padding was needed.
		mIsDetailsScrollbarFitNeeded = needsFit;
	}

/// <summary>
/// Sets the player tag of the question, response, details or review panel; other statuses have no
/// tag. When logged in, the tag is hidden and its label blanked; otherwise it is visible only in
/// multiplayer, labelled with the player initial and the 1-based player number.
/// </summary>
public void CustomPlayerTag(QuizStatus quizStatus)
{
	Image image = null;
	switch(quizStatus)
	{
	case QuizStatus.QUIZ_STATUS_QUESTION:
		image = mImageQuestionPlayerTag;
		break;
	case QuizStatus.QUIZ_STATUS_RESPONSE:
		image = mImageResponsePlayerTag;
		break;
	case QuizStatus.QUIZ_STATUS_DETAILS:
		image = mImageDetailsPlayerTag;
		break;
	case QuizStatus.QUIZ_STATUS_REVIEW:
		image = mImageReviewPlayerTag;
		break;
	case QuizStatus.QUIZ_STATUS_LAUNCH:
	case QuizStatus.QUIZ_STATUS_TURN:
	case QuizStatus.QUIZ_STATUS_RANKING:
	case QuizStatus.QUIZ_STATUS_WINNER:
	case QuizStatus.QUIZ_STATUS_EXIT:
	case QuizStatus.QUIZ_STATUS_PRE_GYMKHANA_RANKING:
		break;	
	}

	if(Singleton<NetClientManager>.GetInstance().IsLoggedIn())
	{
		mTextPlayerRank = (image == null) ? null : image.transform.GetChild(0).GetComponent<Text>();
		
		if(image != null)
		{
			Color color = image.color;
			color.a = 0.0f;
			image.color = color;
		}
		// Unity's object-to-bool conversion, which is false for a missing or destroyed Text.
		if(mTextPlayerRank)
		{
			mTextPlayerRank.text = " ";
		}
	}
	else if(image != null)
	{
		Color color = image.color;
		color.a = mNumberOfPlayers > 1 ? 1.0f : 0.0f;
		image.color = color;
		string playerInitialNumber = " ";
		if(mNumberOfPlayers > 1)
		{
			int playerNumber = Singleton<PlayerManager>.GetInstance().GetCurrentPlayerIndex() + 1;
			playerInitialNumber = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_QUIZ_PLAYER_INITIAL) + playerNumber;
		}
		image.transform.GetChild(0).GetComponent<Text>().text = playerInitialNumber;
	}
}	
}
