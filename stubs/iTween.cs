// Replacement for the iTween plug-in, which no registry serves: MoveTo and FadeTo as the scripts
// call them. Each tween waits "delay" seconds, then goes linearly over "time" seconds from the
// value it finds to the target; "easetype" is not modelled.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private string property;
	private float target, from, delay, time, elapsed;
	private bool begun, done;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Moves transform.position's "x" and/or "y", only the keys given.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Add(target, args, "x");
		Add(target, args, "y");
	}

	// Takes guiTexture.color's alpha to "alpha".
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Add(target, args, "alpha");
	}

	private static void Add(GameObject target, Hashtable args, string property)
	{
		if (args.ContainsKey(property))
		{
			iTween tween = target.AddComponent<iTween>();
			tween.property = property;
			tween.target = Convert.ToSingle(args[property]);
			tween.time = Convert.ToSingle(args["time"]);
			tween.delay = Convert.ToSingle(args["delay"]);
		}
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		if (done || elapsed < delay)
			return;
		if (!begun)
		{
			from = property == "alpha" ? guiTexture.color.a : property == "x" ? transform.position.x : transform.position.y;
			begun = true;
		}
		float t = Math.Min(1, (elapsed - delay) / time);
		float value = from * (1 - t) + target * t;
		if (property == "alpha")
			guiTexture.color.a = value;
		else if (property == "x")
			transform.position.x = value;
		else
			transform.position.y = value;
		done = t >= 1;
	}
}
