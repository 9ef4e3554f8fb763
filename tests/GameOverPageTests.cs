/*
 * Tests for the game-over page, loaded as "JSPage". Each test opens it the way Open does, presses
 * buttons through Do and then checks texts, which objects are active, the saved PlayerPrefs and
 * the lines printed to the captured console. They cover the new-best badge that appears after a
 * delay, the two routes back to the game page with the score kept, refilling the ad counter on
 * restart, the social button chosen by language, and which saved keys MyClass.Delletableprefs
 * keeps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverPageTests : Play
{
	static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

	// The game-over page as Controller.LoadJSP opens it.
	static void Open(int score)
	{
		// Cleared before every open, not just once in Play's constructor, so a second Open in the
		// same test starts from the same flag.
		FirstPageEvents.IsNotFirstTime = false;
		Player.Open();
		JSPEvents.score = score;
		Engine.Load("JSPage");
		// One frame lets the loaded page set itself up before the test reads it.
		Engine.Frame();
	}

	[Fact]
	public void ShowsScoresNewBestOnceAndReportsTheBest()
	{
		PlayerPrefs.SetInt("BestScore", 420);
		JSPEvents.IsSuperBestScore = true;
		Open(420);
		Player.Run(0.4f);
		// A fresh prefs file has no ResurgenceCount, yet the page shows "*5".
		Assert.Equal(("420", "420", "*5"), (Text("Score"), Text("BestScore"), Text("ResurgenceCount")));
		Assert.False(Active("NewBestScoreImage"));
		// With no saved "rtc" key, the rate button is shown instead of the watch-ads button. The
		// later tests save rtc as 1 to reach watchads.
		Assert.True(Active("rtc") && !Active("watchads"));
		Assert.Contains("[sdk] ReportScore 420", Printed.ToString());
		Player.Run(0.2f);
		// The badge is hidden at 0.4 s and shown by 0.6 s, so it appears between the two.
		Assert.True(Active("NewBestScoreImage"));
		// A second open with the same score must not show the badge again, even after a full
		// second.
		Open(420);
		Player.Run(1);
		Assert.False(Active("NewBestScoreImage"));
	}

	[Fact]
	public void RateToContinueGoesBackWithTheScoreKept()
	{
		Open(300);
		Do("click rtc");
		Assert.Equal(("GamePage", "300"), (Engine.level, Text("ScoreText")));
		// Rating saves rtc as 1, the value that switches later pages to the ad button.
		Assert.Equal(1, PlayerPrefs.GetInt("rtc"));
		Assert.Contains("[sdk] Comment", Printed.ToString());
	}

	[Fact]
	public void WatchingAnAdCountsDownAndGoesBackWithTheScoreKept()
	{
		PlayerPrefs.SetInt("rtc", 1);
		PlayerPrefs.SetInt("ResurgenceCount", 1);
		Open(300);
		Do("click watchads");
		Assert.Equal(("GamePage", "300"), (Engine.level, Text("ScoreText")));
		Assert.Equal(0, PlayerPrefs.GetInt("ResurgenceCount"));
		Assert.Contains("[sdk] ShowUnityAds", Printed.ToString());
	}

	[Fact]
	public void NoAdsLeftDisablesTheButtonUntilRestartRefillsIt()
	{
		PlayerPrefs.SetInt("rtc", 1);
		PlayerPrefs.SetInt("ResurgenceCount", 0);
		Open(0);
		Assert.False(GameObject.Find("watchads").GetComponent<Button>().interactable);
		Do("click restart");
		// Restart saves ResurgenceCount back up to 5, whatever it was.
		Assert.Equal(("GamePage", 5), (Engine.level, PlayerPrefs.GetInt("ResurgenceCount")));
		Open(0);
		Do("click home");
		Assert.Equal("FirstPage", Engine.level);
	}

	[Theory]
	[InlineData("en-US", "friends", "[sdk] FBLogIn")]
	[InlineData("zh-CN", "tencent", "[sdk] TencentShare 9")]
	public void FriendsLogInOrTencentShareByLanguage(string culture, string button, string call)
	{
		PlayerPrefs.SetInt("BestScore", 9);
		Chinese(culture);
		Open(0);
		// The friends button is active exactly when the culture is not zh-CN.
		Assert.NotEqual(culture == "zh-CN", Active("friends"));
		Do("click " + button);
		Assert.Contains(call, Printed.ToString());
	}

	[Fact]
	public void SessionResetKeepsOnlyTheLastingKeys()
	{
		PlayerPrefs.SetInt("BestScore", 9);
		PlayerPrefs.SetInt("IsSoundOff", 1);
		PlayerPrefs.SetInt("rtc", 1);
		PlayerPrefs.SetInt("ResurgenceCount", 2);
		PlayerPrefs.SetString("Achievement", "Master");
		PlayerPrefs.SetInt("flag", 3);
		PlayerPrefs.SetInt("Score", 5);
		PlayerPrefs.SetString("Name0", "OO");
		PlayerPrefs.SetInt("IsOccupied44", 1);
		// Keeps BestScore, IsSoundOff, rtc, ResurgenceCount, Achievement and flag, and drops
		// Score, the NameN keys and the IsOccupied keys.
		MyClass.Delletableprefs();
		Assert.Equal((9, 1, 1, 2, "Master", 3), (PlayerPrefs.GetInt("BestScore"), PlayerPrefs.GetInt("IsSoundOff"), PlayerPrefs.GetInt("rtc"),
			PlayerPrefs.GetInt("ResurgenceCount"), PlayerPrefs.GetString("Achievement"), PlayerPrefs.GetInt("flag")));
		Assert.False(PlayerPrefs.HasKey("Score") || PlayerPrefs.HasKey("Name0") || PlayerPrefs.HasKey("IsOccupied44"));
		PlayerPrefs.DeleteAll();
		MyClass.Delletableprefs();
		// On empty prefs, ResurgenceCount is written as 5 while flag stays absent.
		Assert.Equal((5, false), (PlayerPrefs.GetInt("ResurgenceCount"), PlayerPrefs.HasKey("flag")));
	}
}
