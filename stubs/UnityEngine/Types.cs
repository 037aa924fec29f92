// Stand-in for the Unity engine's values, GUI, audio, input, time, preferences, scenes, resources
// and web requests: plain, with no renderer, physics or sound; only the members the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>The position's x and y as fractions of the screen, plus pixelInset, in pixels.</summary>
		public Rect GetScreenRect()
		{
			Vector3 position = transform.position;
			return new Rect(position.x * Screen.width + pixelInset.x, position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class Collider : Component
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
			Host.Print(gameObject.name + " animator " + name + " = " + value);
		}

		public int GetInteger(string name) => integers.GetValueOrDefault(name);
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Host.Print("play " + clip.name);
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	/// <summary>Holds what the host sets: a tap is one frame with button 0 down at a point.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool buttonDown;

		public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time, timeSinceLevelLoad;
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print(message + "");

		public static void LogError(object message) => Host.Print("Error: " + message);
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;

		public static string GetString(string key) => values.GetValueOrDefault(key) as string ?? "";

		public static void SetInt(string key, int value) => values[key] = value;

		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) => Host.pendingLevel = name;

		public static void OpenURL(string url) => Host.Print("OpenURL " + url);
	}

	/// <summary>Finds Resources/NAME.* beside the program: a .prefab is a GameObject template, a sound file an AudioClip.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			return Path.GetExtension(file) == ".prefab" ? new GameObject(path, false) : new AudioClip { name = path };
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Reads http(s)://HOST/PATH from FOLDER/HOST/PATH, where the WWW_FOLDER setting names FOLDER, the
	/// web server's stand-in; without it, or without the file, the request has an error.
	/// </summary>
	public sealed class WWW
	{
		public readonly string error, text;
		public readonly Texture2D texture;

		public WWW(string url)
		{
			string folder = Environment.GetEnvironmentVariable("WWW_FOLDER");
			Uri uri = new Uri(url);
			string file = folder == null ? null : Path.Combine(folder, uri.Host, uri.AbsolutePath.TrimStart('/'));
			if (file == null || !File.Exists(file))
			{
				error = "Couldn't reach " + url;
				return;
			}
			text = File.ReadAllText(file);
			texture = new Texture2D { name = Path.GetFileName(file) };
		}
	}
}
