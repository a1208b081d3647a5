// Stand-ins for the outside services: Google Analytics, the ads handler, the rating and more-games
// plug-ins and the house-ads JSON reader. Each only reports what it is asked to do.
using System;

public class GoogleAnalyticsV4
{
	public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
	public void LogScreen(string title) { Console.WriteLine("[analytics] screen " + title); }
	public void LogEvent(string category, string action, string label, long value) { Console.WriteLine($"[analytics] event {category} {action} {label} {value}"); }
}

public class AdsHandler
{
	public static AdsHandler Instance = new AdsHandler();
	public void LoadAd() { Console.WriteLine("[ads] interstitial shown"); }
}

namespace WelbeVel.Rateme
{
	public class RatemeHandler
	{
		public static RatemeHandler Instance = new RatemeHandler();
		public void SecureShowNow() { Console.WriteLine("[rateme] rating prompt shown"); }
	}
}

namespace WelbeVel.Common
{
	public class MoreGamesManager
	{
		public static MoreGamesManager Instance = new MoreGamesManager();
		public void Show() { Console.WriteLine("[moregames] shown"); }
	}
}

namespace AdWhirl.Scripts.MiniJSON
{
	// BannerItem imports this namespace and uses nothing from it.
	internal static class Unused { }
}
