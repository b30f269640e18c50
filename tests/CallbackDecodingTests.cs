/*
 * Checks how AndroidPlugin decodes the encoded payload strings that device callbacks carry, each
 * built with up.Core.Payload field by field. Recorder.Start gives a recorder, and Recorder.Send
 * delivers a callback name with its payload. recorder.Last returns the arguments of the latest
 * handler call under a short event name, or null when there was none. The tests cover saved
 * states, achievements, quests, events, requests, scores, alerts, plain decimal arguments, a
 * failing parse reported in PlayerLoop.Errors, and callbacks dropped when no handler is set.
 */
using System;
using System.Collections.Generic;
using AndroidPlugin;
using UnityEngine;
using Xunit;
using static AndroidPlugin.GameServices.Achievements;
using static AndroidPlugin.GameServices.Quests;
using static AndroidPlugin.GameServices.Requests;
using Payload = up.Core.Payload;

public class CallbackDecodingTests
{
	/// <summary>
	/// Appends one quest in the order the decoder reads it: the quest's strings, an int 2, its
	/// state, the ending-soon flag and three longs (the third must come back as acceptedTimeStamp).
	/// The milestone follows with its id, event id, state, target 10, current 4 and a one-byte
	/// array.
	/// </summary>
	static Payload QuestData(Payload p, string id)
	{
		return p.Str(id).Str("name").Str("desc").Int(2).Int((int)Quest.State.STATE_ACCEPTED).Bool(true).Long(1).Long(2).Long(3)
			.Str("m1").Str("ev").Int((int)Milestone.State.STATE_CLAIMED).Long(10).Long(4).Bytes(new byte[] { 7 });
	}

	static Payload Request(Payload p, string id)
	{
		// One request: status, type, id, two longs, an empty data array (expected back as null)
		// and the mine flag.
		return p.Int((int)Status.STATUS_ACCEPTED).Int((int)GameServices.Requests.Type.TYPE_WISH).Str(id).Long(5).Long(6).Bytes(new byte[0]).Bool(true);
	}

	[Fact]
	public void SavedStatePayloadsDecodeWithEmptyArraysAsNull()
	{
		Recorder recorder = Recorder.Start();
		// Empty byte arrays must decode to null and non-empty ones to their bytes. 0x1234 must
		// come back as 4660.
		Recorder.Send("GameServices_onStateConflict", new Payload().Int(3).Str("v2").Bytes(new byte[] { 1, 2 }).Bytes(new byte[0]).ToString());
		Assert.Equal(new object[] { 3, "v2", new byte[] { 1, 2 }, null }, recorder.Last("StateConflict"));
		Recorder.Send("GameServices_onStateLoaded", new Payload().Int(-1).Int(0x1234).Bytes(new byte[0]).ToString());
		Assert.Equal(new object[] { -1, 4660, null }, recorder.Last("StateLoaded"));
		Recorder.Send("GameServices_onSnapshotLoaded", new Payload().Bytes(new byte[0]).ToString());
		Assert.Null(recorder.Last("SnapshotLoaded")[0]);
		Recorder.Send("GameServices_onNearbyMessage", new Payload().Bytes(new byte[] { 4 }).ToString());
		Assert.Equal(new byte[] { 4 }, recorder.Last("NearbyMessage")[0]);
	}

	[Fact]
	public void AchievementStepsAreReadOnlyForIncrementalOnes()
	{
		Recorder recorder = Recorder.Start();
		// With a count of 2, "a" has type 0 and state 1 and no step fields, so the next string
		// starts "b". "b" has type 1 and state 2, followed by total 10 and current 4.
		string payload = new Payload().Int(0).Int(2)
			.Str("a").Str("A").Str("first").Int(0).Int(1)
			.Str("b").Str("B").Str("second").Int(1).Int(2).Int(10).Int(4).ToString();
		Recorder.Send("GameServices_onAchievementsLoaded", payload);
		List<Achievement> list = (List<Achievement>)recorder.Last("AchievementsLoaded")[1];
		Assert.Equal((Achievement.State.STATE_REVEALED, 0, 0), (list[0].state, list[0].totalSteps, list[0].currentSteps));
		Assert.Equal((Achievement.State.STATE_HIDDEN, 10, 4), (list[1].state, list[1].totalSteps, list[1].currentSteps));
		// A count of -1 must give an empty list.
		Recorder.Send("GameServices_onAchievementsLoaded", new Payload().Int(0).Int(-1).ToString());
		Assert.Empty((List<Achievement>)recorder.Last("AchievementsLoaded")[1]);
	}

