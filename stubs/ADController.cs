// Stand-in for ADController, the game's wrapper over its ad services. No ad service is reached: each call prints
// one line that names the ad that would show.
using System;

public class ADController
{
	public static ADController instance = new ADController ();

	public void ShowAdMob ()
	{
		Console.WriteLine ("[an AdMob interstitial would show]");
	}

	public void ShowUnityAd ()
	{
		Console.WriteLine ("[a Unity Ads video would show]");
	}
}
