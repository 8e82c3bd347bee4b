// Stand-in for the ConsoliAds ad network: showing an interstitial prints that one would show.
using UnityEngine;

public class ConsoliAds
{
	static ConsoliAds mInstance;

	public static ConsoliAds Instance
	{
		get
		{
			if (mInstance == null) mInstance = new ConsoliAds();
			return mInstance;
		}
	}

	public void ShowInterstitial(int sceneIndex)
	{
		Debug.Log("ConsoliAds: an interstitial would show (scene " + sceneIndex + ")");
	}
}
