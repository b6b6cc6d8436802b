/*
 * Handles Google Play in-app billing for a fixed product list and records what the player owns in
 * PlayerPrefs. Start initialises billing, queries the inventory and opens a Flurry session.
 * VPurchase picks a product ID and its payload by the same index, then hooks handlers that store
 * the bought ID under "VManagement" or set "NoInt" to 4 on failure. RestoreTransactions re-queries
 * the inventory; when the query succeeds, UnlockProduct turns each owned ID into Bike/Track keys,
 * and the "StoreNew" scene is reloaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StoreKitGUIManagerEldaza : MonoBehaviour 
{
	/// <summary>
	/// Starts false and becomes true when billingSupportedEvent fires.
	/// </summary>
	private bool canPurchase;
	private bool OnlyOnce;
	/// <summary>
	/// True from a RestoreTransactions call until the next successful inventory query, which uses
	/// it to decide whether to reload the store scene.
	/// </summary>
	private bool Restoring;

	private string productId;

	/// <summary>
	/// The position in this array is the product index passed to VPurchase, and it must line up
	/// with skuPayloads.
	/// </summary>
	private string[] skus = {
		"com.example.bikeracefreenew.coolbike",
		"com.example.bikeracefreenew.package1",
		"com.example.bikeracefreenew.package2",
		"com.example.bikeracefreenew.package3",
		"com.example.bikeracefreenew.package4",
		"com.example.bikeracefreenew.superbike",
		"com.example.bikeracefreenew.track10",
		"com.example.bikeracefreenew.track2",
		"com.example.bikeracefreenew.track3",
		"com.example.bikeracefreenew.track4",
		"com.example.bikeracefreenew.track5",
		"com.example.bikeracefreenew.track6",
		"com.example.bikeracefreenew.track7",
		"com.example.bikeracefreenew.track8",
		"com.example.bikeracefreenew.track9",
		"com.example.bikeracefreenew.track91",
	};

	/// <summary>
	/// Sent with the purchase at the same index as skus; for example, index 1 buys package1 with
	/// "Level Package 1".
	/// </summary>
	private string[] skuPayloads = {
		"Buying a Cool Bike",
		"Level Package 1",
		"Level Package 2",
		"Level Package 3",
		"Level Package 4",
		"Buying a Super Monster Bike",
		"track10",
		"track2",
		"track3",
		"track4",
		"track5",
		"track6",
		"track7",
		"track8",
		"track9",
		"track91",
	};

	private void AlrovanStoreStart()
	{
		string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";   //need for License service
		GoogleIAB.init(key);  
		canPurchase=false;

		// Subscribed before any query so the support callback is not missed.
		GoogleIABManager.billingSupportedEvent += BillingSupported;

		//Verifies if the signature is right(Dont use if you have your own server)
		GoogleIAB.setAutoVerifySignatures(true);

		OnlyOnce=false;
		Restoring=false;
		CheckingData();
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", true, true);
	
	}

	void Start ()
	{
		AlrovanStoreStart();


	}
	/// <summary>
	/// Both flags are set first, so the OnlyOnce branch is always taken, and Restoring stays true
	/// for VRSuccessful to see.
	/// </summary>
	public void RestoreTransactions()
	{
		OnlyOnce=true;
		Restoring=true;
		if(OnlyOnce==true)
		{
			OnlyOnce=false;
			VRestoreCompletedTransactions();
		}
	}
	public void VCheck()
	{
		//Check all items again
		CheckingData();
	}
	public void VPurchase(int productInd)
	{
		Debug.Log("Got Order to Purchase Product"+productInd);
		VMakingPurchase(productInd);
	}
	private void CheckingData()
	{
		// Results arrive through queryInventorySucceededEvent, which reaches VRSuccessful only
		// after a restore has subscribed it.
		GoogleIAB.queryInventory(skus);

	}
	//Purchase1
	private void VMakingPurchase(int productInd)
	{
		// productInd must be between 0 and 15; any other value throws IndexOutOfRangeException
		// before the purchase starts.
		if(skus != null && skus.Length > 0)
		{
			string sku = skus[productInd];
			GoogleIAB.purchaseProduct(sku,skuPayloads[productInd]); 
			// Removing before adding leaves exactly one subscription however many purchases are
			// made, because removing a handler that is not attached does nothing.
			GoogleIABManager.purchaseSucceededEvent -= VSuccessful;
			GoogleIABManager.purchaseSucceededEvent += VSuccessful;
			GoogleIABManager.purchaseFailedEvent -= VFailed;
			GoogleIABManager.purchaseFailedEvent += VFailed;
			Debug.Log("Eldaza Started Purchase of Product : "+ sku);
			
		}
	}
	private void BillingSupported()
	{
		canPurchase = true;
		
		Debug.Log("Android Billing is supported");
	}
	//Purchase2
	private void VSuccessful(GooglePurchase purchase)
	{
		// Each success overwrites "VManagement", so only the latest purchased ID is kept.
		productId= purchase.productId;
		PlayerPrefs.SetString("VManagement",productId);
		PlayerPrefs.Save();
		Debug.Log("Eldaza Successfully purchased product: "+ purchase.packageName +" and its Product ID is "+ purchase.productId);
		//Flurry Management
		FlurryAndroid.logEvent(productId,false);
		FlurryAndroid.logEvent("Purchased from Store",false);
	}

	public void Vdelete()
	{
		// Clears the stored purchase ID that VSuccessful wrote.
		PlayerPrefs.SetString("VManagement",null);
		PlayerPrefs.Save();
	}

	//Unsuccessful transaction
	private void VFailed(string error)
	{
		//Fail Event management
		Debug.Log("Failed to purchased product.Error message is as follows: "+error);
		// A failure is recorded as the value 4 under "NoInt".
		PlayerPrefs.SetInt("NoInt",4);
		PlayerPrefs.Save();
	}
	
	//Restore transaction
	private void VRestoreCompletedTransactions()
	{
		// The handler stays subscribed afterwards, so later queries, such as those from VCheck,
		// also unlock owned products. The scene reload happens only while Restoring is true.
		CheckingData();
		//To check the restore
		GoogleIABManager.queryInventorySucceededEvent += VRSuccessful;

	}
	private void VRSuccessful(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		Debug.Log("queryInventorySucceededEvent and Restoring Started.....");
		// An empty purchase list unlocks nothing but still reaches the restore step below.
		foreach (GooglePurchase purchaseData in purchases) 
		{
			UnlockProduct(purchaseData.productId);
			Debug.Log("Eldaza Restore : " + purchaseData.ToString() + "\n\n" );
		}
		if(Restoring==true)
		{
			//Restoring
			Debug.Log("\n\nxxxxxxxxxxxx............Eldaza Restoring.........");
			
			// Track 1 is selected before the store scene is reloaded, and Restoring is cleared so
			// that later queries do not reload it again.
			PlayerPrefs.SetInt("TrackSelected",1);
			PlayerPrefs.Save();
			Restoring=false;
			Application.LoadLevel("StoreNew");
		}

	}


	//Product Identify Management
	private void UnlockProduct(string productID)
	{	
		// The checks are independent ifs on exact strings, so an ID matching none of them changes
		// nothing. For example, track2 sets Track2 to 1 and TrackBought to 2.
		if(productID=="com.example.bikeracefreenew.coolbike")
		{
			PlayerPrefs.SetInt("Bike5",1);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.superbike")
		{
			PlayerPrefs.SetInt("Bike6",1);
			PlayerPrefs.Save();
		}
		
		if(productID=="com.example.bikeracefreenew.track2")
		{
			PlayerPrefs.SetInt("Track2",1);
			PlayerPrefs.SetInt("TrackBought",2);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track3")
		{
			PlayerPrefs.SetInt("Track3",1);
			PlayerPrefs.SetInt("TrackBought",3);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track4")
		{
			PlayerPrefs.SetInt("Track4",1);
			PlayerPrefs.SetInt("TrackBought",4);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track5")
		{
			PlayerPrefs.SetInt("Track5",1);
			PlayerPrefs.SetInt("TrackBought",5);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track6")
		{
			PlayerPrefs.SetInt("Track6",1);
			PlayerPrefs.SetInt("TrackBought",6);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track7")
		{
			PlayerPrefs.SetInt("Track7",1);
			PlayerPrefs.SetInt("TrackBought",7);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track8")
		{
			PlayerPrefs.SetInt("Track8",1);
			PlayerPrefs.SetInt("TrackBought",8);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track9")
		{
			PlayerPrefs.SetInt("Track9",1);
			PlayerPrefs.SetInt("TrackBought",9);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.track10")
		{
			PlayerPrefs.SetInt("Track10",1);
			PlayerPrefs.SetInt("TrackBought",10);
			PlayerPrefs.Save();
		}
		// A package unlocks five consecutive tracks and selects the first of them: package1 covers
		// tracks 11 to 15 and sets TrackSelected to 11.
		if(productID=="com.example.bikeracefreenew.package1")
		{
			PlayerPrefs.SetInt("Track11",1);
			PlayerPrefs.SetInt("Track12",1);
			PlayerPrefs.SetInt("Track13",1);
			PlayerPrefs.SetInt("Track14",1);
			PlayerPrefs.SetInt("Track15",1);
			PlayerPrefs.SetInt("TrackSelected",11);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.package2")
		{
			PlayerPrefs.SetInt("Track16",1);
			PlayerPrefs.SetInt("Track17",1);
			PlayerPrefs.SetInt("Track18",1);
			PlayerPrefs.SetInt("Track19",1);
			PlayerPrefs.SetInt("Track20",1);
			PlayerPrefs.SetInt("TrackSelected",16);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.package3")
		{
			PlayerPrefs.SetInt("Track21",1);
			PlayerPrefs.SetInt("Track22",1);
			PlayerPrefs.SetInt("Track23",1);
			PlayerPrefs.SetInt("Track24",1);
			PlayerPrefs.SetInt("Track25",1);
			PlayerPrefs.SetInt("TrackSelected",21);
			PlayerPrefs.Save();
		}
		if(productID=="com.example.bikeracefreenew.package4")
		{
			PlayerPrefs.SetInt("Track26",1);
			PlayerPrefs.SetInt("Track27",1);
			PlayerPrefs.SetInt("Track28",1);
			PlayerPrefs.SetInt("Track29",1);
			PlayerPrefs.SetInt("Track30",1);
			PlayerPrefs.SetInt("TrackSelected",26);
			PlayerPrefs.Save();
		}
		// Unlocks tracks 2 to 30 plus Track91. Each TrackBought write replaces the previous one,
		// so the stored value ends at 91.
		if(productID=="com.example.bikeracefreenew.track91")
		{
			PlayerPrefs.SetInt("Track2",1);	
			PlayerPrefs.SetInt("Track3",1);	
			PlayerPrefs.SetInt("Track4",1);	
			PlayerPrefs.SetInt("Track5",1);	
			PlayerPrefs.SetInt("Track6",1);	
			PlayerPrefs.SetInt("Track7",1);	
			PlayerPrefs.SetInt("Track8",1);	
			PlayerPrefs.SetInt("Track9",1);	
			PlayerPrefs.SetInt("Track10",1);	
			PlayerPrefs.SetInt("Track11",1);	
			PlayerPrefs.SetInt("Track12",1);	
			PlayerPrefs.SetInt("Track13",1);	
			PlayerPrefs.SetInt("Track14",1);	
			PlayerPrefs.SetInt("Track15",1);	
			PlayerPrefs.SetInt("Track16",1);	
			PlayerPrefs.SetInt("Track17",1);	
			PlayerPrefs.SetInt("Track18",1);	
			PlayerPrefs.SetInt("Track19",1);	
			PlayerPrefs.SetInt("Track20",1);	
			PlayerPrefs.SetInt("Track21",1);	
			PlayerPrefs.SetInt("Track22",1);	
			PlayerPrefs.SetInt("Track23",1);	
			PlayerPrefs.SetInt("Track24",1);	
			PlayerPrefs.SetInt("Track25",1);	
			PlayerPrefs.SetInt("Track26",1);	
			PlayerPrefs.SetInt("Track27",1);	
			PlayerPrefs.SetInt("Track28",1);	
			PlayerPrefs.SetInt("Track29",1);	
			PlayerPrefs.SetInt("Track30",1);	
			PlayerPrefs.SetInt("Track91",1);
			PlayerPrefs.SetInt("TrackBought",1);
			PlayerPrefs.SetInt("TrackBought",2);
			PlayerPrefs.SetInt("TrackBought",3);
			PlayerPrefs.SetInt("TrackBought",4);
			PlayerPrefs.SetInt("TrackBought",5);
			PlayerPrefs.SetInt("TrackBought",6);
			PlayerPrefs.SetInt("TrackBought",7);
			PlayerPrefs.SetInt("TrackBought",8);
			PlayerPrefs.SetInt("TrackBought",9);
			PlayerPrefs.SetInt("TrackBought",10);
			PlayerPrefs.SetInt("TrackBought",11);
			PlayerPrefs.SetInt("TrackBought",12);
			PlayerPrefs.SetInt("TrackBought",13);
			PlayerPrefs.SetInt("TrackBought",14);
			PlayerPrefs.SetInt("TrackBought",15);
			PlayerPrefs.SetInt("TrackBought",16);
			PlayerPrefs.SetInt("TrackBought",17);
			PlayerPrefs.SetInt("TrackBought",18);
			PlayerPrefs.SetInt("TrackBought",19);
			PlayerPrefs.SetInt("TrackBought",20);
			PlayerPrefs.SetInt("TrackBought",21);
			PlayerPrefs.SetInt("TrackBought",22);
			PlayerPrefs.SetInt("TrackBought",23);
			PlayerPrefs.SetInt("TrackBought",24);
			PlayerPrefs.SetInt("TrackBought",25);
			PlayerPrefs.SetInt("TrackBought",26);
			PlayerPrefs.SetInt("TrackBought",27);
			PlayerPrefs.SetInt("TrackBought",28);
			PlayerPrefs.SetInt("TrackBought",29);
			PlayerPrefs.SetInt("TrackBought",30);
			PlayerPrefs.SetInt("TrackBought",91);
			PlayerPrefs.Save();
		}
		

		
	}
}
