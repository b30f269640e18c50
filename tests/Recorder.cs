/*
 * Captures plugin callbacks for the tests. Start resets the player loop and registers a new
 * Recorder with Core.Initialize. From then on, every overridden callback appends a short name and
 * its arguments to Calls, and tests read the newest entry for a name with Last. Send posts a
 * string message to the AndroidEventHandler object, and Output swaps the console writer to capture
 * printed lines. The assembly attribute turns off parallel runs, because the player loop, the
 * console and the registered handler are shared by every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AndroidPlugin;
using UnityEngine;
using static AndroidPlugin.GameServices.Achievements;
using static AndroidPlugin.GameServices.Quests;
using static AndroidPlugin.GameServices.Requests;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Records every plugin callback it receives, by name, with its decoded arguments.</summary>
class Recorder : AndroidPlugin.EventHandler
{
	/// <summary>
	/// Entries stay in arrival order, keyed by the short labels the overrides use rather than the
	/// callback method names.
	/// </summary>
	public readonly List<(string name, object[] args)> Calls = new List<(string, object[])>();
	/// <summary>
	/// Searches from the end, so repeated callbacks give the newest arguments. With no match
	/// FindLast yields the default tuple, whose args is null, and tests assert that to show a
	/// callback never came.
	/// </summary>
	public object[] Last(string name) { return Calls.FindLast(c => c.name == name).args; }
	void Add(string name, params object[] args) { Calls.Add((name, args)); }

	public static Recorder Start()
	{
		// Reset runs before the handler is installed, so the new Recorder starts from a cleared
		// player loop.
		PlayerLoop.Reset();
		Recorder recorder = new Recorder();
		Core.Initialize(recorder);
		return recorder;
	}

	/// <summary>
	/// Finds the receiver by object name, so Start (or Core.Initialize) must have run first.
	/// </summary>
	public static void Send(string method, string arg) { GameObject.Find("AndroidEventHandler").SendMessage(method, arg); }

	public static string Output(Action action)
	{
		TextWriter original = Console.Out;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		// finally restores the console even when the action throws, so later output is not
		// swallowed.
		try { action(); } finally { Console.SetOut(original); }
		return writer.ToString();
	}

	public override void Zalrivia_AppOfTheDayReady(string key) { Add("AppOfTheDay", key); }
	public override void Inapp_onBillingSupported(string yesNo) { Add("BillingSupported", yesNo); }
	public override void Inapp_onEmptyOrder() { Add("EmptyOrder"); }
	public override void Inapp_onItemPurchaseOK(string itemId) { Add("PurchaseOK", itemId); }
	public override void Inapp_onItemPurchaseNOK(string itemId) { Add("PurchaseNOK", itemId); }
	public override void Adskit_onInterstitialAdLoaded(int index) { Add("InterstitialLoaded", index); }
	public override void Adskit_onVideoLoaded(int index) { Add("VideoLoaded", index); }
	public override void GameServices_onSignInSucceeded() { Add("SignedIn"); }
	public override void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData) { Add("StateConflict", stateKey, resolvedVersion, localData, serverData); }
	public override void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) { Add("StateLoaded", statusCode, stateKey, data); }
	public override void GameServices_onAchievementsLoaded(int statusCode, List<Achievement> data) { Add("AchievementsLoaded", statusCode, data); }
	public override void GameServices_onQuestCompleted(Quest quest) { Add("QuestCompleted", quest); }
	public override void GameServices_onQuestEventResult(int statusCode, List<GameServices.Events.Event> data) { Add("QuestEventResult", statusCode, data); }
	public override void GameServices_onQuestsLoaded(int statusCode, List<Quest> data) { Add("QuestsLoaded", statusCode, data); }
	public override void GameServices_onSnapshotLoaded(byte[] data) { Add("SnapshotLoaded", data); }
	public override void GameServices_onRequestReceived(GameRequest request) { Add("RequestReceived", request); }
	public override void GameServices_onRequestSent(int result) { Add("RequestSent", result); }
	public override void GameServices_onRequestUpdated(List<GameRequest> requests) { Add("RequestUpdated", requests); }
	public override void GameServices_onLeaderboardsScoresLoaded(int statusCode, List<AndroidPlugin.GameServices.Leaderboards.Score> scores) { Add("ScoresLoaded", statusCode, scores); }
	public override void Core_onAlertsLoaded(List<Alerts.Alert> alerts) { Add("AlertsLoaded", alerts); }
	public override void GameServices_onNearbyMessage(byte[] data) { Add("NearbyMessage", data); }
	public override void GameServices_onNearbyStatusChanged(GameServices.Nearby.Status status) { Add("NearbyStatus", status); }
}
