/*
 * ScoreEntry is a leaderboard row with name, additional info, score and a position in another
 * leaderboard, read and written through paired getters and setters.
 */
using UnityEngine;

public class ScoreEntry {
	public string mName;
	public string mAdditionalInfo;
	public int mScore;
	public int mPositionInOtherLeaderboard;

	/// <summary>
	/// mPositionInOtherLeaderboard is not set here, so it starts at the int default of 0.
	/// </summary>
	public ScoreEntry() {
		mName = string.Empty;
		mAdditionalInfo = string.Empty;
		mScore = 0;
	}

	public int GetPositionInOtherLeaderboard() {
		return mPositionInOtherLeaderboard;
	}

	public void SetPositionInOtherLeaderboard(int positionInOtherLeaderboard) {
		mPositionInOtherLeaderboard = positionInOtherLeaderboard;
	}

	public int GetScore() {
		return mScore;
	}

	public void SetScore(int newScore) {
		mScore = newScore;
	}

	public string GetName() {
		return mName;
	}

	public void SetName(string newName) {
		mName = newName;
	}

	public string GetAdditionalInfo() {
		return mAdditionalInfo;
	}

	public void SetAdditionalInfo(string newAdditionalInfo) {
		mAdditionalInfo = newAdditionalInfo;
	}
}
