/*
 * Shows a Chartboost interstitial ad at the "AlrovanDefault" location, steered by integer flags in
 * PlayerPrefs. Start sets up the SDK, caches an ad and may launch a retrying coroutine, while
 * OnGUI watches the "Revmob" flag and shows the ad once it is cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RevMobGameObjectA : MonoBehaviour
{
	private int temp;
	/// <summary>
	/// Set by RequestInterstitial and cleared once an ad is shown; while it is true, OnGUI keeps
	/// trying.
	/// </summary>
	private bool interstitialRequested;
	private float counting = 0.1f;

	void Start ()
	{
		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
		ChartboostAndroid.setImpressionsUseActivities(true);
		ChartboostAndroid.cacheInterstitial("AlrovanDefault");	
	
		RevAdsDisplayA();

		interstitialRequested=false;
		PlayerPrefs.SetInt("Revmob",1);
		PlayerPrefs.Save();

	}

	void RequestInterstitial()
	{
		interstitialRequested=true;
		ChartboostAndroid.cacheInterstitial("AlrovanDefault");
	}



	
	void OnGUI ()
	{	
		// Writing 44 to "Revmob" asks for an ad, and resetting it to 1 at once makes each such
		// write trigger only one request.
		if (PlayerPrefs.GetInt("Revmob") == 44) {
			PlayerPrefs.SetInt("Revmob", 1);
			RequestInterstitial ();
		}

		if(interstitialRequested==true)
		{
			if (ChartboostAndroid.hasCachedInterstitial ("AlrovanDefault")) {
				ChartboostAndroid.showInterstitial ("AlrovanDefault");
				interstitialRequested=false;
			} else {
				// OnGUI can run several times per frame, so caching is retried until an ad is
				// available.
				ChartboostAndroid.cacheInterstitial ("AlrovanDefault");
			}
		}
		
	}
	void RevAdsDisplayA()
	{
		// Runs only for an odd "RevmobChartboostFight" together with "RevmobMainLevel" 8. For
		// example, fight 3 and level 8 start the coroutine, and resetting the level to 1 stops
		// this from repeating until it is set to 8 again.
		if (PlayerPrefs.GetInt ("RevmobChartboostFight") % 2 == 1 && PlayerPrefs.GetInt ("RevmobMainLevel") == 8) {
			PlayerPrefs.SetInt ("RevmobMainLevel", 1);
			

			StartCoroutine ("chartBoostEldaza", counting);
		}
	}

	/// <summary>
	/// Each pass waits 1 s; if no ad is cached, it adds 1 to counting, waits that long and starts a
	/// new pass. Starting from 0.1, the value goes 1.1, 2.1 and so on up to 10.1, so the eleventh
	/// pass gives up.
	/// </summary>
	IEnumerator chartBoostEldaza(float counting)
	{
				yield return new WaitForSeconds(1);
				if (ChartboostAndroid.hasCachedInterstitial("AlrovanDefault"))
				{
					ChartboostAndroid.showInterstitial("AlrovanDefault");
					counting=0.1f;
					yield return null;
					StopCoroutine("chartBoostEldaza");
				} 
				else if(counting>=10)
				{
					counting=0.1f;
					yield return null;
					StopCoroutine("chartBoostEldaza");
				}
				else
				{
					counting+=1;

					ChartboostAndroid.cacheInterstitial("AlrovanDefault");
					yield return new WaitForSeconds(counting);
					StartCoroutine("chartBoostEldaza", counting);

				}
				
	}
}
