/*
 * Runs one pass through the Android plugin: registers a receiver whose overrides print three
 * callbacks, then prints device facts, an analytics result and the sign-in state, requests a
 * purchase and loads a video.
 */
using System;
using AndroidPlugin;
using UnityEngine;

/// <summary>The plugin's round trips: a receiver, device facts, analytics, sign-in and an unpaid purchase.</summary>
static class PluginExample
{
	class Receiver : AndroidPlugin.EventHandler
	{
		public override void GameServices_onSignInSucceeded() { Console.WriteLine("callback: signed in"); }
		public override void Inapp_onItemPurchaseNOK(string itemId) { Console.WriteLine("callback: " + itemId + " not purchased"); }
		public override void Adskit_onVideoLoaded(int index) { Console.WriteLine("callback: video " + index + " loaded"); }
	}

	public static void Run()
	{
		// Initialize comes first so the receiver is in place before any call below that may call
		// back.
		Core.Initialize(new Receiver());
		Console.WriteLine("locale " + Core.getLocale() + ", package " + Core.PackageName + ", Amazon " + Core.IsAmazon());
		Console.WriteLine("track home: " + Analytics.track("home"));
		GameServices.signIn();
		Console.WriteLine("signed in: " + GameServices.isSignedIn());
		Inapp.requestPurchase("remove_ads");
		Adskit.addVideo("rewarded");
		Adskit.preloadVideo(0);
		Console.WriteLine("video loaded: " + Adskit.isVideoLoaded(0));
	}
}
