/*
 * Tracks a player's scoring state in one singleton: per-hit score levels derived from one base
 * value, a rank from 0 to 10 with a countdown of points to the next rank, and a local table of
 * arcade entries kept in descending score order. The constructor sets hit scores from the kid-mode
 * flag and fills the rank thresholds. It then restores rank and points from configuration strings,
 * each written as value, separator and check code. A value whose check code does not match falls
 * back to a default. Arcade entries are loaded from the configuration table through the same
 * insertion routine callers use for new scores.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class ScoreManager : Singleton <ScoreManager>
{
	// Public constants.
    public const bool IS_SCORE_FINE_GRAINED = false;
	public const int DEFAULT_NUMBER_OF_CHOICES = 4;
	public const int MINIMUM_NUMBER_OF_CHOICES = 2;

	// Default value (if not kid mode enabled).
	// This is changed when the Hit score is changed
	public const int DEFAULT_HIT_SCORE_INVARIABLE = 200;

	// Define these values depending on the enabled mode
	public int	DEFAULT_HIT_SCORE;
	/// <summary>
	/// These fields and DEFAULT_HIT_SCORE above are instance fields recomputed by
	/// UpdateScoreValues, so despite their constant-style names they change whenever that method
	/// runs.
	/// </summary>
	public int	MINIMUM_HIT_SCORE;
	public int	DEFAULT_HIT_SCORE_3_4;
	public int	DEFAULT_HIT_SCORE_1_2;
	public int	DEFAULT_HIT_SCORE_1_4;
	public int	DEFAULT_HIT_SCORE_1_10;
	public int	DEFAULT_HIT_SCORE_2_10;
	public int	DEFAULT_HIT_SCORE_3_10;
	public int	DEFAULT_HIT_SCORE_4_10;
	public int	DEFAULT_HIT_SCORE_5_10;
	public int	DEFAULT_HIT_SCORE_6_10;
	public int	DEFAULT_HIT_SCORE_7_10;
	public int	DEFAULT_HIT_SCORE_8_10;
	public int	DEFAULT_HIT_SCORE_9_10;
	public int	DEFAULT_HIT_SCORE_9p95_10;

	// Private constants.
	private const int MAXIMUM_LOCAL_RANK = 10;
	/// <summary>
	/// Bounds how many table positions ranking checks consider and how many configuration slots are
	/// imported. MAXIMUM_LOCAL_RANK above caps the rank at 10, which is also the last index of
	/// mPointsToReachRank.
	/// </summary>
	public const int MAXIMUM_SCORE_ENTRY_NUMBER = 10;

	// Public enumerations.
	public enum RegionType {
		/// <summary>
		/// NONE sits at -1 so the real regions start at 0, and REGION_TYPES counts them;
		/// GetRegionLabel gives no label for either of those two.
		/// </summary>
		REGION_TYPE_NONE = -1,
		REGION_TYPE_WORLD,
		REGION_TYPE_EUROPE,
		REGION_TYPE_ASIA,
		REGION_TYPE_NORTH_AMERICA,
		REGION_TYPE_SOUTH_AMERICA,
		REGION_TYPE_OCEANIA,
		REGION_TYPE_AFRICA,
		REGION_TYPE_ANTARCTICA,
		REGION_TYPES
	};

	// Private attributes.
	private int 				mArcadeScoreToBeRanked, mArcadeIndexToBeRanked;
	private bool 				mArcadeIsJustRanked;
	/// <summary>
	/// mRandomSwitch holds the last result of LaunchSwitchAndGetResult; mIsSwitchNew marks that the
	/// next call seeds from the clock instead of alternating.
	/// </summary>
	private bool 				mRandomSwitch, mIsSwitchNew;
	/// <summary>
	/// mLocalRank runs from 0 to MAXIMUM_LOCAL_RANK; mPointsLeftInCurrentCycle counts down toward
	/// the next rank and is held at 0 once the top rank is reached.
	/// </summary>
	private int 				mLocalRank, mPointsLeftInCurrentCycle;
	private int 				mCurrentScorePrize; // Points awarded when choosing the right answer.
	private int 				mCurrentNumberOfChoices;
	/// <summary>
	/// Eleven entries where index i holds the points needed to go from rank i-1 to rank i, so index
	/// rank+1 gives the next requirement; index 0 is padding.
	/// </summary>
	private List <int> 			mPointsToReachRank;
	/// <summary>
	/// Kept in descending score order by TryToAddEntryAndGetIndex.
	/// </summary>
	private List <ScoreEntry> 	mScoreEntries;

	public ScoreManager ()
	{
		// Hit scores come first because they depend only on the kid-mode flag. Rank thresholds
		// must be filled before ImportPointsToNextRank, which indexes them on fallback.
		UpdateScoreValues (Singleton<QuestionGroupManager>.GetInstance ().IsKidModeEnabled ());

		// initialize point accumulation collection.
		mPointsToReachRank = new List <int> (MAXIMUM_LOCAL_RANK + 1);
		mPointsToReachRank.Clear ();

		// Updates points to next rank
		// These points must be updated whenever the card set
		// is replaced by another one.
		mPointsToReachRank.Add (0);
		// The index is the rank being reached: from rank 0 a player needs 2000 points for rank 1,
		// and from rank 9 needs 40000 for rank 10.
		mPointsToReachRank.Add (2000);
		mPointsToReachRank.Add (3000 );
		mPointsToReachRank.Add (4000);
		mPointsToReachRank.Add (5000);
		mPointsToReachRank.Add (6000);
		mPointsToReachRank.Add (10000);
		mPointsToReachRank.Add (16000);
		mPointsToReachRank.Add (20000);
		mPointsToReachRank.Add (30000);
		mPointsToReachRank.Add (40000);

		// initialize randomized switch.
		mRandomSwitch = (DateTime.Now.Second % 2 != 0);
		// The first LaunchSwitchAndGetResult call reseeds anyway, because mIsSwitchNew is true.
		mIsSwitchNew = true;

		// initialize rank values.
		mLocalRank = 0;
		// Starts at rank 0 with the full 2000 points for rank 1 still to earn; the imports below
		// overwrite both when the stored codes check out.
		mPointsLeftInCurrentCycle = mPointsToReachRank [1];

		// initialize score prize.
		SetCurrentScorePrize (0);
		SetCurrentNumberOfChoices (DEFAULT_NUMBER_OF_CHOICES);

		// initialize list of leaderboard.
		mScoreEntries = new List <ScoreEntry> (MAXIMUM_SCORE_ENTRY_NUMBER);

		// import local rank from persistent memory.
		ImportLocalRank ();
		// ImportLocalRank must run first, because the fallback in ImportPointsToNextRank uses the
		// rank it sets.
		ImportPointsToNextRank ();

		// import arcade data from persistent memory.
		if (ConfigurationManager.IS_ARCADE_MODE_ENABLED)
		{
			// Rebuilds mScoreEntries from the configuration slots through
			// TryToAddEntryAndGetIndex.
			ImportArcadeRecordTable ();
		}

		return;
	}

	// Getter of the current score prize.
	public int GetCurrentScorePrize()
	{
		return (mCurrentScorePrize);
	}

	// Setter of the current score prize.
	public void SetCurrentScorePrize(int currentScorePrize)
	{
		mCurrentScorePrize = currentScorePrize;

		return;
	}

	// Getter of the current number of choices.
	public int GetCurrentNumberOfChoices()
	{
		return (mCurrentNumberOfChoices);
	}

	// Setter of the current number of choices.
	public void SetCurrentNumberOfChoices(int currentNumberOfChoices)
	{
		mCurrentNumberOfChoices = currentNumberOfChoices;

		return;
	}

	public int GetLocalRank ()
	{
		return mLocalRank;
	}

	public int GetPointsToNextRank ()
	{
		return mPointsLeftInCurrentCycle;
	}

	public void IncreaseLocalRank ()
	{
		// At the cap the call does nothing, so callers can invoke it freely at rank 10.
		if (mLocalRank < MAXIMUM_LOCAL_RANK)
		{
			mLocalRank ++;
		}

		return;
	}

	public string GetLocalRankAsString ()
	{
		// Produces the persisted form that ImportLocalRank reads back. For example, rank 3 gives
		// "3*663": 3*171=513, plus 140 is 653, plus 9 is 662, plus 1 for an odd value.
		return (mLocalRank.ToString () + "*" + GetCodeA (mLocalRank));
	}

	public string GetPointsToNextRankAsString ()
	{
		// Same layout with '#' and GetCodeB. For example, 2000 points gives "2000#54275": 181 + 5
		// + 54000 + 89.
		return (mPointsLeftInCurrentCycle.ToString () + "#" + GetCodeB (mPointsLeftInCurrentCycle));
	}

	public bool IsRankStillNoob()
	{
		// True at rank 0 while more than half of the first threshold remains, that is, over 1000
		// of 2000 points.
		return (GetLocalRank () == 0 && GetPointsToNextRank () > mPointsToReachRank[1]/2);
	}

	/// <summary>
	/// The result is the check text stored after the rank; ImportLocalRank recomputes it and
	/// rejects the stored rank on a mismatch.
	/// </summary>
	public string GetCodeA (int toBeEncoded)
	{
		return ((toBeEncoded * 171 + (toBeEncoded + 137) + toBeEncoded * 3 + toBeEncoded % 2)).ToString ();
	}

	public string GetCodeB (int toBeEncoded)
	{
		return ((toBeEncoded / 11 + toBeEncoded % 133 + toBeEncoded * 27 + toBeEncoded % 91)).ToString ();
	}

	public void ImportLocalRank ()
	{
		bool 	isCodeInvalid;
		int 	localRank;
		string 	rankCode, rankCodeA;
		int 	positionOfRankSeparator;

		localRank = 0;
		isCodeInvalid = true;
		rankCode = Singleton <ConfigurationManager>.GetInstance ().GetRankCode ();
		// LastIndexOf must be above 0, so a missing '*' or one at the very start leaves the code
		// invalid and the rank at 0.
		if(((positionOfRankSeparator = rankCode.LastIndexOf ("*")) > 0))
		{
			// get user's local rank.
			isCodeInvalid = !(Int32.TryParse (rankCode.Substring (0, positionOfRankSeparator), out localRank));

			// initialize local rank's encoded representation.
			rankCodeA = String.Empty;

			// are there residual characters beyond the separator, after it?
			if (positionOfRankSeparator + 1 < rankCode.Length)
			{
				// The text after the last separator is compared as a string with GetCodeA of the
				// parsed rank, so editing either part without the matching other part resets the
				// rank to 0.
				rankCodeA = rankCode.Substring (positionOfRankSeparator + 1, rankCode.Length - positionOfRankSeparator - 1);
			}

			// check...
			isCodeInvalid = GetCodeA (localRank) != rankCodeA;
 		}

		// if the rank code is invalid...
		if(isCodeInvalid)
		{
			// set level as noob.
			mLocalRank = 0;

			// exit.
			return;
		}

		// if so far so good...
		{
			// set local rank from code.
			mLocalRank = localRank;
		}

		return;
	}

	public void ImportPointsToNextRank ()
	{
		bool 	isCodeInvalid;
		int 	pointsToNextRank;
		string 	pointsToNextCode, pointsToNextCodeB;
		int 	positionOfPointsToNextSeparator;

		pointsToNextRank = 0;
		isCodeInvalid = true;
		pointsToNextCode = Singleton <ConfigurationManager>.GetInstance ().GetPointsToNextCode ();
		// Mirrors ImportLocalRank, using '#' and GetCodeB.
		if(((positionOfPointsToNextSeparator = pointsToNextCode.LastIndexOf ("#")) > 0))
		{
			// get points to the next rank number.
			isCodeInvalid = !(Int32.TryParse (pointsToNextCode.Substring (0, positionOfPointsToNextSeparator), out pointsToNextRank));

			// initialize points' encoded representation.
			pointsToNextCodeB = String.Empty;

			// are there residual characters beyond the separator, after it?
			if (positionOfPointsToNextSeparator + 1 < pointsToNextCode.Length)
			{
				// On a mismatch the stored value is discarded. The countdown restarts at the full
				// requirement for the next rank from the already imported rank: rank 2 restarts at
				// 4000, and rank 10 gives 0.
				pointsToNextCodeB = pointsToNextCode.Substring (positionOfPointsToNextSeparator + 1, pointsToNextCode.Length - positionOfPointsToNextSeparator - 1);
			}

			// check...
			isCodeInvalid = GetCodeB (pointsToNextRank) != pointsToNextCodeB;
 		}

		// if the points code is invalid...
		if(isCodeInvalid)
		{
			// reset the required points for the next rank.
			mPointsLeftInCurrentCycle = GetLocalRank () < MAXIMUM_LOCAL_RANK ? mPointsToReachRank [GetLocalRank () + 1] : 0;

			// exit.
			return;
		}

		// if so far so good...
		{
			// set points to next rank from code.
			mPointsLeftInCurrentCycle = pointsToNextRank;
		}

		return;
	}

	// Import arcade ranking table from persistent memory.
	private void ImportArcadeRecordTable ()
	{
		// import population.
		ImportScoreEntriesAndReturnPlayerIndex(true);

		return;
	}

	// Save local rank to persistent memory.
	public void SaveRankStatus ()
	{
		// Persisting rank depends entirely on ConfigurationManager.SaveConfiguration; nothing in
		// this method writes the rank strings itself.
		Singleton <ConfigurationManager>.GetInstance ().SaveConfiguration ();

		return;
	}

	public bool IncreaseRankPointsAndGetIsRankIncreased (int pointsGained)
	{
		bool isRankIncreased;

		isRankIncreased = false;
		// Points beyond what the rank needs are dropped, and at most one rank is gained per call.
		// At rank 0 with 2000 left, gaining 2500 clamps to 0, raises the rank to 1, sets 3000 left
		// and returns true.
		mPointsLeftInCurrentCycle -= pointsGained;

		if (mPointsLeftInCurrentCycle < 0)
		{
			mPointsLeftInCurrentCycle = 0;
		}

		// reached enough points to increase rank?
		if (GetLocalRank () < MAXIMUM_LOCAL_RANK
			&& mPointsLeftInCurrentCycle <= 0)
		{
			IncreaseLocalRank ();

			// At the top rank the countdown becomes 0. Later calls keep it clamped at 0 and fail
			// the rank check, so they return false.
			mPointsLeftInCurrentCycle = GetLocalRank () < MAXIMUM_LOCAL_RANK ? mPointsToReachRank [GetLocalRank () + 1] : 0;

			isRankIncreased = true;
		}

		return (isRankIncreased);
	}

	// Getter of the number fo score entries.
	public int GetNumberOfScoreEntries ()
	{
		return (mScoreEntries.Count);
	}

	// Getter of a particular entry.
	public ScoreEntry GetScoreEntry (int scoreEntryIndex)
	{
		// index within the bounds?
		if (scoreEntryIndex < mScoreEntries.Count)
		{
			return (mScoreEntries [scoreEntryIndex]);
		}

		Debug.Log ("Index out of range.");

		return (new ScoreEntry());
	}

	// Try to add a new entry to the entry collection, and get its index in return.
	public int TryToAddEntryAndGetIndex (string entryName, int entryScore, int positionInOtherLeaderboard, bool isRankedLastEnsured = false, int maximumNumberOfRankedPositions = MAXIMUM_SCORE_ENTRY_NUMBER)
	{
		int index;
		ScoreEntry scoreEntry;
		bool isNameDuplicated;
		string [] entryNameComponents;

		// The result is the entry's position, or -1 when it was not placed.
		index = -1;
		scoreEntry = new ScoreEntry ();

		if(entryName == null)
		{
			// A null name becomes a single space so the Split below has a string to work on.
			entryName = " ";
		}

		// split string into name and additional info.
		entryNameComponents = entryName.Split ('|');

		// Text after the first '|' becomes additional info, so "Ann|EU" gives name "Ann" and info
		// "EU"; anything after a second '|' is dropped.
		scoreEntry.SetName (entryNameComponents [0]);
		scoreEntry.SetAdditionalInfo (entryNameComponents.Length > 1 ? entryNameComponents [1] : "");

		scoreEntry.SetScore (entryScore);
		scoreEntry.SetPositionInOtherLeaderboard (positionInOtherLeaderboard);

		// make sure that a candidate's nickname will not collide with entries present...
		isNameDuplicated = false;
		// Duplicate names are checked only when isRankedLastEnsured is set, and a duplicate then
		// rejects the entry with -1.
		for(int i = 0; isRankedLastEnsured && i < mScoreEntries.Count; i ++)
		{
			// are the names of both players the same?
			if(scoreEntry.GetName () == mScoreEntries[i].GetName ())
			{
				isNameDuplicated = true;
			}
		}

		if(! isNameDuplicated)
		{
			// Inserts before the first entry with a strictly lower score among the first
			// maximumNumberOfRankedPositions, so ties go after existing entries. Scores 500 and
			// 300 plus a new 400 give index 1. The list is not trimmed here, so it can grow past
			// the limit.
			for(int i = 0; i < mScoreEntries.Count && i < maximumNumberOfRankedPositions && index < 0; i ++)
			{
				if(entryScore > mScoreEntries[i].GetScore ())
				{
					mScoreEntries.Insert (i, scoreEntry);

					index = i;
				}
			}

			if(index < 0)
			{
				// With no place found, the entry is appended while the list is shorter than the
				// limit. Otherwise, if isRankedLastEnsured is set, it overwrites the last entry so
				// the candidate shows even with a low score.
				if(maximumNumberOfRankedPositions > mScoreEntries.Count)
				{
					mScoreEntries.Add (scoreEntry);

					index = mScoreEntries.Count - 1;
				}
				else if(isRankedLastEnsured)
				{
					mScoreEntries[mScoreEntries.Count - 1] = scoreEntry;

					index = mScoreEntries.Count - 1;
				}
			}
		}

		return (index);
	}

	// Check if a score is rankeable in arcade table.
	public bool IsRankeableInArcadeTable (int score)
	{
		bool isRankeable;

		isRankeable = false;
		// Needs a strictly higher score than one of the first MAXIMUM_SCORE_ENTRY_NUMBER entries.
		// An empty table gives false, whereas TryToAddEntryAndGetIndex would append.
		for(int i = 0; !isRankeable && i < mScoreEntries.Count && i < MAXIMUM_SCORE_ENTRY_NUMBER; i ++)
		{
			// score rankeable?
			if (score > mScoreEntries [i].GetScore ())
			{
				isRankeable = true;
			}
		}

		return (isRankeable);
	}

	// Getter of the score to be ranked.
	public int GetArcadeScoreToBeRanked ()
	{
		return (mArcadeScoreToBeRanked);
	}

	// Saver of the score to be ranked.
	public void SaveArcadeScoreToBeRanked (int score)
	{
		// These arcade fields are only stored for callers to carry between steps; nothing else in
		// this class reads them.
		mArcadeScoreToBeRanked = score;

		return;
	}
	
	// Getter of the index score to be ranked.
	public int GetArcadeIndexToBeRanked ()
	{
		return (mArcadeIndexToBeRanked);
	}
	
	// Saver of the index of the score to be ranked.
	public void SaveArcadeIndexToBeRanked (int score)
	{
		mArcadeIndexToBeRanked = score;
		
		return;
	}

	// Getter of the arcade just ranked status.
	public bool GetArcadeJustRanked ()
	{
		return (mArcadeIsJustRanked);
	}

	// Setter of the arcade just ranked status.
	public void SetArcadeJustRanked (bool isJustRanked)
	{
		mArcadeIsJustRanked = isJustRanked;

		return;
	}

	// Launch randomized sign.
	public bool LaunchSwitchAndGetResult ()
	{
		// asymmetrical behaviour for immediate toggling and offline toggling.
		mRandomSwitch = mIsSwitchNew ? DateTime.Now.Second % 2 != 0 : ! mRandomSwitch;

		// disable immediate toggling flag.
		mIsSwitchNew = false;

		// The first call takes the parity of the current second; each later call returns the
		// opposite of the previous result, so results alternate.
		return (mRandomSwitch);
	}

	// Clear collection of score entries.
	public void ClearScoreEntries ()
	{
		mScoreEntries.Clear ();

		return;
	}

	// Import a score entry collection from the configuration manager, or some other external source.
	// NOTE: content must come coherently ordered.
	public int ImportScoreEntriesAndReturnPlayerIndex (bool isSimulated = false)
	{
		int playerIndex;

		// initialize player index.
		playerIndex = -1;

		// should data be simulated?
		if(isSimulated)
		{
			// clear existing collection of score entries.
			ClearScoreEntries ();

			// Rebuilds the table from the ten configuration slots, storing each slot index as its
			// position in the other leaderboard. Slots are re-sorted by score on insertion, and
			// names containing '|' are split as in TryToAddEntryAndGetIndex.
			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (0),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (0), 0,false, MAXIMUM_SCORE_ENTRY_NUMBER);
			
			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (1),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (1), 1, false, MAXIMUM_SCORE_ENTRY_NUMBER);
			
			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (2),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (2), 2, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (3),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (3), 3, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (4),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (4), 4, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (5),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (5), 5, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (6),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (6), 6, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (7),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (7), 7, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (8),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (8), 8, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			TryToAddEntryAndGetIndex (Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableName (9),
				Singleton <ConfigurationManager>.GetInstance ().GetArcadeTableScore (9), 9, false, MAXIMUM_SCORE_ENTRY_NUMBER);

			// The simulated path returns this fixed value instead of a searched index.
			playerIndex = 0x7f;

		}
		else
		{
			// The search runs only for a valid local nickname and stops at the first entry with
			// that name; otherwise playerIndex stays -1.
			if (! Singleton<PlayerManager>.GetInstance ().IsLocalPlayerNicknameInvalid ())
			{

				// Search if the arcade table already has some of this users' saved highscores
				for (int i = 0 
					; playerIndex < 0 && i < mScoreEntries.Count 
					; i ++)
				{
					// find player index.
					if (mScoreEntries [i].mName == Singleton<PlayerManager>.GetInstance ().GetLocalPlayerNickname ())
					{
						playerIndex = i;
					}
				}
			}

			// If there is a high score entry at the player name 
			if (playerIndex >= MAXIMUM_SCORE_ENTRY_NUMBER)
			{
				// set name.
				mScoreEntries[MAXIMUM_SCORE_ENTRY_NUMBER-1].mName = mScoreEntries[playerIndex].mName == PlayerManager.NICKNAME_INVALID ? 
					Singleton<TextManager>.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS)
					: mScoreEntries[playerIndex].mName;
				
				// set score.
				mScoreEntries[MAXIMUM_SCORE_ENTRY_NUMBER-1].mScore = mScoreEntries[playerIndex].mScore;
			}
		}

		// When the player's entry lies beyond the first ten, its name and score were copied into
		// the tenth slot, with an invalid nickname shown as the localized anonymous text. The
		// returned index still points at the original position.
		return playerIndex;
	}

	public string GetRegionLabel (ScoreManager.RegionType regionType)
	{
		// initialize value.
		string regionLabel = "";
		
		// which option?
		switch (regionType) 
		{
		case RegionType.REGION_TYPE_WORLD:
			regionLabel = "Global";
			break;
			
		case RegionType.REGION_TYPE_EUROPE:
			regionLabel = "LEADERBOARD_EUROPE";
			break;
			
		case RegionType.REGION_TYPE_ASIA:
			regionLabel = "LEADERBOARD_ASIA";
			break;
			
		case RegionType.REGION_TYPE_NORTH_AMERICA:
			regionLabel = "LEADERBOARD_NORTH_AMERICA";
			break;
			
		case RegionType.REGION_TYPE_SOUTH_AMERICA:
			regionLabel = "LEADERBOARD_SOUTH_AMERICA";
			break;
			
		case RegionType.REGION_TYPE_OCEANIA:
			regionLabel = "LEADERBOARD_OCEANIA";
			break;
			
		case RegionType.REGION_TYPE_AFRICA:
			regionLabel = "LEADERBOARD_AFRICA";
			break;
		case RegionType.REGION_TYPE_ANTARCTICA:
			regionLabel = "LEADERBOARD_ANTARCTICA";
			break;
		}
		
		return (regionLabel);
	}

	/// <summary>
	/// Updates the score values.
	/// Call this method when the/a special mode is activated.
	///  e.g KidMode
	/// </summary>
	/// <param name="IsValueDecreased">If set to <c>true</c> score value is decreased.</param>
	public void UpdateScoreValues(bool IsValueDecreased)
	{

		// Kid mode halves the base, giving 100 instead of 200.
		DEFAULT_HIT_SCORE = IsValueDecreased ? 100 : DEFAULT_HIT_SCORE_INVARIABLE;
		MINIMUM_HIT_SCORE = DEFAULT_HIT_SCORE / 4;
		// Integer division throughout: base 200 gives 150, 100 and 50 for these three, and 50 for
		// MINIMUM_HIT_SCORE above.
		DEFAULT_HIT_SCORE_3_4 = DEFAULT_HIT_SCORE * 3 / 4;
		DEFAULT_HIT_SCORE_1_2 = DEFAULT_HIT_SCORE / 2;
		DEFAULT_HIT_SCORE_1_4 = DEFAULT_HIT_SCORE / 4;
		// The suffixes name steps, not fractions, since _1_10 is 50% of the base. Base 200 runs
		// 100, 110, 120, 130, 140, 152, 164, 176, 188, then 200; base 100 runs 50 through 94, then
		// 100.
		DEFAULT_HIT_SCORE_1_10 = DEFAULT_HIT_SCORE * 50 / 100;
		DEFAULT_HIT_SCORE_2_10 =  DEFAULT_HIT_SCORE * 55 / 100;
		DEFAULT_HIT_SCORE_3_10 = DEFAULT_HIT_SCORE * 60 / 100;
		DEFAULT_HIT_SCORE_4_10 = DEFAULT_HIT_SCORE * 65 / 100;
		DEFAULT_HIT_SCORE_5_10 = DEFAULT_HIT_SCORE * 70 / 100;
		DEFAULT_HIT_SCORE_6_10 = DEFAULT_HIT_SCORE * 76 / 100;
		DEFAULT_HIT_SCORE_7_10 = DEFAULT_HIT_SCORE * 82 / 100;
		DEFAULT_HIT_SCORE_8_10 = DEFAULT_HIT_SCORE * 88 / 100;
		DEFAULT_HIT_SCORE_9_10 = DEFAULT_HIT_SCORE * 94 / 100;
		DEFAULT_HIT_SCORE_9p95_10 = DEFAULT_HIT_SCORE;
	}
}
