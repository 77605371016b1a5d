using System;
using UnityEngine;

/// <summary>
/// The start: boots the game on the device named by the arguments (platform, cores, memory in MB;
/// default a fast Android phone), builds the menu scene, then takes one command a line from standard
/// input and prints the log and the screen after each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		RuntimePlatform platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0], true) : RuntimePlatform.Android;
		Host.SetDevice(platform, args.Length > 1 ? int.Parse(args[1]) : 4, args.Length > 2 ? int.Parse(args[2]) : 2048);

		// The store's prices, as the billing store would give them.
		GoogleIAB.catalogue[IAPManager.IAP_PREFIX + "BondsSmall"] = "$0.99";
		GoogleIAB.catalogue[IAPManager.IAP_PREFIX + "BondsMedium"] = "$4.99";
		GoogleIAB.catalogue[IAPManager.IAP_PREFIX + "BondsLarge"] = "$9.99";
		GlobalStorage.Instance.Empty();
		MenuScene.Build();
		Host.Step();
		Print();

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line);
			if (words[0] == "click")
			{
				if (!Host.Tap(words[1])) Console.WriteLine("(the tap did not reach " + words[1] + ")");
				Host.Step();
			}
			else if (words[0] == "wait") Host.Run(float.Parse(words[1]));
			else if (!MenuScene.Command(words)) Console.WriteLine("commands: click NAME, wait SECONDS, run NUTS LEVEL KILLS...");
			Print();
		}
		Host.Restart(Host.PrefsPath);
	}

	static int logShown;

	static void Print()
	{
		for (; logShown < Host.Log.Count; logShown++) Console.WriteLine("log: " + Host.Log[logShown]);
		Console.WriteLine(Host.ScreenText());
		Console.WriteLine();
	}
}
