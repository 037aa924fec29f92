// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the game's scripts call. Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		/// <summary>False for null and for destroyed objects, as in the engine.</summary>
		public static implicit operator bool(Object obj)
		{
			return obj is not null && !obj.destroyed;
		}

		/// <summary>Copies a prefab that Resources.Load gave into the scene as NAME(Clone).</summary>
		public static Object Instantiate(Object original)
		{
			GameObject prefab = (GameObject)original;
			return new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Host.destroyQueue.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault(c => c);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		private bool activeSelf = true;
		public string tag = "Untagged";

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform(this);
			if (inScene)
				Host.objects.Add(this);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>Active objects only, as in the engine.</summary>
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>Calls the method, whatever its access, on every component that has it.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
				received |= Host.Call(component, methodName, out _);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public GUITexture guiTexture => GetComponent<GUITexture>();

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the method after the given scaled time.</summary>
		public void Invoke(string methodName, float time)
		{
			StartCoroutine(Delayed(methodName, time));
		}

		private IEnumerator Delayed(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Host.Call(this, methodName, out _);
		}

		/// <summary>Runs to the first yield now, then on later frames until the object is destroyed.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}
	}

	public sealed class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation;

		internal Transform(GameObject owner)
		{
			gameObject = owner;
		}

		public Transform parent { get; set; }

		/// <summary>World position: the parent's position plus the local one.</summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}
}
