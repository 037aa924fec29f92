// Replacement of the iTween tween library: Hash, MoveTo (world x and y over "time" after "delay")
// and FadeTo (the GUITexture's alpha). Every ease is linear; a new tween of the same kind on an
// object replaces the one running there. Tweens run on scaled time.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private bool move, begun;
	private float elapsed;
	private Vector3 from;
	private float fromAlpha;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, args, true);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Add(target, args, false);
	}

	private static void Add(GameObject target, Hashtable args, bool move)
	{
		foreach (iTween running in target.components.OfType<iTween>().Where(t => t.move == move).ToList())
			Stop(running);
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.move = move;
	}

	private static void Stop(iTween tween)
	{
		tween.destroyed = true;
		tween.gameObject.components.Remove(tween);
	}

	private float Arg(string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float delay = Arg("delay", 0), time = Arg("time", 1);
		if (elapsed < delay)
			return;
		if (!begun)
		{
			begun = true;
			from = transform.position;
			fromAlpha = guiTexture ? guiTexture.color.a : 0;
		}
		float done = time <= 0 ? 1 : Math.Min(1, (elapsed - delay) / time);
		if (move)
			transform.position = new Vector3(Lerp(from.x, Arg("x", from.x), done), Lerp(from.y, Arg("y", from.y), done), from.z);
		else if (guiTexture)
			guiTexture.color = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, Lerp(fromAlpha, Arg("alpha", fromAlpha), done));
		if (done >= 1)
			Stop(this);
	}

	private static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}
}
