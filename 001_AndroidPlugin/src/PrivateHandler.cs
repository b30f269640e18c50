/*
 * Receives plugin events as one string per call and turns each into a call on the shared
 * EventHandler. Each method logs its argument when Core.DEBUG is set, then does one of three
 * things with it: forwards it unchanged, parses it with int.Parse, or Base64-decodes it through
 * RawStreamReader and reads typed fields in a fixed order. Decoding runs before the handler check,
 * so a malformed payload throws even when no handler is set, while int.Parse runs only once a
 * handler exists. The field order in each method must match how the sender encoded that payload.
 */
using UnityEngine;
using System.Collections.Generic;
using static AndroidPlugin.GameServices.Achievements;
using System;
using static AndroidPlugin.GameServices.Events;
using static AndroidPlugin.GameServices.Quests;
using static AndroidPlugin.Alerts;
using static AndroidPlugin.GameServices.Leaderboards;
using static AndroidPlugin.GameServices.Nearby;
using static AndroidPlugin.GameServices.Requests;

namespace AndroidPlugin
{
	/// <summary>
	/// Holds no instance state; everything goes through the static handler field, so any number of
	/// instances dispatch to the same EventHandler.
	/// </summary>
	internal class PrivateHandler : MonoBehaviour 
	{		
		/// <summary>
		/// Shared target for every event. When it is null, events are still logged and their
		/// payloads still decoded, but nothing is delivered and nothing is kept for later.
		/// </summary>
		public static EventHandler handler;
		
		/// <summary>
		/// The string argument is used only for the debug log; the forwarded callback takes no
		/// arguments.
		/// </summary>
		public void Zalrivia_onAsk4RateClickYes(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Zalrivia_onAsk4RateClickYes : " + param);  

			if (handler != null) 
			{ 
				handler.Zalrivia_onAsk4RateClickYes();
			}
		}
		
		public void Zalrivia_onAsk4RateClickNeverAgain(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Zalrivia_onAsk4RateClickNeverAgain : " + param);  
		
			if (handler != null) 
			{ 
				handler.Zalrivia_onAsk4RateClickNeverAgain();
			}
		}
		
		public void Zalrivia_onAsk4RateClickLater(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Zalrivia_onAsk4RateClickLater : " + param);  
		
			if (handler != null) 
			{ 
				handler.Zalrivia_onAsk4RateClickLater();
			}
		}

		/// <summary>
		/// Unlike the rating callbacks, the raw string is passed through as the key.
		/// </summary>
		public void Zalrivia_AppOfTheDayReady(string param)
		{
			if (Core.DEBUG) Debug.Log(">> Zalrivia_AppOfTheDayReady : " + param);
		
			if (handler != null) 
			{ 
				handler.Zalrivia_AppOfTheDayReady(param);
			}
		}
		
		public void GameServices_onSignInFailed(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onSignInFailed : " + param);  
			
			if (handler != null) 
			{ 
				handler.GameServices_onSignInFailed();
			}
		}
		
		public void GameServices_onSignInSucceeded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onSignInSucceeded : " + param);  
			
			if (handler != null) 
			{ 
				handler.GameServices_onSignInSucceeded();
			}
		}
		
		public void GameServices_onSignInCanceled(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onSignInCanceled : " + param);  
			
			if (handler != null) 
			{ 
				handler.GameServices_onSignInCanceled();
			}
		}
		