	[Fact]
	public void QuestPayloadsCarryTheirMilestone()
	{
		Recorder recorder = Recorder.Start();
		Recorder.Send("GameServices_onQuestCompleted", QuestData(new Payload(), "q1").ToString());
		Quest quest = (Quest)recorder.Last("QuestCompleted")[0];
		Assert.Equal(("q1", Quest.State.STATE_ACCEPTED, true, 3L), (quest.id, quest.state, quest.isEndingSoon, quest.acceptedTimeStamp));
		Assert.Equal(("m1", 10L, 4L, Milestone.State.STATE_CLAIMED), (quest.currentMilestone.milestoneId, quest.currentMilestone.targetProgress, quest.currentMilestone.currentProgress, quest.currentMilestone.state));
		// A status of 5 and a count of 2, then two quests back to back. The second one is read
		// correctly only if the first quest's milestone bytes were consumed in full.
		Recorder.Send("GameServices_onQuestsLoaded", QuestData(QuestData(new Payload().Int(5).Int(2), "q2"), "q3").ToString());
		Assert.Equal(5, recorder.Last("QuestsLoaded")[0]);
		Assert.Equal("q3", ((List<Quest>)recorder.Last("QuestsLoaded")[1])[1].id);
		// 8589934593 is 2^33 + 1, beyond int range, so it checks that the event value is read as a
		// full 64-bit long.
		Recorder.Send("GameServices_onQuestEventResult", new Payload().Int(1).Str("e").Str("E").Str("d").Long(8589934593L).ToString());
		Assert.Equal(8589934593L, ((List<GameServices.Events.Event>)recorder.Last("QuestEventResult")[1])[0].value);
	}

	[Fact]
	public void RequestScoreAndAlertListsUseTheirOwnCountWidths()
	{
		Recorder recorder = Recorder.Start();
		Recorder.Send("GameServices_onRequestReceived", Request(new Payload(), "r1").ToString());
		GameRequest request = (GameRequest)recorder.Last("RequestReceived")[0];
		Assert.Equal(("r1", Status.STATUS_ACCEPTED, null, true), (request.requestId, request.status, request.data, request.mine));
		// Request lists carry a short count, score lists an int status followed by a short count,
		// and alert lists an int count.
		Recorder.Send("GameServices_onRequestUpdated", Request(Request(new Payload().Short(2), "r2"), "r3").ToString());
		Assert.Equal("r3", ((List<GameRequest>)recorder.Last("RequestUpdated")[0])[1].requestId);
		// Same field order as up.GameServices.leaderboards_loadPlayerCenteredScores writes; the
		// test expects displayScore "900", scoreTag "tag", timestamp 42 and mine false.
		string score = new Payload().Int(0).Short(1).Str("1").Str("900").Str("me").Str("").Str("").Str("tag").Long(42).Bool(false).ToString();
		Recorder.Send("GameServices_onLeaderboardsScoresLoaded", score);
		GameServices.Leaderboards.Score loaded = ((List<GameServices.Leaderboards.Score>)recorder.Last("ScoresLoaded")[1])[0];
		Assert.Equal(("900", "tag", 42L, false), (loaded.displayScore, loaded.scoreTag, loaded.timestampMillis, loaded.mine));
		// A negative time must survive, and unlike byte arrays an empty string stays "".
		Recorder.Send("Core_onAlertsLoaded", new Payload().Int(1).Long(-1).Str("t").Str("").Str("p").ToString());
		Alerts.Alert alert = ((List<Alerts.Alert>)recorder.Last("AlertsLoaded")[0])[0];
		Assert.Equal((-1L, "t", "", "p"), (alert.time, alert.title, alert.content, alert.trackPage));
	}

	[Fact]
	public void DecimalArgumentsAreParsedAndOthersFail()
	{
		Recorder recorder = Recorder.Start();
		Recorder.Send("GameServices_onRequestSent", "-2");
		Assert.Equal(-2, recorder.Last("RequestSent")[0]);
		Recorder.Send("GameServices_onNearbyStatusChanged", "77");
		// Any int casts to the enum, so 77 comes back as a Nearby.Status whether or not it names a
		// member.
		Assert.Equal((GameServices.Nearby.Status)77, recorder.Last("NearbyStatus")[0]);
		// "two" must raise a single FormatException in PlayerLoop.Errors and record no VideoLoaded
		// call.
		Recorder.Send("Adskit_onVideoLoaded", "two");
		Assert.IsType<FormatException>(Assert.Single(PlayerLoop.Errors));
		Assert.Null(recorder.Last("VideoLoaded"));
	}

	[Fact]
	public void CallbacksWithoutAHandlerAreDropped()
	{
		Recorder recorder = Recorder.Start();
		// With the handler cleared, both callbacks are expected to vanish without a recorded call
		// or an error.
		PrivateHandlerField(null);
		Recorder.Send("Inapp_onItemPurchaseOK", "x");
		Recorder.Send("GameServices_onSnapshotLoaded", new Payload().Bytes(new byte[] { 1 }).ToString());
		Assert.Empty(recorder.Calls);
		Assert.Empty(PlayerLoop.Errors);
	}

	/// <summary>
	/// Sets the static "handler" field of AndroidPlugin.PrivateHandler through reflection, finding
	/// the type by name in Core's assembly. Null clears it.
	/// </summary>
	static void PrivateHandlerField(AndroidPlugin.EventHandler value)
	{
		typeof(Core).Assembly.GetType("AndroidPlugin.PrivateHandler").GetField("handler").SetValue(null, value);
	}
}
