// Stand-in for the interstitial ad services, which the game reaches by object name: Chartboost on
// "ChartboostPersistentObject" and AppLovin on "ApplovinPersistentObject". No ad is shown: each logs and counts the ads asked for.
using UnityEngine;

public class ChartboostAds : MonoBehaviour
{
	public int asked;

	void ShowChartboostAd()
	{
		asked++;
		Debug.Log("Chartboost ad asked for");
	}
}

public class AppLovinAds : MonoBehaviour
{
	public int asked;

	void ShowAd()
	{
		asked++;
		Debug.Log("AppLovin ad asked for");
	}
}
