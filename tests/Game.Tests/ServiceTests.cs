/*
 * Builds a play scene, advances one frame, then drives it either through text commands or by
 * calling service singletons directly, checking what each service leaves behind: saved
 * preferences, the last opened URL, platform scores and achievement progress, and pending Android
 * notifications. Console output is captured by temporarily swapping Console.Out.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// Jobs 11-13: rate us, sign-in with leaderboard and achievements, notifications.
public class ServiceTests
{
	static PlayScene Start()
	{
		PlayScene scene = PlayScene.Build(1);
		Host.Frame();
		return scene;
	}

	static string Printed(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		// The finally block restores the original writer even if the action throws, so later
		// output still reaches the console.
		try { action(); } finally { Console.SetOut(old); }
		return text.ToString();
	}

	[Fact]
	public void RatingThanksAndStoresIt_AndTheStoreAddressOpens()
	{
		PlayScene scene = Start();
		scene.Execute("rate");
		Assert.NotNull(MobileNativeRateUs.Current);
		Assert.Contains("Thank you for rating us!", Printed(() => scene.Execute("answer rated")));
		// A rating is recorded as 99 both in preferences and on the manager.
		Assert.Equal(99, PlayerPrefs.GetInt("rateus"));
		Assert.Equal(99, ZSingleton<ZRateUsMgr>.Instance.isRateUs);

		scene.Execute("rateurl");
		Assert.Equal(ZGameMgr.instance.RATEUS_URL_ANDROID, Application.LastURL);
	}

	[Theory]
	[InlineData("remind")]
	[InlineData("declined")]
	public void OtherAnswersStoreNothing(string answer)
	{
		PlayScene scene = Start();
		scene.Execute("rate");
		Assert.DoesNotContain("Thank you", Printed(() => scene.Execute("answer " + answer)));
		// GetInt returns 0 for a missing key, so this holds whether the answer saved nothing or
		// saved 0.
		Assert.Equal(0, PlayerPrefs.GetInt("rateus"));
		Assert.Null(MobileNativeRateUs.Current);
	}

	[Fact]
	public void AfterSignIn_ScoresAndAchievementsReachThePlatform()
	{
		PlayScene scene = Start();
		ZPlatformCenterMgr platform = ZSingleton<ZPlatformCenterMgr>.Instance;
		platform.PostUnlockAchievement("early");
		platform.PostAchievemenIncremented("early-count", 1, 2);

		scene.Execute("login");
		platform.PostScore(12, "best");
		platform.PostUnlockAchievement("first");
		// A false condition posts nothing, so "not-met" never appears in Progress.
		platform.PostAchievementWithCondition(false, "not-met");
		platform.PostAchievementWithCondition(true, "met");
		platform.PostAchievemenIncremented("half", 1, 2);
		// Progress is steps over total as a percentage: 1 of 2 gives 50, and 3 of 2 is expected to
		// stay at 100.
		platform.PostAchievemenIncremented("over", 3, 2);

		PlayGamesPlatform games = PlayGamesPlatform.Instance;
		Assert.Equal(("best", 12L), Assert.Single(games.Scores));
		Assert.Equal(100, games.Progress["first"]);
		Assert.Equal(100, games.Progress["met"]);
		Assert.Equal(50, games.Progress["half"], 3);
		Assert.Equal(100, games.Progress["over"]);
		Assert.False(games.Progress.ContainsKey("not-met"));
		Assert.False(games.Progress.ContainsKey("early"));
		Assert.False(games.Progress.ContainsKey("early-count"));
		Assert.Contains("best 12", Printed(() => scene.Execute("leaderboard")));
	}

	[Fact]
	public void ANotificationIsScheduledAndCleared()
	{
		Start();
		ZNotificationMgr notifications = ZSingleton<ZNotificationMgr>.Instance;
		notifications.AddNotification("Come back!", 5);
		AndroidJavaClass.Notification pending = Assert.Single(AndroidJavaClass.Pending).Value;
		Assert.Equal("Flippy Bottle Extreme!", pending.Title);
		Assert.Equal("Come back!", pending.Message);
		// The delay is given in minutes and stored in milliseconds, so 5 becomes 300000.
		Assert.Equal(5 * 60000L, pending.Delay);

		notifications.ClearNotifications();
		Assert.Empty(AndroidJavaClass.Pending);
	}
}
