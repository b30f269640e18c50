// Stand-in for the device side of up/Zalrivia (more games, news, app of the day, rating prompt):
// prints the screens it would open. The app of the day comes from a server, so none arrives here.
namespace up
{
	public static class Zalrivia
	{
		public static void showAbout(string title, string html) { Core.Print("about: " + title); }
		public static void showMoreGames() { Core.Print("more games"); }
		public static void showOtherGames() { Core.Print("other games"); }
		public static void showNews() { Core.Print("news"); }
		public static void sendAppOfTheDay() { Core.Print("app of the day requested (no server here)"); }
		public static void logAppOfDayClick(string idstr) { Core.Print("app of the day click " + idstr); }
		public static void showAsk4Rate() { Core.Print("rating prompt"); }
		public static void startAsk4Rate() { Core.Print("rating prompt started"); }
	}
}
