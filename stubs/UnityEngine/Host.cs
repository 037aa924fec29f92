// The host side of the Unity engine stand-in: the scene, the frame loop (Start, Update, then
// Invokes and coroutines on scaled time), end-of-frame Destroy and LoadLevel, taps and triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Frames last 1/30 s.</summary>
		public const float FrameTime = 1f / 30f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static string pendingLevel;
		private static readonly List<Routine> routines = new List<Routine>();
		private static int frame;

		/// <summary>The scene builders, by scene name; LoadLevel runs one.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		/// <summary>Every line printed: logs, opened URLs, sounds, the stand-ins' requests.</summary>
		public static readonly List<string> Log = new List<string>();

		public static IEnumerable<GameObject> Objects => objects.Where(g => g.activeInHierarchy);

		public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values;

		public static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Empties the scene, the preferences, the clock and the log.</summary>
		public static void Reset()
		{
			foreach (GameObject root in objects.Where(g => g.transform.parent == null).ToList())
				Remove(root);
			destroyQueue.Clear();
			routines.Clear();
			PlayerPrefs.values.Clear();
			Log.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Time.timeScale = 1;
			Time.time = Time.timeSinceLevelLoad = 0;
			Input.buttonDown = false;
		}

		public static void Step()
		{
			frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				if (behaviour && Call(behaviour, "Start", out object routine) && routine is IEnumerator)
					StartCoroutine(behaviour, (IEnumerator)routine);
			}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "Update", out _);
			foreach (Routine routine in routines.ToList())
				if (!routine.owner || (routine.frame < frame && routine.due <= Time.time + 1e-4f && !Advance(routine)))
					routines.Remove(routine);
			EndFrame();
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Step();
		}

		/// <summary>One frame with button 0 down at the centre of the named GUITexture, when that is on screen.</summary>
		public static void Tap(string name)
		{
			GUITexture button = GameObject.Find(name)?.GetComponent<GUITexture>();
			Rect rect = button ? button.GetScreenRect() : default;
			Vector3 centre = new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0);
			if (!button)
				Print("tap: no " + name + " with a GUITexture on screen");
			else if (!new Rect(0, 0, Screen.width, Screen.height).Contains(centre))
				Print("tap: " + name + " is off screen");
			else
			{
				Input.mousePosition = centre;
				Input.buttonDown = true;
			}
			Step();
			Input.buttonDown = false;
		}

		/// <summary>OnTriggerEnter on the named object with the other's collider, then a frame.</summary>
		public static void Trigger(string name, string other)
		{
			GameObject target = GameObject.Find(name), with = GameObject.Find(other);
			if (target == null || with == null)
				Print("trigger: no " + (target == null ? name : other));
			else
				foreach (Component component in target.components.ToArray())
					Call(component, "OnTriggerEnter", out _, with.GetComponent<Collider>());
			Step();
		}

		/// <summary>Calls the named method, whatever its access, when the target's type has one taking these arguments.</summary>
		internal static bool Call(object target, string name, out object result, params object[] args)
		{
			result = null;
			for (Type type = target.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				if (method != null)
				{
					result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
					return true;
				}
			}
			return false;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			if (Advance(routine))
				routines.Add(routine);
		}

		/// <summary>Runs to the next yield; WaitForSeconds waits scaled time, anything else a frame.</summary>
		private static bool Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
				return false;
			routine.frame = frame;
			routine.due = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}

		private static void EndFrame()
		{
			while (destroyQueue.Count > 0)
			{
				Remove(destroyQueue[0]);
				destroyQueue.RemoveAt(0);
			}
			if (pendingLevel == null)
				return;
			string level = pendingLevel;
			pendingLevel = null;
			if (!Scenes.ContainsKey(level))
			{
				Debug.LogError("Level '" + level + "' couldn't be loaded");
				return;
			}
			foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.kept).ToList())
				Remove(root);
			Application.loadedLevelName = level;
			Time.timeSinceLevelLoad = 0;
			Scenes[level]();
		}

		private static void Remove(GameObject gameObject)
		{
			if (gameObject.destroyed)
				return;
			foreach (GameObject child in objects.Where(g => g.transform.parent == gameObject.transform).ToList())
				Remove(child);
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
				if (component is MonoBehaviour behaviour && behaviour.started)
					Call(behaviour, "OnDestroy", out _);
			}
		}

		private sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float due;
		}
	}
}
