/*
 * Animates a Slider from 0 towards a maximum over mCycleSeconds with a cubic ease-out, and writes
 * the scaled value as text into the slider's second child. Update works only while the cycle has
 * time left. After that, the bar and text keep whatever AddValue or SetForcedLoadingText last set.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsBarAnimatedControl : MonoBehaviour
{
    // the time in seconds the bar will reach mMaximumValue
    public float mCycleSeconds = 3;

    //the actual UI slider
    public Slider mSlider;

    //mMaximumValue is up to 1.0f (representing 100%)
    private float mMaximumValue = 1.0f;

    //time counter used in Update()
    private float mSecondsPassed = 0.0f;

    //the value representing the stat (ex. 10,000 or 100%)
    public float mValueMultiplier = 100.0f;

     //number of decimals
    public int mValueDecimals = 2;

    //if we have % it must be added to the end of the number
    public string mValueSuffix = "%";

    void Start()
    {
        ResetTimeAndValue();
    }

    void Update()
    {
        // With mCycleSeconds at 0 or below this is never true, and the bar stays at 0.
        if (mSecondsPassed < mCycleSeconds)
        {
            //the time counter used in calculation
            mSecondsPassed += Time.deltaTime;
            //limit it
            mSecondsPassed = Mathf.Clamp(mSecondsPassed, 0.0f, mCycleSeconds);
 
            //the animation formula * calculate the % after applying the formula and clamp it
            float value = mSecondsPassed / mCycleSeconds;
            value = Mathf.Clamp01(value);
            // Cubic ease-out: with 3 seconds and 1.5 passed, t = 0.5 and the bar shows 1 - 0.5^3 =
            // 0.875 of the maximum. The last step snaps exactly to the maximum.
            float valueMapped = (mSecondsPassed >= mCycleSeconds ? mMaximumValue : mMaximumValue * (1.0f - Mathf.Pow((1.0f - value), 3.0f)));
            valueMapped = Mathf.Clamp01(valueMapped);
            mSlider.value = valueMapped;


            //the value in the middle of the Bar (to replace the % default) with 2 decimals by default
            if (mValueDecimals > 0)
            {
                //we have more decimals
                Text textSlider = mSlider.transform.GetChild(1).GetComponent<Text>();
                // Multiplying and dividing by 10^decimals leaves the value unchanged; the "F"
                // format does the rounding, so 0.875 * 100 prints 87.50%.
                float newValue = valueMapped * mValueMultiplier * Mathf.Pow(10.0f, mValueDecimals) / Mathf.Pow(10.0f, mValueDecimals);
                textSlider.text = newValue.ToString("F" + mValueDecimals.ToString()) + mValueSuffix;
            }
            else
            {
                //we don't want any decimals
                Text textSlider = mSlider.transform.GetChild(1).GetComponent<Text>();
                float newValue = valueMapped * mValueMultiplier;
                textSlider.text = newValue.ToString("F0") + mValueSuffix;
            }
        }
    }

    //sets the time and value both back to 0
    public void ResetTimeAndValue()
    {
        mSecondsPassed = 0.0f;
        mSlider.value = 0.0f;
    }


    //sets a value over the actual value of the bar
    public void AddValue(float valueAdded)
    {
        //Increase current value of the bar with new value and clamp it
        mSlider.value = Mathf.Clamp01(mSlider.value + valueAdded);

        //Increase the maximum value to be able to increase with new value 
        mMaximumValue = Mathf.Clamp01(mMaximumValue + valueAdded);
    }

    //sets the text out of the bar value to the parameter value text
    public void SetForcedLoadingText(string loadingText) {
        // While the cycle runs, Update overwrites this text every frame.
        mSlider.transform.GetChild(1).GetComponent<Text>().text = loadingText;
    }

    //sets the new maximum value of the slider for loading
    public void SetMaximumValue(float maximumValue) {
        // A change made after the cycle has ended has no visible effect until ResetTimeAndValue
        // restarts the cycle.
        mMaximumValue = maximumValue;
        //limit it
        mMaximumValue = Mathf.Clamp01(mMaximumValue);
    }
}
