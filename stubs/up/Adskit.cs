// Stand-in for the device side of up/Adskit, the ad service: no ad is fetched or shown; each
// index keeps its state (banner views added, shown or hidden, interstitials and videos added and
// preloaded), and a preloaded video is loaded and calls back Adskit_onVideoLoaded.
using System.Collections.Generic;

namespace up
{
	/// <summary>
	/// Keeps ad state in memory, indexed by the order in which things were added, and fetches or
	/// shows no ads. Banner views hold their shown flag, alignment and keywords. Interstitials and
	/// videos record which indices are preloaded, and showing one uses up its preload. Preloading a
	/// video also calls back Adskit_onVideoLoaded with the index.
	/// </summary>
	public static class Adskit
	{
		internal sealed class View { public string id; public int type, align; public bool shown; public string keywords; }

		internal static readonly List<View> Views = new List<View>();
		internal static readonly List<string> Interstitials = new List<string>();
		internal static readonly HashSet<int> InterstitialsLoaded = new HashSet<int>();
		internal static readonly List<string> Videos = new List<string>();
		internal static readonly HashSet<int> VideosLoaded = new HashSet<int>();
		static bool _useHeader, _useExpand;
		static int _expandColor;

		static View At(int index) { return index >= 0 && index < Views.Count ? Views[index] : null; }

		/// <summary>Standard sizes of the ad types BANNER, SQUARE, LEADERBOARD, LARGEBANNER, SMARTBANNER.</summary>
		static readonly int[,] Sizes = { { 0, 0 }, { 320, 50 }, { 300, 250 }, { 728, 90 }, { 320, 100 }, { 320, 50 } };

		public static int getAdWidth(int index) { View v = At(index); return v == null ? 0 : Sizes[v.type, 0]; }
		public static int getAdHeight(int index) { View v = At(index); return v == null ? 0 : Sizes[v.type, 1]; }

		public static void addAdView(string pID, int provider, int type, int align) { Views.Add(new View { id = pID, type = type, align = align }); }
		public static void addAdView(string pID, int provider, int type, int x, int y) { Views.Add(new View { id = pID, type = type }); }
		public static void setKeywords(int index, string keywords) { View v = At(index); if (v != null) v.keywords = keywords; }
		public static void setInterstitialKeywords(int index, string keywords) { }

		public static void showAds(int index)
		{
			View v = At(index);
			if (v == null) return;
			v.shown = true;
			Core.Print("banner " + index + " shown");
		}

		public static void hideAds(int index) { View v = At(index); if (v != null) v.shown = false; }
		public static void moveAds(int index, int align) { View v = At(index); if (v != null) v.align = align; }
		public static void requeryAds(int index) { }

		public static void addInterstitialAd(string adUnitId) { Interstitials.Add(adUnitId); }
		public static void preloadInterstitialAd(int index) { if (index < Interstitials.Count) InterstitialsLoaded.Add(index); }

		public static void showInterstitialAd(int index)
		{
			if (InterstitialsLoaded.Remove(index)) Core.Print("interstitial " + index + " shown");
		}

		public static bool getUseHeader() { return _useHeader; }
		public static void setUseHeader(bool value) { _useHeader = value; }
		public static bool getUseExpand() { return _useExpand; }
		public static void setUseExpand(bool value) { _useExpand = value; }
		public static int getExpandColor() { return _expandColor; }
		public static void setExpandColor(int value) { _expandColor = value; }

		public static void setupVideo(string appId, string zoneId) { Core.Print("video network " + appId + "/" + zoneId); }
		public static void addVideo(string adUnitID) { Videos.Add(adUnitID); }

		public static void preloadVideo(int index)
		{
			if (index >= Videos.Count) return;
			VideosLoaded.Add(index);
			Core.Callback("Adskit_onVideoLoaded", index.ToString());
		}

		public static void showVideo(int index)
		{
			if (VideosLoaded.Remove(index)) Core.Print("video " + index + " shown");
		}

		public static bool isVideoLoaded(int index) { return VideosLoaded.Contains(index); }
	}
}
