// Stand-in for the game services (sign-in, leaderboard, achievements): signed out. It logs what it
// was asked and keeps it, so that a run or a test can read it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayGameServicesHandler
{
	public static readonly PlayGameServicesHandler Instance = new PlayGameServicesHandler();

	public readonly List<int> scores = new List<int>();
	public readonly List<int> achievements = new List<int>();

	/// <summary>The callback, if any, hears that the score was not posted.</summary>
	public void PushScoreToLeaderBoard(int score, Action<bool> callback)
	{
		scores.Add(score);
		Debug.Log("Game services, signed out: score " + score + " not posted");
		if (callback != null)
		{
			callback(false);
		}
	}

	public void UnlockAchievement(int index)
	{
		achievements.Add(index);
		Debug.Log("Game services, signed out: achievement " + index + " not unlocked");
	}
}
