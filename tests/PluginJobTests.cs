/*
 * Exercises the plugin API directly, without menus. Every test begins with Recorder.Start, then
 * calls Core, Alerts, Analytics, Inapp, Adskit and GameServices, plus the more-games class at the
 * end. Results are read either from the callbacks the Recorder captured, fetched with Last, or
 * from console text caught by Recorder.Output. Alerts, scores, achievement steps, events and
 * snapshots persist across calls, and those persisted values are what many asserts check. The ids
 * differ per test, so values stored by another test never match them.
 */
using System;
using System.Collections.Generic;
using AndroidPlugin;
using UnityEngine;
using Xunit;
using static AndroidPlugin.GameServices.Achievements;

#pragma warning disable CS0618
public class PluginJobTests
{
	[Fact]
	public void InitializeCreatesOneReceiverThatForwardsCallbacks()
	{
		// Start installs first, then a second Initialize installs second. Only one MonoBehaviour
		// exists afterwards, and only the newest handler receives callbacks.
		Recorder first = Recorder.Start();
		Recorder second = new Recorder();
		Core.Initialize(second);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>());
		// The string argument "3" reaches the handler as the int 3.
		Recorder.Send("Adskit_onInterstitialAdLoaded", "3");
		Assert.Empty(first.Calls);
		Assert.Equal(3, second.Last("InterstitialLoaded")[0]);
	}

	[Fact]
	public void DeviceFactsComeFromTheDeviceSide()
	{
		Recorder.Start();
		// Every device check reads false here, and the debug flags are off.
		Assert.False(Core.IsLexibox() || Core.IsFunTab2() || Core.IsGoogleTV() || Core.IsAmazon() || Core.HasFacebookApp() || Core.UseNearby);
		Assert.False(Core.getVerbose() || Core.getDebug() || Core.getThrowError());
		// dpi scales by ScreenDensity: dpi(2.5) divided by ScreenDensity gives back 2.5.
		Assert.Equal(2.5f, Core.dpi(2.5f) / Core.ScreenDensity);
		// The locale is language and country joined by an underscore.
		Assert.Equal(Core.getLanguage() + "_" + Core.getCountry(), Core.getLocale());
		Assert.True(Core.getLibBuildDate() > 20000101);
		Assert.Equal(Environment.MachineName, Core.deviceUniqueIdentifier);
	}

	[Fact]
	public void DeviceActionsReachTheDevice()
	{
		Recorder.Start();
		string output = Recorder.Output(() =>
		{
			Core.share("msg", "subject", "title", "url");
			Core.ShowToast("hello");
			Core.email("a@b", "s", "b");
			Core.showBrowser("http://x");
			// Only share, toast and email are matched in the output; the other calls just must not
			// throw. Share prints as 'title' (subject): message url.
			Core.showGooglePlayGamePage();
			Core.SetFullScreenAsync();
		});
		Assert.Contains("share 'title' (subject): msg url", output);
		Assert.Contains("toast: hello", output);
		Assert.Contains("email to a@b", output);
	}

	[Fact]
	public void AlertsAreKeptAndLoadedBack()
	{
		Recorder recorder = Recorder.Start();
		Alerts.clear();
		// currentTimeMillis is Unix milliseconds within the last second.
		long now = Alerts.currentTimeMillis();
		Assert.InRange(now, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - 1000, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		// Adds an alert one minute ahead. load does not return the stored list; it delivers it
		// through Core_onAlertsLoaded.
		Alerts.add(now + 60000, "title", "content", "page");
		Alerts.load();
		Alerts.Alert alert = Assert.Single((List<Alerts.Alert>)recorder.Last("AlertsLoaded")[0]);
		Assert.Equal((now + 60000, "title", "content", "page"), (alert.time, alert.title, alert.content, alert.trackPage));
		// clear empties storage, so the next load hands back an empty list.
		Alerts.clear();
		Alerts.load();
		Assert.Empty((List<Alerts.Alert>)recorder.Last("AlertsLoaded")[0]);
	}

	[Fact]
	public void AnalyticsTracksPagesAndStats()
	{
		Recorder.Start();
		string output = Recorder.Output(() =>
		{
			// Both tracking calls return true. Stats and dimensions print as index = value.
			Assert.True(Analytics.track("home/start"));
			Assert.True(Analytics.trackAndDispatch("home/back"));
			Analytics.trackStat(1, "a");
			Analytics.trackDim(2, "b");
		});
		Assert.Contains("track home/start", output);
		Assert.Contains("stat 1 = a", output);
		Assert.Contains("dimension 2 = b", output);
	}

	[Fact]
	public void BillingAnswersUnpaid()
	{
		Recorder recorder = Recorder.Start();
		// Even with a fake item registered, the purchase ends in PurchaseNOK and restore reports
		// an empty order. Billing support is reported as the string yes.
		Inapp.addFakeItem("remove_ads", "0.99");
		Inapp.requestBillingSupported();
		Inapp.requestPurchase("remove_ads");
		Inapp.requestRestoreTransactions();
		Assert.Equal("yes", recorder.Last("BillingSupported")[0]);
		Assert.Equal("remove_ads", recorder.Last("PurchaseNOK")[0]);
		Assert.NotNull(recorder.Last("EmptyOrder"));
		Assert.Null(recorder.Last("PurchaseOK"));
	}

	[Fact]
	public void AdsKeepEachIndexState()
	{
		Recorder recorder = Recorder.Start();
		// Views from earlier tests stay registered, so the next index is counted rather than
		// assumed, and the first view added below gets index banner.
		int banner = CountViews();
		// A position can combine flags, or a view can take x and y directly.
		Adskit.addAdView("top", Adskit.AdProvider.DEBUG, Adskit.AdType.SQUARE, Adskit.AdPos.TOP | Adskit.AdPos.CENTER_HORIZONTAL);
		Adskit.addAdView("free", Adskit.AdProvider.DEBUG, Adskit.AdType.BANNER, 10, 20);
		Adskit.setKeywords(banner, new[] { "a", "b" });
		Assert.Contains("banner " + banner + " shown", Recorder.Output(() => Adskit.showAds(banner)));
		Adskit.moveAds(banner, Adskit.AdPos.BOTTOM);
		Adskit.hideAds(banner);
		Adskit.requeryAds(banner);
		Adskit.UseHeader = true;
		Adskit.UseExpand = false;
		// The three expand settings read back exactly what was set.
		Adskit.ExpandColor = 0xFF102030;
		Assert.True(Adskit.UseHeader);
		Assert.False(Adskit.UseExpand);
		Assert.Equal(0xFF102030, Adskit.ExpandColor);
		Adskit.setupVideo("app", "zone");
		// Counted after setupVideo, so the video added next has this index.
		int video = CountVideos();
		Adskit.addVideo("rewarded");
		// A video is unloaded until preloaded, and showing it unloads it again.
		Assert.False(Adskit.isVideoLoaded(video));
		Adskit.preloadVideo(video);
		Assert.True(Adskit.isVideoLoaded(video));
		Assert.Equal(video, recorder.Last("VideoLoaded")[0]);
		Adskit.showVideo(video);
		Assert.False(Adskit.isVideoLoaded(video));
		Adskit.addInterstitialAd("inter");
		Adskit.setInterstitialKeywords(0, new[] { "c" });
		Adskit.preloadInterstitialAd(0);
		Assert.Contains("interstitial 0 shown", Recorder.Output(() => Adskit.showInterstitialAd(0)));
	}

	/// <summary>
	/// Indexes run densely from 0, and an unregistered index reports width 0. The first index with
	/// width 0 is therefore the count.
	/// </summary>
	static int CountViews() { int n = 0; while (Adskit.getAdWidth(n) != 0) n++; return n; }
	/// <summary>
	/// Preloads each index in turn, and the first one that stays unloaded is past the end. Loaded
	/// ones are shown so they end unloaded again. With two videos, 0 and 1 load, 2 does not, and
	/// the result is 2.
	/// </summary>
	static int CountVideos() { int n = 0; while (true) { Adskit.preloadVideo(n); if (!Adskit.isVideoLoaded(n)) return n; Adskit.showVideo(n); n++; } }

	[Fact]
	public void SignInIsLocal()
	{
		Recorder recorder = Recorder.Start();
		// Starts from signed out. signIn reports success through the SignedIn callback.
		GameServices.signOut();
		Assert.False(GameServices.isSignedIn());
		GameServices.signIn();
		Assert.True(GameServices.isSignedIn());
		Assert.NotNull(recorder.Last("SignedIn"));
		GameServices.signOut();
		Assert.False(GameServices.isSignedIn());
	}

	[Fact]
	public void LeaderboardKeepsTheBestScoreAndLoadsIt()
	{
		Recorder recorder = Recorder.Start();
		// A score above int range is kept, and the later, lower 20 does not replace it. The
		// player-centred load reports status 0 and one entry marked mine, displayed as 5000000000.
		GameServices.Leaderboards.submitScore("board_job9", 5000000000L);
		GameServices.Leaderboards.submitScore("board_job9", 20);
		GameServices.Leaderboards.showAll();
		GameServices.Leaderboards.show("board_job9");
		GameServices.Leaderboards.loadPlayerCenteredScores("board_job9", GameServices.Leaderboards.TimeSpan.TIME_SPAN_ALL_TIME, GameServices.Leaderboards.Collection.COLLECTION_PUBLIC, 10);
		object[] loaded = recorder.Last("ScoresLoaded");
		Assert.Equal(0, loaded[0]);
		GameServices.Leaderboards.Score score = Assert.Single((List<GameServices.Leaderboards.Score>)loaded[1]);
		Assert.Equal("5000000000", score.displayScore);
		Assert.True(score.mine);
	}

	[Fact]
	public void AchievementsUnlockIncrementAndLoad()
	{
		Recorder recorder = Recorder.Start();
		GameServices.Achievements.unlock("ach_job10");
		// Increments add up: 2 then 3 leaves 5 current steps on an incremental achievement.
		GameServices.Achievements.increment("steps_job10", 2);
		GameServices.Achievements.increment("steps_job10", 3);
		GameServices.Achievements.show();
		GameServices.Achievements.load();
		// The list is the second callback argument, after the status code.
		List<Achievement> list = (List<Achievement>)recorder.Last("AchievementsLoaded")[1];
		Assert.Equal(Achievement.State.STATE_UNLOCKED, list.Find(a => a.id == "ach_job10").state);
		Achievement steps = list.Find(a => a.id == "steps_job10");
		Assert.Equal((Achievement.Type.TYPE_INCREMENTAL, 5), (steps.type, steps.currentSteps));
	}

	[Fact]
	public void QuestsLoadWithTheirSelectors()
	{
		Recorder recorder = Recorder.Start();
		Assert.Equal(8, GameServices.Quests.Select.SELECT_ALL_QUESTS.Length);
		// show prints the selector values comma-joined in array order.
		Assert.Contains("show quests 3,4,101,102,5,6,2,1", Recorder.Output(() => GameServices.Quests.show(GameServices.Quests.Select.SELECT_ALL_QUESTS)));
		GameServices.Quests.claim("q", "m");
		GameServices.Quests.load(new[] { GameServices.Quests.Select.SELECT_OPEN });
		// Loading open quests after a claim reports status 0 and an empty list.
		Assert.Equal(0, recorder.Last("QuestsLoaded")[0]);
		Assert.Empty((System.Collections.IList)recorder.Last("QuestsLoaded")[1]);
	}

	[Fact]
	public void NearbyStateFollowsAdvertisingAndDiscovery()
	{
		Recorder recorder = Recorder.Start();
		// Each start call sets state and reports it through NearbyStatus; discovery replaces
		// advertising. sendMessage prints the payload length.
		GameServices.Nearby.startAdvertising();
		Assert.Equal(GameServices.Nearby.Status.STATE_ADVERTISING, GameServices.Nearby.state);
		Assert.Equal(GameServices.Nearby.Status.STATE_ADVERTISING, recorder.Last("NearbyStatus")[0]);
		GameServices.Nearby.startDiscovery();
		Assert.Equal(GameServices.Nearby.Status.STATE_DISCOVERING, GameServices.Nearby.state);
		GameServices.Nearby.ping();
		Assert.Contains("nearby message of 3 bytes", Recorder.Output(() => GameServices.Nearby.sendMessage(new byte[3])));
	}

	[Fact]
	public void EventsCountAndLoadById()
	{
		Recorder recorder = Recorder.Start();
		// Increments for one id add up: 2 + 5 = 7. loadByIds returns only that id, while
		// load(false) returns every event, here at least the two ids used.
		GameServices.Events.increment("ev_job13", 2);
		GameServices.Events.increment("ev_job13", 5);
		GameServices.Events.increment("other_job13", 1);
		GameServices.Events.loadByIds(true, new[] { "ev_job13" });
		GameServices.Events.Event ev = Assert.Single((List<GameServices.Events.Event>)recorder.Last("QuestEventResult")[1]);
		Assert.Equal(("ev_job13", 7L), (ev.id, ev.value));
		GameServices.Events.load(false);
		Assert.True(((List<GameServices.Events.Event>)recorder.Last("QuestEventResult")[1]).Count >= 2);
	}

	[Fact]
	public void SavedGamesRoundTrip()
	{
		Recorder recorder = Recorder.Start();
		// Opening an unknown snapshot loads null. commitAndClose takes no name, yet reopening
		// save_job14 returns its bytes.
		GameServices.Snapshots.open("save_job14");
		Assert.Null(recorder.Last("SnapshotLoaded")[0]);
		GameServices.Snapshots.commitAndClose(1000, "progress", null, new byte[] { 1, 2 });
		GameServices.Snapshots.open("save_job14");
		Assert.Equal(new byte[] { 1, 2 }, recorder.Last("SnapshotLoaded")[0]);
		GameServices.Snapshots.select("Saves", true, false);
		// App state slot 2 round-trips too: load reports status 0, key 2 and the bytes.
		GameServices.AppState.updateImmediate(2, new byte[] { 9 });
		GameServices.AppState.load(2);
		Assert.Equal(new object[] { 0, 2, new byte[] { 9 } }, recorder.Last("StateLoaded"));
	}

	[Fact]
	public void RequestsOpenTheirScreens()
	{
		Recorder.Start();
		string output = Recorder.Output(() =>
		{
			// Only the message text is matched; the type, payload and 24 are not checked.
			GameServices.Requests.showSend(GameServices.Requests.Type.TYPE_GIFT, new byte[] { 1 }, 24, null, "a gift");
			GameServices.Requests.showInbox();
		});
		Assert.Contains("send request: a gift", output);
		Assert.Contains("requests inbox", output);
	}

	[Fact]
	public void MoreGamesAndRatingScreens()
	{
		Recorder.Start();
		string output = Recorder.Output(() =>
		{
			Zalrivia.showMoreGames();
			Zalrivia.showOtherGames();
			Zalrivia.showNews();
			Zalrivia.sendAppOfTheDay();
			Zalrivia.logAppOfDayClick("7");
			Zalrivia.showAbout("About", "<p/>");
			Zalrivia.showAsk4Rate();
			Zalrivia.startAsk4Rate();
		});
		// Only fragments are matched, so extra text around each printed line is allowed.
		foreach (string line in new[] { "more games", "other games", "news", "app of the day requested", "click 7", "about: About", "rating prompt" })
			Assert.Contains(line, output);
	}
}
