// Stand-ins for the two ad SDKs (ConsoliAds, and the one behind AdController), which can't be had
// here: no ad is shown, and each call prints one line saying what was asked.
using System;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();

	public void ShowAd(int sceneIndex)
	{
		Console.WriteLine("ad: show ad " + sceneIndex);
	}

	public void showAdmobBanner()
	{
		Console.WriteLine("ad: show banner");
	}

	public void hideAdmobBanner()
	{
		Console.WriteLine("ad: hide banner");
	}
}

public static class AdController
{
	public const string TYPE_DISPLAY = "display";

	public static void destroyAd()
	{
		Console.WriteLine("ad: destroy ad");
	}

	public static void initAdWithSectionId(string sectionId, string adType)
	{
		Console.WriteLine("ad: init " + adType + " ad for section " + sectionId);
	}

	public static void loadAd()
	{
		Console.WriteLine("ad: load ad");
	}
}