		/// <summary>
		/// Payload layout: 4-byte stateKey, length-prefixed UTF-8 resolvedVersion, then the local
		/// and server byte arrays, each with its own 4-byte length.
		/// </summary>
		public void GameServices_onStateConflict(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onStateConflict : " + param);  
			
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				int stateKey = reader.ReadInt32();
				string resolvedVersion = reader.ReadString();
				byte[] localData = reader.ReadByteArray();
				byte[] serverData = reader.ReadByteArray();		
				reader.Close();
				
				if (handler != null) 
				{ 
					handler.GameServices_onStateConflict(stateKey, resolvedVersion, localData, serverData);
				}
			}
		}
		
		public void GameServices_onStateLoaded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onStateLoaded : " + param);  

			// Same framing as the conflict case but starting with a 4-byte status code before the
			// key; an empty data array arrives as null.
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				int statusCode = reader.ReadInt32();
				int stateKey = reader.ReadInt32();
				byte[] data = reader.ReadByteArray();
				reader.Close();
				
				if (handler != null) 
				{ 
					handler.GameServices_onStateLoaded(statusCode, stateKey, data);
				}
			}
		}
		
		public void GameServices_onAchievementsLoaded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onAchievementsLoaded : " + param);

			// The list is built before decoding so that a count of zero or less yields an empty
			// list rather than null.
			List<Achievement> data = new List<Achievement>();;
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// Status code comes first, then the count; for example a payload whose first eight
				// bytes are 0,0,0,0 and 2,0,0,0 gives status 0 and two achievements read back to
				// back.
				int statusCode = reader.ReadInt32();
				int size = reader.ReadInt32();
				for(int i = 0; i < size; i++)
				{
					data.Add(reader.ReadAchievement());
				}
				reader.Close();

				if (handler != null) 
				{ 
					handler.GameServices_onAchievementsLoaded(statusCode, data);
				}	
			}
		}
		
		public void Inapp_onBillingSupported(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Inapp_onBillingSupported : " + param);  
			
			if (handler != null) 
			{ 
				// The raw string, not a parsed boolean, is handed on.
				handler.Inapp_onBillingSupported(param);
			}
		}
		
		public void Inapp_onEmptyOrder(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Inapp_onEmptyOrder : " + param);  
			
			if (handler != null) 
			{ 
				handler.Inapp_onEmptyOrder();
			}
		}
		
		public void Inapp_onItemPurchaseOK(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Inapp_onItemPurchaseOK : " + param);  
			
			if (handler != null) 
			{ 
				// The item id is passed on exactly as received, with no decoding.
				handler.Inapp_onItemPurchaseOK(param);
			}
		}

		public void Inapp_onItemPurchaseNOK(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Inapp_onItemPurchaseNOK : " + param);  
			
			if (handler != null) 
			{ 
				handler.Inapp_onItemPurchaseNOK(param);
			}
		}

		public void Inapp_onItemPurchaseRefunded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Inapp_onPurchaseRefunded : " + param);

			if (handler != null) 
			{ 
				handler.Inapp_onItemPurchaseRefunded(param);
			}
		}
		
		public void Adskit_onInterstitialAdLoaded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onInterstitialAdLoaded : " + param);  
			
			if (handler != null) 
			{ 
				// int.Parse throws FormatException for a non-numeric argument; since it sits
				// inside the null check, that only happens when a handler is set.
				handler.Adskit_onInterstitialAdLoaded(int.Parse(param));
			}
		}

		public void Adskit_onInterstitialAdClosed(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onInterstitialAdClosed : " + param); 
			
			if (handler != null) 
			{ 
				handler.Adskit_onInterstitialAdClosed(int.Parse(param));
			}
		}
		
		public void Adskit_onVideoLoaded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onVideoLoaded : " + param);  
			
			if (handler != null) 
			{ 
				handler.Adskit_onVideoLoaded(int.Parse(param));
			}
		}

		public void Adskit_onVideoClosed(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onVideoClosed : " + param); 
			
			if (handler != null) 
			{ 
				handler.Adskit_onVideoClosed(int.Parse(param));
			}
		}

		public void Adskit_onVideoReward(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onVideoReward : " + param); 
			
			if (handler != null) 
			{ 
				handler.Adskit_onVideoReward(int.Parse(param));
			}
		}

		public void Adskit_onVideoAdFailedToLoad(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onVideoAdFailedToLoad : " + param); 
			
			if (handler != null) 
			{ 
				handler.Adskit_onVideoAdFailedToLoad(int.Parse(param));
			}
		}

		public void Adskit_onVideoAdLeftApplication(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onVideoAdLeftApplication : " + param); 
			
			if (handler != null) 
			{ 
				handler.Adskit_onVideoAdLeftApplication(int.Parse(param));
			}
		}

		public void Adskit_onVideoAdOpened(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onVideoAdOpened : " + param); 
			
			if (handler != null) 
			{ 
				handler.Adskit_onVideoAdOpened(int.Parse(param));
			}
		}

		public void Adskit_onVideoStarted(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Adskit_onVideoStarted : " + param); 
			
			if (handler != null) 
			{ 
				handler.Adskit_onVideoStarted(int.Parse(param));
			}
		}
		
		public void Core_onAlertsLoaded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> Core_onAlertsLoaded : " + param);
			
			List<Alert> data = new List<Alert>();;
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// This payload has no status code: it begins directly with the 4-byte alert count.
				int size = reader.ReadInt32();
				for(int i = 0; i < size; i++)
				{
					data.Add(reader.ReadAlert());
				}
				reader.Close();
	
				if (handler != null) 
				{ 
					handler.Core_onAlertsLoaded(data);
				}	
			}
		}
		
		public void GameServices_onQuestEventResult(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onQuestEventResult : " + param);

			List<GameServices.Events.Event> data = new List<GameServices.Events.Event>();;
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// The status is fixed at 0 and not read; the payload starts with the 4-byte event
				// count.
				int statusCode = 0;
				int size = reader.ReadInt32();
				for(int i = 0; i < size; i++)
				{
					data.Add(reader.ReadEvent());
				}
				reader.Close();

				if (handler != null) 
				{ 
					handler.GameServices_onQuestEventResult(statusCode, data);
				}	
			}
		}
		
		public void GameServices_onQuestCompleted(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onQuestCompleted : " + param);

			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// Exactly one quest is decoded; any bytes after it are left unread.
				Quest data = reader.ReadQuest();
				reader.Close();

				if (handler != null) 
				{ 
					handler.GameServices_onQuestCompleted(data);
				}
			}
		}

		public void GameServices_onQuestsClicked(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onQuestsClicked : " + param);

			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// Same single-quest layout as the completion event.
				Quest data = reader.ReadQuest();
				reader.Close();

				if (handler != null) 
				{ 
					handler.GameServices_onQuestsClicked(data);
				}
			}
		}

		public void GameServices_onQuestsLoaded(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onQuestsLoaded : " + param);

			List<Quest> data = new List<Quest>();;
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				int statusCode = reader.ReadInt32();
				int size = reader.ReadInt32();
				for(int i = 0; i < size; i++)
				{
					data.Add(reader.ReadQuest());
				}
				reader.Close();

				if (handler != null) 
				{ 
					handler.GameServices_onQuestsLoaded(statusCode, data);
				}	
			}
		}
		
		public void GameServices_onSnapshotLoaded(string param) 
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onSnapshotLoaded : " + param);  
		
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// The payload holds one length-prefixed byte array; an empty one reaches the
				// handler as null.
				byte[] data = reader.ReadByteArray();
				reader.Close();

				if (handler != null) 
				{ 
					handler.GameServices_onSnapshotLoaded(data);
				}
			}
		}
		
		public void GameServices_onRequestRemoved(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onRequestRemoved : " + param);

			if (handler != null) 
			{ 
				// The request id arrives as the plain string, with no Base64 decoding.
				handler.GameServices_onRequestRemoved(param);
			}			
		}

		public void GameServices_onRequestReceived(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onRequestReceived : " + param);

			using (RawStreamReader reader = new RawStreamReader(param))
			{
				GameRequest data = reader.ReadGameRequest();
				reader.Close();

				if (handler != null) 
				{ 
					handler.GameServices_onRequestReceived(data);
				}
			}
		}
		
		public void GameServices_onRequestSent(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onRequestSent : " + param);

			if (handler != null) 
			{ 
				// The result code is the decimal text of the argument.
				handler.GameServices_onRequestSent(int.Parse(param));
			}
		}

		public void GameServices_onRequestUpdated(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onRequestUpdated : " + param);
			List<GameRequest> data = new List<GameRequest>();;
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// The count here is 2 bytes wide, not 4: bytes 3,0 mean three requests. A count of
				// zero or less leaves the list empty.
				int size = reader.ReadInt16();
				for(int i = 0; i < size; i++)
				{
					data.Add(reader.ReadGameRequest());
				}
			}
			// Delivery happens after the reader is disposed, since the list already holds the
			// decoded requests.
			if (handler != null) 
			{ 
				handler.GameServices_onRequestUpdated(data);
			}
		}
		
		public void GameServices_onLeaderboardsScoresLoaded(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onLeaderboardsScoresLoaded : " + param);

			List<Score> data = new List<Score>();;
			using (RawStreamReader reader = new RawStreamReader(param))
			{
				int statusCode = reader.ReadInt32();
				// A 4-byte status code is followed by a 2-byte score count, so the first six bytes
				// frame the list.
				int size = reader.ReadInt16();
				for(int i = 0; i < size; i++)
				{
					data.Add(reader.ReadScore());
				}

				if (handler != null) 
				{ 
					handler.GameServices_onLeaderboardsScoresLoaded(statusCode, data);
				}
			}
		}

		public void GameServices_onNearbyMessage(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onNearbyMessage : " + param);

			using (RawStreamReader reader = new RawStreamReader(param))
			{
				// The array is passed on as decoded; an empty message arrives as null.
				byte[] data = reader.ReadByteArray();
				if (handler != null) 
				{ 
					handler.GameServices_onNearbyMessage(data);
				}
			}
		}

		public void GameServices_onNearbyStatusChanged(string param)
		{
			if (Core.DEBUG) Debug.Log(">> GameServices_onNearbyStatusChanged : " + param);

			if (handler != null) 
			{ 
				// The argument is decimal text whose integer value is cast straight to Status.
				handler.GameServices_onNearbyStatusChanged((GameServices.Nearby.Status)int.Parse(param));
			}
		}
	}
}
