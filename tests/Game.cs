using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh for each test: a new save, a device, the boot and the menu scene.</summary>
public abstract class GameTest
{
	protected readonly string prefsPath = Path.GetTempFileName();

	protected GameTest()
	{
		File.Delete(prefsPath);
		Host.SetDevice(RuntimePlatform.Android, 4, 2048);
		Host.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
		Host.Restart(prefsPath);
	}

	protected PrimaryMenu Start()
	{
		GlobalStorage.Instance.Empty();
		PrimaryMenu menu = MenuScene.Build();
		Host.Step();
		return menu;
	}

	// A run ends with these results; the stats page opens.
	protected static void EndRun(params string[] results)
	{
		Assert.True(MenuScene.Command(results.Prepend("run").ToArray()));
	}

	protected static string Screen { get { return Host.ScreenText(); } }

	protected static void Tap(string name)
	{
		Assert.True(Host.Tap(name), name + " could not be tapped");
		Host.Step();
	}
}
