/*
 * Runs the per-question answer countdown and, every frame while it runs, writes a falling score
 * prize to the shared ScoreManager, plus a falling number of answer choices in kid mode. Start
 * adds the lead-in phases of three other controls to the answering time, so the countdown covers
 * them as well. The prize comes from the fraction of answering time left, mapped through ten bands
 * of ScoreManager constants. Callers start and stop it with SetPaused, restart it with ResetTime,
 * and read the outcome through IsTimeOver and GetSecondsUsed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageTimerControl : MonoBehaviour
{
	/// <summary>
	/// Base answering time in seconds. Kid mode adds EXTRA_SECONDS_DURATION on top, and the
	/// WithoutExtraTime getters take that extra off again, so the prize and choice scales are
	/// measured against this base.
	/// </summary>
	private const float DEFAULT_SECONDS_DURATION = 20.0f;
	private const float EXTRA_SECONDS_DURATION = 20.0f;
	
	// Use this for initialization
	void Start ()
	{
        // The ScoreManager singleton is shared, so the full prize and four choices are set here,
        // before the first Update, to replace any values already held there.
        Singleton<ScoreManager>.GetInstance().SetCurrentScorePrize(Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE);
        Singleton<ScoreManager>.GetInstance().SetCurrentNumberOfChoices(4);
        mSecondsDuration = DEFAULT_SECONDS_DURATION + (Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled() ? EXTRA_SECONDS_DURATION : 0.0f);
        // Copied before the lead-in seconds are added, so this holds answering time only and
        // GetSecondsMaximum reports just that.
        mUnalteredSecondsDuration = mSecondsDuration;
        transform.GetComponentInChildren<Text>().text = string.Empty;
		CleanLabel();
        // The three lead-in durations are added after the copy above, so mSecondsLeft also counts
        // down through those phases.
        mSecondsDuration += PlayerLeadershipControl.COUNTDOWN_SECONDS_DURATION + BumperControl.BUMPER_SECONDS_DURATION + PlayerHintControl.PLAYER_HINT_SECONDS_DURATION;
        mMasterSecondsDuration = mSecondsDuration;
        mSecondsLeft = mSecondsDuration;
        // Keeps the current play flag, which is false by default so the timer starts stopped, and
        // passes false so the spinning child's state is left alone.
        SetPaused(!mIsPlaying, false);
	}

    // Update is called once per frame
	void Update ()
	{
        if (mIsPlaying && mSecondsLeft > 0.0f)
        {
            float oldSecondsLeft = mSecondsLeft;
            int secondsLeftInt = (int)mSecondsLeft;
            // Unscaled time keeps the countdown running when Time.timeScale is changed.
            mSecondsLeft -= Time.unscaledDeltaTime;
            // The timer ends when it crosses below one second rather than at zero: for example,
            // 1.03 dropping to 0.98 pauses the spinner and the timer and sets zero. The shown
            // number goes straight from 1 to 0, and IsTimeOver turns true.
            if (mSecondsLeft < 1.0f && oldSecondsLeft >= 1.0f)
            {
                transform.GetChild(0).GetComponent<AnimationSpinning>().SetPaused(true);
                SetPaused(true);
                mSecondsLeft = 0;
            }
            mSecondsLeft = Mathf.Clamp(mSecondsLeft, 0.0f, mSecondsDuration); // Not smaller than zero or bigger than desired duration
            int newSecondsLeftInt = (int)mSecondsLeft;
            // A tick plays once each time the truncated second changes to a value from 5 down to
            // 1. For example, 5.02 dropping to 4.98 changes 5 to 4 and plays one tick.
            if (newSecondsLeftInt != secondsLeftInt && newSecondsLeftInt < 6 && newSecondsLeftInt > 0)
            {
                Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_TICK_1);
            }
            // The value is truncated, so 4.98 shows as 4, and it includes the lead-in seconds
            // still remaining.
            transform.GetComponentInChildren<Text>().text = newSecondsLeftInt.ToString();
            Transform labelPercentageLeftObject = transform.Find("TextPercentageLeft");
            if (labelPercentageLeftObject != null && labelPercentageLeftObject.GetComponent<Text>() != null)
            {
                // One second is subtracted from both sides because the timer stops at one second,
                // so reaching that point gives 0. In kid mode both getters drop the extra 20
                // seconds. At the start this gives exactly 1. Over the last 20 real seconds the
                // numerator is negative, so the value clamps to 0.
                float percentageLeft = Mathf.Clamp01((GetSecondsLeftWithoutExtraTime() - 1.0f) / (GetSecondsDurationWithoutExtraTime() - 1.0f));
                string newLabel = string.Empty;
                int currentScorePrize = 0;
                // From 0.995 up the prize is the full hit score. Each band below is a linear blend
                // between its lower and upper constants, truncated to int. For example, 0.85 gives
                // 8_10 + 0.5 × (9_10 − 8_10).
                if (percentageLeft >= 0.995f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE;
                }
                else if (percentageLeft >= 0.9f)
                {
                    // The top band is 0.095 wide rather than 0.1 because it ends at 0.995, where
                    // the full-score case takes over.
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_9_10 + (int)(((percentageLeft - 0.9f) / 0.095f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_9p95_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_9_10));
                }
                else if (percentageLeft >= 0.8f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_8_10 + (int)(((percentageLeft - 0.8f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_9_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_8_10));
                }
                else if (percentageLeft >= 0.7f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_7_10 + (int)(((percentageLeft - 0.7f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_8_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_7_10));
                }
                else if (percentageLeft >= 0.6f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_6_10 + (int)(((percentageLeft - 0.6f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_7_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_6_10));
                }
                else if (percentageLeft >= 0.5f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_5_10 + (int)(((percentageLeft - 0.5f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_6_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_5_10));
                }
                else if (percentageLeft >= 0.4f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_4_10 + (int)(((percentageLeft - 0.4f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_5_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_4_10));
                }
                else if (percentageLeft >= 0.3f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_3_10 + (int)(((percentageLeft - 0.3f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_4_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_3_10));
                }
                else if (percentageLeft >= 0.2f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_2_10 + (int)(((percentageLeft - 0.2f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_3_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_2_10));
                }
                else if (percentageLeft >= 0.1f)
                {
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_1_10 + (int)(((percentageLeft - 0.1f) / 0.1f) * (Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_2_10 - Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_1_10));
                }
                else
                {
                    // Below 0.1 the prize stays flat at the lowest constant and is not
                    // interpolated down to zero.
                    currentScorePrize = Singleton<ScoreManager>.GetInstance().DEFAULT_HIT_SCORE_1_10;
                }

                int currentNumberOfChoices = 4;
                if (Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled())
                {
                    // With 20 seconds added to both the numerator and the denominator, the choice
                    // count falls more slowly than the prize fraction. The ceiling keeps 4 while
                    // the ratio is above 0.75 and 3 while it is above 0.5. For example, a ratio of
                    // 0.6 gives ceil(2.4) = 3. As the kid-mode extra runs out, the ratio keeps
                    // falling, and the clamp holds the count at 2.
                    currentNumberOfChoices = Mathf.Clamp(Mathf.CeilToInt(4.0f * (DEFAULT_SECONDS_DURATION + GetSecondsLeftWithoutExtraTime() - 1.0f) / (DEFAULT_SECONDS_DURATION + GetSecondsDurationWithoutExtraTime() - 1.0f)), 2, 4); // We check where we should round up to two by calculating the usual percentage for default seconds duration (and 1 extra that substracts to the seconds left to keep the floor - we prefer keep it the higher count, 
                }

                // The choices and the prize are written every frame, so the ScoreManager always
                // holds the values for the present moment of the countdown.
                Singleton<ScoreManager>.GetInstance().SetCurrentNumberOfChoices(currentNumberOfChoices);
                
                Singleton<ScoreManager>.GetInstance().SetCurrentScorePrize(currentScorePrize);

                newLabel = currentScorePrize.ToString();
                
                // Once the seconds reach zero, the label shows a single space instead of the
                // prize.
                labelPercentageLeftObject.GetComponent<Text>().text = (mSecondsLeft > 0.0f ? mLabelPrefix + newLabel + mLabelSuffix : " ");
            }
        }
	}

    /// <summary>
    /// Only mIsPlaying controls whether Update counts down. The spinning child at index 0 follows
    /// the same state unless isChildPaused is false.
    /// </summary>
    public void SetPaused(bool isPaused, bool isChildPaused = true)
    {
        mIsPlaying = !isPaused;
        if (isChildPaused)
        {
            transform.GetChild(0).GetComponent<AnimationSpinning>().SetPaused(isPaused);
        }
    }

    /// <summary>
    /// Used time is the countdown duration plus the answering time, minus the seconds left, clamped
    /// to 0..mUnalteredSecondsDuration. While lead-in time remains, the result stays at 0. Once the
    /// timer reaches zero, it is the full answering time.
    /// </summary>
    public float GetSecondsUsed()
    {
        return Mathf.Clamp(PlayerLeadershipControl.COUNTDOWN_SECONDS_DURATION + mUnalteredSecondsDuration - mSecondsLeft, 0.0f, mUnalteredSecondsDuration); 
        // PlayerLeadershipControl.COUNTDOWN_SECONDS_DURATION is included because it's sum from the image timer "3, 2, 1" numbers
    }

    public float GetSecondsMaximum()
    {
        return mUnalteredSecondsDuration; 
    }

    public float GetSecondsDurationWithoutExtraTime()
    {
        // Only the kid-mode extra is removed, so the lead-in seconds stay part of this duration.
        return mSecondsDuration - (Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled() ? EXTRA_SECONDS_DURATION : 0.0f);
    }

    public float GetSecondsLeftWithoutExtraTime()
    {
        // Can go as low as −EXTRA_SECONDS_DURATION in kid mode, because mSecondsLeft itself stops
        // at 0.
        return mSecondsLeft - (Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled() ? EXTRA_SECONDS_DURATION : 0.0f);
    }

    /// <summary>
    /// Restores the full duration, lead-in included, but leaves mIsPlaying and the spinner as they
    /// are. A stopped timer stays stopped until SetPaused(false) is called.
    /// </summary>
    public void ResetTime()
    {
        mSecondsDuration = mMasterSecondsDuration;
        mSecondsLeft = mSecondsDuration;
        transform.GetComponentInChildren<Text>().text = " ";
        CleanLabel();
    }

    public bool IsTimeOver()
    {
        // Turns true only after Update zeroes mSecondsLeft at the one-second crossing, or if the
        // seconds are otherwise at zero.
        return mSecondsLeft <= 0.0f;
    }

    public void SetLabelPrefix(string labelPrefix)
    {
        mLabelPrefix = labelPrefix;
    }

    public void SetLabelSuffix(string labelSuffix)
    {
        mLabelSuffix = labelSuffix;
    }

    public void SetLabel99p5AndGreater(string label99p5AndGreater)
    {
        mLabel99p5AndGreater = label99p5AndGreater;
    }

    public void SetLabel90AndGreater(string label90AndGreater)
    {
        mLabel90AndGreater = label90AndGreater;
    }

    public void SetLabel80AndGreater(string label80AndGreater)
    {
        mLabel80AndGreater = label80AndGreater;
    }

    public void SetLabel70AndGreater(string label70AndGreater)
    {
        mLabel70AndGreater = label70AndGreater;
    }

    public void SetLabel60AndGreater(string label60AndGreater)
    {
        mLabel60AndGreater = label60AndGreater;
    }

    public void SetLabel50AndGreater(string label50AndGreater)
    {
        mLabel50AndGreater = label50AndGreater;
    }

    public void SetLabel40AndGreater(string label40AndGreater)
    {
        mLabel40AndGreater = label40AndGreater;
    }

    public void SetLabel30AndGreater(string label30AndGreater)
    {
        mLabel30AndGreater = label30AndGreater;
    }

    public void SetLabel20AndGreater(string label20AndGreater)
    {
        mLabel20AndGreater = label20AndGreater;
    }

    public void SetLabel10AndGreater(string label10AndGreater)
    {
        mLabel10AndGreater = label10AndGreater;
    }

    public void SetLabelLessThan10(string labelLessThan10)
    {
        mLabelLessThan10 = labelLessThan10;
    }

    public void CleanLabel()
    {
        // The label is optional: without a child named TextPercentageLeft that has a Text, nothing
        // happens, and Update also skips its prize and choice updates.
        Transform labelPercentageLeftObject = transform.Find("TextPercentageLeft");
        if (labelPercentageLeftObject != null && labelPercentageLeftObject.GetComponent<Text>() != null)
        {
            labelPercentageLeftObject.GetComponent<Text>().text = " ";
        }
    }

    /// <summary>
    /// Answering time plus lead-in, fixed in Start, so that ResetTime can restore it.
    /// </summary>
    private float mMasterSecondsDuration = 1.0f;
    private string mLabelPrefix = string.Empty;
    private string mLabelSuffix = string.Empty;
    private string mLabel99p5AndGreater = string.Empty;
    private string mLabel90AndGreater = string.Empty;
    private string mLabel80AndGreater = string.Empty;
    private string mLabel70AndGreater = string.Empty;
    private string mLabel60AndGreater = string.Empty;
    private string mLabel50AndGreater = string.Empty;
    private string mLabel40AndGreater = string.Empty;
    private string mLabel30AndGreater = string.Empty;
    private string mLabel20AndGreater = string.Empty;
    private string mLabel10AndGreater = string.Empty;
    private string mLabelLessThan10 = string.Empty;

    /// <summary>
    /// Upper bound for the clamp in Update. After Start it equals mMasterSecondsDuration.
    /// </summary>
    private float mSecondsDuration = 1.0f;
    private float mUnalteredSecondsDuration = 1.0f;
    /// <summary>
    /// Only Update's countdown reads this flag. SetPaused writes it, and Update clears it when time
    /// runs out.
    /// </summary>
    private bool mIsPlaying = false;
    private float mSecondsLeft = 0.0f;
}
