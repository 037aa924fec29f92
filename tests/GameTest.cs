using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example does, with the statics a new process would have, and
/// drives it with the example's own commands.
/// </summary>
public abstract class GameTest
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("WWW_FOLDER", null);
		Scenes.Boot();
		MenuPre.adcount = GameWin.adcountC = BigAdHandler.adCount = 0;
		MoreGameAction.ismoreGameShowing = false;
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Program.Execute(command);
	}

	protected static bool Logged(string line) => Host.Log.Contains(line);

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static string TextureOf(string name) => Find(name).GetComponent<GUITexture>().texture.name;

	protected static string TextOf(string name) => Find(name).GetComponent<GUIText>().text;

	protected static bool OnScreen(string name)
	{
		GameObject gameObject = Find(name);
		if (gameObject == null)
			return false;
		Rect rect = gameObject.GetComponent<GUITexture>().GetScreenRect();
		return new Rect(0, 0, Screen.width, Screen.height).Contains(new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0));
	}

	/// <summary>Picks the level as the menus do, then waits out the loading screen into the level.</summary>
	protected static void Play(int level)
	{
		PlayerPrefs.SetInt("Level", level);
		Run("load Loading", "wait 5");
		Assert.Equal("InGame", Application.loadedLevelName);
	}

	/// <summary>Plays the level and picks up its first stunts, then lets the panel slide in.</summary>
	protected static void CompleteLevel(int level, int stunts)
	{
		Play(level);
		for (int i = 1; i <= stunts; i++)
			Run("trigger Stunt" + i + " BikeWheeler");
		Run("wait 2");
	}

	protected static void SignIn()
	{
		UnityEngine.Object.FindObjectOfType<PeldaVioServices>().SignIn();
	}

	protected static string WebFolder()
	{
		string folder = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(folder, "stubs", "www")))
			folder = Path.GetDirectoryName(folder);
		return Path.Combine(folder, "stubs", "www");
	}
}
