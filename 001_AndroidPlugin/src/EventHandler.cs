/*
 * Defines the callback surface for plugin events: every member is a virtual method with an empty
 * body, so a subclass overrides only the events it needs and the rest are ignored. PrivateHandler
 * receives the raw string for each event, turns it into the typed arguments seen here, and calls
 * the matching method on the instance held in PrivateHandler.handler.
 */
using System;
using System.Collections.Generic;
using static AndroidPlugin.GameServices.Achievements;
using static AndroidPlugin.GameServices.Events;
using static AndroidPlugin.GameServices.Quests;
using static AndroidPlugin.Alerts;
using static AndroidPlugin.GameServices.Leaderboards;
using static AndroidPlugin.GameServices.Nearby;
using static AndroidPlugin.GameServices.Requests;

namespace AndroidPlugin
{
	public abstract class EventHandler
	{
		public virtual void Zalrivia_onAsk4RateClickYes() {}
		public virtual void Zalrivia_onAsk4RateClickNeverAgain() {}
		public virtual void Zalrivia_onAsk4RateClickLater() {}

		public virtual void Zalrivia_AppOfTheDayReady(string key) {}
		
		/// <summary>
		/// yesNo is the incoming string forwarded unchanged; nothing parses or checks it before it
		/// arrives.
		/// </summary>
		public virtual void Inapp_onBillingSupported(string yesNo) {}
		public virtual void Inapp_onEmptyOrder() {}
		public virtual void Inapp_onItemPurchaseOK(string itemId) {}
		public virtual void Inapp_onItemPurchaseNOK(string itemId) {}
		public virtual void Inapp_onItemPurchaseRefunded(string itemId) {}
		
		/// <summary>
		/// Each index here comes from int.Parse on the incoming string, so it is whatever integer
		/// the sender wrote.
		/// </summary>
		public virtual void Adskit_onInterstitialAdLoaded(int index) {}
		public virtual void Adskit_onInterstitialAdClosed(int index) {}
		
		public virtual void Adskit_onVideoLoaded(int index) {}
		public virtual void Adskit_onVideoClosed(int index) {}
		public virtual void Adskit_onVideoReward(int index) {}
		public virtual void Adskit_onVideoAdFailedToLoad(int index) {}
		public virtual void Adskit_onVideoAdLeftApplication(int index) {}
		public virtual void Adskit_onVideoAdOpened(int index) {}
		public virtual void Adskit_onVideoStarted(int index) {}
		
		public virtual void GameServices_onSignInFailed() {}
		public virtual void GameServices_onSignInSucceeded() {}
		public virtual void GameServices_onSignInCanceled() {}
		
		/// <summary>
		/// localData and serverData come from RawStreamReader.ReadByteArray, which yields null
		/// rather than an empty array when the encoded length is zero or negative.
		/// </summary>
		public virtual void GameServices_onStateConflict(int stateKey, string resolvedVersion, byte[] localData, byte[] serverData) {}
		public virtual void GameServices_onStateLoaded(int statusCode, int stateKey, byte[] data) {}
		public virtual void GameServices_onAchievementsLoaded(int statusCode, List<Achievement> data) {}
		public virtual void GameServices_onQuestCompleted(Quest quest) {}
		/// <summary>
		/// statusCode is always 0 on this path, because PrivateHandler sets it itself rather than
		/// reading it from the payload.
		/// </summary>
		public virtual void GameServices_onQuestEventResult(int statusCode, List<GameServices.Events.Event> data) {}
		public virtual void GameServices_onQuestsLoaded(int statusCode, List<Quest> data) {}
		public virtual void GameServices_onQuestsClicked(Quest quest) {}
		public virtual void GameServices_onSnapshotLoaded(byte[] data) {}
		public virtual void GameServices_onRequestRemoved(string requestId) {}
		public virtual void GameServices_onRequestReceived(GameRequest request) {}
		public virtual void GameServices_onRequestSent(int result) {}
		public virtual void GameServices_onRequestUpdated(List<GameRequest> requests) {}
		public virtual void GameServices_onLeaderboardsScoresLoaded(int statusCode, List<Score> scores) {} 
		public virtual void Core_onAlertsLoaded(List<Alert> alerts) {} 
		public virtual void GameServices_onNearbyMessage(byte[] data) {} // received message data
		/// <summary>
		/// status is cast from a parsed integer, so values that match no declared member can still
		/// be delivered.
		/// </summary>
		public virtual void GameServices_onNearbyStatusChanged(GameServices.Nearby.Status status) {} // Nearby connectivity status has changed
	}
}
