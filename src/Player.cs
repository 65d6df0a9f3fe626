/*
 * Tracks one player's score, hits and per-answer response times, from which it derives average
 * response time and hit rate.
 */
using UnityEngine;

public class Player {
	public int mScore;
	public int mNumberOfHits;
	public System.Collections.Generic.List<float> mResponseTimes;

	public Player() {
		mScore = 0;
		mResponseTimes = new System.Collections.Generic.List<float>(20);
	}

	public int GetScore() {
		return mScore;
	}

	/// <summary>
	/// Every call appends the response time, hit or miss, so the list length is the number of
	/// answers. On a hit, an overwrittenScore of 0 or more replaces the total instead of adding the
	/// ScoreManager prize.
	/// </summary>
	public void AddScore(bool isHit, float responseTime, float maximumResponseTime, int overwrittenScore = -1) {
		if (isHit) {
			int score = 0;
			score = Singleton<ScoreManager>.GetInstance().GetCurrentScorePrize();
			if (overwrittenScore >= 0) {
				mScore = overwrittenScore;
			} else {
				mScore += score;
			}
			mNumberOfHits++;
		}

		mResponseTimes.Add(responseTime); 
	}

	public float GetAverageResponseTime() {
		float averageResponseTime = 0.0f;

		for (int i = 0; i < mResponseTimes.Count; i++) {
			averageResponseTime += mResponseTimes[i];
		}
		
		if (mResponseTimes.Count > 0) {
			averageResponseTime /= mResponseTimes.Count;
		}

		return averageResponseTime;
	}

	/// <summary>
	/// Hits over answers: 3 hits in 4 calls gives 0.75, and no answers gives 0.
	/// </summary>
	public float GetHitRate() {
		float hitRate = 0.0f;

		if (mResponseTimes.Count > 0) {
			hitRate = ((float)mNumberOfHits / (float)mResponseTimes.Count);
		}

		return hitRate;
	}
}
