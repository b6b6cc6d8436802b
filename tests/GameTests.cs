using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins hold static state: every test runs in this one collection, from a clean state.
[Collection("Stand-ins")]
public abstract class StandInTest
{
	protected StringWriter log = new StringWriter();

	protected StandInTest()
	{
		MonoBehaviour.Reset();
		PlayerPrefs.DeleteAll();
		GoogleIABManager.Reset();
		ChartboostAndroid.noAds = false;
		ChartboostAndroid.shown = 0;
		ChartboostAndroid.cached.Clear();
		FlurryAndroid.events = null;
		Application.loadedLevelName = null;
		// Debug.Log writes to the console, so every logged line lands in log; StoreStart searches
		// it for billing's answer.
		Console.SetOut(log);
	}

	protected static void Run(float seconds)
	{
		// Each pass is one 0.1 s frame, so Run(100) is about 1000 frames, the same span as the
		// host's RunFrames.
		for (float time = 0; time < seconds; time += 0.1f)
			MonoBehaviour.Frame(0.1f);
	}
}

public class AdTests : StandInTest
{
	private RevMobGameObjectA Started(int fight, int mainLevel)
	{
		PlayerPrefs.SetInt("RevmobChartboostFight", fight);
		PlayerPrefs.SetInt("RevmobMainLevel", mainLevel);
		RevMobGameObjectA ads = new RevMobGameObjectA();
		ads.SendMessage("Start");
		return ads;
	}

	[Fact]
	public void InterstitialAtLevelStart()
	{
		// With an odd fight count on main level 8, the test expects the main level to drop to 1.
		// It also expects no interstitial within half a second but one within 100 seconds.
		Started(1, 8);
		Assert.Equal(1, PlayerPrefs.GetInt("RevmobMainLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Revmob"));
		Run(0.5f);
		Assert.Equal(0, ChartboostAndroid.shown);
		Run(100);
		Assert.Equal(1, ChartboostAndroid.shown);
	}

	[Theory]
	[InlineData(2, 8)]
	[InlineData(3, 7)]
	public void NothingAtStartUnlessCountIsOddOnLevel8(int fight, int mainLevel)
	{
		Started(fight, mainLevel);
		Run(100);
		Assert.Equal(0, ChartboostAndroid.shown);
		Assert.Equal(mainLevel, PlayerPrefs.GetInt("RevmobMainLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Revmob"));
	}

	[Theory]
	[InlineData(20, 1)]
	[InlineData(100, 0)]
	public void StartUpRetriesThenGivesUp(float secondsWithoutAds, int shown)
	{
		// With noAds set, cacheInterstitial stores nothing, so hasCachedInterstitial stays false.
		// The theory expects a show after a 20 s outage but none after a 100 s one.
		ChartboostAndroid.noAds = true;
		Started(1, 8);
		Run(secondsWithoutAds);
		ChartboostAndroid.noAds = false;
		Run(100);
		Assert.Equal(shown, ChartboostAndroid.shown);
	}

	[Fact]
	public void InterstitialOnRequest()
	{
		Started(0, 0);
		Run(1);
		// Value 44 is the request that the host's "ad" command also sends; one frame later it
		// should be back to 1 with one show.
		PlayerPrefs.SetInt("Revmob", 44);
		MonoBehaviour.Frame(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Revmob"));
		Assert.Equal(1, ChartboostAndroid.shown);
	}

	[Fact]
	public void RequestKeepsAskingUntilCachedThenShowsOnce()
	{
		ChartboostAndroid.noAds = true;
		Started(0, 0);
		PlayerPrefs.SetInt("Revmob", 44);
		Run(5);
		Assert.Equal(0, ChartboostAndroid.shown);
		ChartboostAndroid.noAds = false;
		Run(5);
		Assert.Equal(1, ChartboostAndroid.shown);
	}
}

public class StoreTests : StandInTest
{
	private StoreKitGUIManagerEldaza store = new StoreKitGUIManagerEldaza();

