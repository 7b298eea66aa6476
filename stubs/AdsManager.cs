// Stand-in for the ads service: shows no ad and gives no reward. It keeps what it was asked, in
// order, so that a run or a test can read it.
using System.Collections.Generic;
using System.Globalization;

public enum ReachedPage
{
	Menu,
	InGame,
	LevelComplete
}

public enum RewardType
{
	Coins
}

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public float levelCompleteAdDelay = 1f;

	public readonly List<string> heard = new List<string>();

	public void SetStatus(ReachedPage page, int index)
	{
		heard.Add("SetStatus " + page);
	}

	public void SetStatusWithDelay(ReachedPage page, float delay, int index)
	{
		heard.Add("SetStatusWithDelay " + page + " " + delay.ToString(CultureInfo.InvariantCulture));
	}

	public void RateGame()
	{
		heard.Add("RateGame");
	}

	public void ShowMoreGames()
	{
		heard.Add("ShowMoreGames");
	}

	public void ShowRewardedVideo(RewardType reward)
	{
		heard.Add("ShowRewardedVideo " + reward);
	}
}
