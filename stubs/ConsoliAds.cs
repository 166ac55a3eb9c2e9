// Stand-in for the ConsoliAds ad SDK (an ad service, not rebuilt): it logs what it would show and keeps
// it for the host to print; the store links come from its settings, which the host sets.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();
	public string moreFunURL, rateUsURL;
	public bool bannerShown;
	public readonly List<int> interstitials = new List<int>();

	public void ShowBanner(int sceneIndex)
	{
		bannerShown = true;
		Debug.Log("Ad: banner " + sceneIndex);
	}

	public void HideBanner()
	{
		bannerShown = false;
		Debug.Log("Ad: banner hidden");
	}

	public void ShowInterstitial(int sceneIndex)
	{
		interstitials.Add(sceneIndex);
		Debug.Log("Ad: interstitial " + sceneIndex);
	}

	public string MoreFunURL() { return moreFunURL; }
	public string RateUsURL() { return rateUsURL; }
}
