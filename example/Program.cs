using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game and does the engine's part, one command a line from standard input ("#" starts
/// a comment): load SCENE, tap NAME, wait SECONDS, trigger NAME OTHER, send NAME METHOD,
/// dialog yes|no, show, prefs.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Boot();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Execute(line);
			}
			catch (Exception e)
			{
				Host.Print("Exception: " + e);
			}
		}
	}

	public static void Execute(string line)
	{
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			case null:
				break;
			case "load":
				// The load takes effect at the end of a frame; the new scene starts on the next.
				Application.LoadLevel(words[1]);
				Host.Step();
				Host.Step();
				break;
			case "tap":
				Host.Tap(words[1]);
				break;
			case "wait":
				Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "trigger":
				Host.Trigger(words[1], words[2]);
				break;
			case "send":
				GameObject target = GameObject.Find(words[1]);
				if (target)
					target.SendMessage(words[2]);
				else
					Host.Print("send: no " + words[1]);
				Host.Step();
				break;
			case "dialog":
				if (!AndroidDialog.Answer(words[1] == "yes"))
					Host.Print("dialog: none is open");
				Host.Step();
				break;
			case "show":
				Show();
				break;
			case "prefs":
				foreach (var pref in Host.Prefs)
					Host.Print(pref.Key + " = " + pref.Value);
				break;
			default:
				Host.Print("unknown command: " + words[0]);
				break;
		}
	}

	/// <summary>
	/// The loaded scene, its root objects, every GUITexture on screen with its rect and texture,
	/// every GUIText, and last the GUITextures off screen with their textures.
	/// </summary>
	private static void Show()
	{
		Host.Print("scene " + Application.loadedLevelName);
		Host.Print("objects: " + string.Join(", ", Host.Objects.Where(g => g.transform.parent == null).Select(g => g.name)));
		string offScreen = "";
		foreach (GameObject gameObject in Host.Objects)
		{
			GUITexture guiTexture = gameObject.GetComponent<GUITexture>();
			Rect rect = guiTexture ? guiTexture.GetScreenRect() : default;
			if (rect.width > 0 && rect.x < Screen.width && rect.x + rect.width > 0 && rect.y < Screen.height && rect.y + rect.height > 0)
				Host.Print(FormattableString.Invariant($"{gameObject.name} [{rect.x:0},{rect.y:0} {rect.width:0}x{rect.height:0}] {guiTexture.texture?.name}"));
			else if (guiTexture)
				offScreen += " " + gameObject.name + ":" + guiTexture.texture?.name;
			GUIText guiText = gameObject.GetComponent<GUIText>();
			if (guiText)
				Host.Print(gameObject.name + ": " + guiText.text.Replace("\n", "\\n"));
		}
		Host.Print("off screen:" + offScreen);
	}
}