	public StoreTests()
	{
		store.SendMessage("Start");
		// This frame delivers the answers queued during Start, such as billingSupported from
		// GoogleIAB.init.
		MonoBehaviour.Frame(0.1f);
	}

	[Fact]
	public void StoreStart()
	{
		Assert.Contains("Android Billing is supported", log.ToString());
		Assert.Empty(FlurryAndroid.events);
	}

	[Fact]
	public void Purchase()
	{
		GoogleIAB.pays = true;
		store.VPurchase(5);
		// Still empty here because purchaseSucceeded waits in the message queue until the next
		// Frame.
		Assert.Equal("", PlayerPrefs.GetString("VManagement"));
		MonoBehaviour.Frame(0.1f);
		Assert.Equal("com.example.bikeracefreenew.superbike", PlayerPrefs.GetString("VManagement"));
		Assert.Equal(new List<string> { "com.example.bikeracefreenew.superbike", "Purchased from Store" }, FlurryAndroid.events);
		Assert.Equal(0, PlayerPrefs.GetInt("NoInt"));
	}

	[Fact]
	public void UnpaidPurchaseFails()
	{
		PlayerPrefs.SetString("VManagement", "com.example.bikeracefreenew.coolbike");
		store.VPurchase(5);
		MonoBehaviour.Frame(0.1f);
		// A failed purchase is expected to set NoInt to 4 and leave the owned product and
		// analytics untouched.
		Assert.Equal(4, PlayerPrefs.GetInt("NoInt"));
		Assert.Equal("com.example.bikeracefreenew.coolbike", PlayerPrefs.GetString("VManagement"));
		Assert.Empty(FlurryAndroid.events);
	}

	// -1 owns nothing; otherwise the product skus[productInd] is bought first.
	[Theory]
	[InlineData(-1, "Bike5=0 Bike6=0 TrackBought=0 Track11=0 Track2=0")]
	[InlineData(0, "Bike5=1 Bike6=0")]
	[InlineData(7, "Track2=1 TrackBought=2 Track3=0")]
	[InlineData(3, "Track21=1 Track25=1 Track26=0")]
	[InlineData(15, "Track2=1 Track30=1 Track91=1 TrackBought=91 Bike5=0")]
	public void Restore(int productInd, string granted)
	{
		if (productInd >= 0)
		{
			GoogleIAB.pays = true;
			store.VPurchase(productInd);
			MonoBehaviour.Frame(0.1f);
		}
		store.RestoreTransactions();
		MonoBehaviour.Frame(0.1f);
		foreach (string pair in granted.Split(' '))
			Assert.Equal(pair, pair.Split('=')[0] + "=" + PlayerPrefs.GetInt(pair.Split('=')[0]));
		Assert.Equal(1, PlayerPrefs.GetInt("TrackSelected"));
		Assert.Equal("StoreNew", Application.loadedLevelName);
	}

	[Fact]
	public void CheckGrantsWhatWasBoughtSinceTheRestore()
	{
		store.RestoreTransactions();
		MonoBehaviour.Frame(0.1f);
		// Cleared so the last assertion shows that VCheck loads no level, unlike the restore
		// above, which loads StoreNew.
		Application.loadedLevelName = null;
		GoogleIAB.pays = true;
		store.VPurchase(1);
		MonoBehaviour.Frame(0.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("Track11"));
		store.VCheck();
		MonoBehaviour.Frame(0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("Track15"));
		Assert.Equal(11, PlayerPrefs.GetInt("TrackSelected"));
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void Delete()
	{
		PlayerPrefs.SetString("VManagement", "com.example.bikeracefreenew.coolbike");
		// No frame follows: deletion is expected to take effect inside the call.
		store.Vdelete();
		Assert.Equal("", PlayerPrefs.GetString("VManagement"));
	}
}
