// The host's part: it loads the ad and store scripts as Unity would, and plays the rest of the
// game's part through commands on standard input.
using System;
using UnityEngine;

public class Program
{
	public static void Main(string[] args)
	{
		foreach (string arg in args)
		{
			string[] pair = arg.Split('=');
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
		RevMobGameObjectA ads = new RevMobGameObjectA();
		StoreKitGUIManagerEldaza store = new StoreKitGUIManagerEldaza();
		ads.SendMessage("Start");
		store.SendMessage("Start");
		RunFrames();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ');
			int productInd;
			if (words.Length == 2 && words[0] == "purchase" && int.TryParse(words[1], out productInd))
				store.VPurchase(productInd);
			else if (line == "restore")
				store.RestoreTransactions();
			else if (line == "check")
				store.VCheck();
			else if (line == "delete")
				store.Vdelete();
			else if (line == "ad")
				PlayerPrefs.SetInt("Revmob", 44);
			else if (words.Length == 2 && words[0] == "get")
				Console.WriteLine(words[1] + " " + PlayerPrefs.GetInt(words[1]) + " \"" + PlayerPrefs.GetString(words[1]) + "\"");
			else
				Console.WriteLine("Unknown command: " + line);
			RunFrames();
		}
	}

	// 100 seconds of game time in frames of 0.1 s
	private static void RunFrames()
	{
		for (int frame = 0; frame < 1000; frame++)
			MonoBehaviour.Frame(0.1f);
	}
}
