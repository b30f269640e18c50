// Stand-in for the device side of up/Analytics: prints what it tracks.
namespace up
{
	public static class Analytics
	{
		public static bool track(string page) { Core.Print("track " + page); return true; }
		public static bool trackAndDispatch(string page) { Core.Print("track and dispatch " + page); return true; }
		public static void trackStat(int index, string value) { Core.Print("stat " + index + " = " + value); }
		public static void trackDim(int index, string value) { Core.Print("dimension " + index + " = " + value); }
	}
}
