// Replacement for the iTween plug-in: MoveTo, ScaleTo and ColorTo, each run by an iTween component
// on the tweened object that advances in Update and removes itself at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Scale, Color }

	// Tweens still running, so Stop and a newer tween of the same kind can end them
	static readonly List<iTween> running = new List<iTween>();
	static readonly Dictionary<string, Func<float, float>> eases = MakeEases();

	Kind kind;
	Vector3 from, to;
	Color fromColor, toColor;
	float duration, elapsed, lastReal;
	bool realTime, done;
	Func<float, float> ease;
	string onComplete;
	object onCompleteParams;
	GameObject onCompleteTarget;

	// Builds the argument table from key/value pairs
	public static Hashtable Hash(params object[] theArgs)
	{
		Hashtable table = new Hashtable();
		if (theArgs.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: odd number of arguments");
		}
		for (int i = 0; i + 1 < theArgs.Length; i += 2)
		{
			table[theArgs[i]] = theArgs[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject theTarget, Hashtable theArgs) { Launch(theTarget, Kind.Move, theArgs); }
	public static void ScaleTo(GameObject theTarget, Hashtable theArgs) { Launch(theTarget, Kind.Scale, theArgs); }
	public static void ColorTo(GameObject theTarget, Hashtable theArgs) { Launch(theTarget, Kind.Color, theArgs); }

	// Ends every tween on the object, without its oncomplete
	public static void Stop(GameObject theTarget)
	{
		Prune();
		foreach (iTween t in running.ToArray())
		{
			if (t.gameObject == theTarget)
			{
				t.End();
			}
		}
	}

	static void Prune()
	{
		running.RemoveAll(t => t == null || t.done);
	}

	static void Launch(GameObject theTarget, Kind theKind, Hashtable theArgs)
	{
		if (theTarget == null)
		{
			return;
		}
		// Keys are read case-blind ("easetype" or "easeType")
		Hashtable a = new Hashtable();
		if (theArgs != null)
		{
			foreach (DictionaryEntry e in theArgs)
			{
				a[e.Key.ToString().ToLowerInvariant()] = e.Value;
			}
		}
		// A new tween replaces the running one of the same kind
		Prune();
		foreach (iTween old in running.ToArray())
		{
			if (old.gameObject == theTarget && old.kind == theKind)
			{
				old.End();
			}
		}
		iTween t = theTarget.AddComponent<iTween>();
		t.Setup(theKind, a);
		running.Add(t);
	}

	void Setup(Kind theKind, Hashtable theArgs)
	{
		kind = theKind;
		if (kind == Kind.Move)
		{
			from = transform.position;
			to = theArgs.Contains("position") ? ToVector(theArgs["position"], true, from) : from;
		}
		else if (kind == Kind.Scale)
		{
			from = transform.localScale;
			to = theArgs.Contains("scale") ? ToVector(theArgs["scale"], false, from) : from;
		}
		else
		{
			fromColor = toColor = GetColor();
			if (theArgs.Contains("a"))
			{
				toColor.a = Convert.ToSingle(theArgs["a"]);
			}
		}
		// "speed" in units per second, else "time" in seconds (1 by default)
		if (theArgs.Contains("speed") && kind != Kind.Color)
		{
			float speed = Convert.ToSingle(theArgs["speed"]);
			duration = speed > 0 ? Vector3.Distance(from, to) / speed : 0;
		}
		else
		{
			duration = theArgs.Contains("time") ? Convert.ToSingle(theArgs["time"]) : 1;
		}
		ease = eases["easeoutexpo"];
		if (theArgs["easetype"] != null)
		{
			string name = theArgs["easetype"].ToString();
			if (!eases.TryGetValue(name, out ease))
			{
				Debug.Log("iTween: unknown ease type '" + name + "', using linear");
				ease = eases["linear"];
			}
		}
		realTime = theArgs["ignoretimescale"] is bool && (bool)theArgs["ignoretimescale"];
		lastReal = Time.realtimeSinceStartup;
		onComplete = theArgs["oncomplete"] as string;
		onCompleteParams = theArgs["oncompleteparams"];
		onCompleteTarget = theArgs["oncompletetarget"] as GameObject;
	}

	static Vector3 ToVector(object theValue, bool thePosition, Vector3 theFallback)
	{
		if (theValue is Vector3)
		{
			return (Vector3)theValue;
		}
		Transform t = theValue as Transform;
		if (t != null)
		{
			return thePosition ? t.position : t.localScale;
		}
		return theFallback;
	}

	void Update()
	{
		if (done)
		{
			return;
		}
		// Unscaled time keeps it running while the game is paused
		float dt = Time.deltaTime;
		if (realTime)
		{
			float now = Time.realtimeSinceStartup;
			dt = now - lastReal;
			lastReal = now;
		}
		elapsed += dt;
		float p = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		Apply(p >= 1 ? 1 : ease(p));
		if (p >= 1)
		{
			Finish();
		}
	}

	void Apply(float theFraction)
	{
		if (kind == Kind.Color)
		{
			SetColor(new Color(Lerp(fromColor.r, toColor.r, theFraction), Lerp(fromColor.g, toColor.g, theFraction),
				Lerp(fromColor.b, toColor.b, theFraction), Lerp(fromColor.a, toColor.a, theFraction)));
			return;
		}
		Vector3 v = new Vector3(Lerp(from.x, to.x, theFraction), Lerp(from.y, to.y, theFraction), Lerp(from.z, to.z, theFraction));
		if (kind == Kind.Move)
		{
			transform.position = v;
		}
		else
		{
			transform.localScale = v;
		}
	}

	static float Lerp(float theFrom, float theTo, float theFraction) { return theFrom + (theTo - theFrom) * theFraction; }

	// The colour of the object's GUITexture, else of its renderer's material
	Color GetColor()
	{
		GUITexture gui = GetComponent<GUITexture>();
		if (gui != null)
		{
			return gui.color;
		}
		Renderer r = gameObject.renderer;
		if (r != null && r.material != null)
		{
			return r.material.color;
		}
		return Color.white;
	}

	void SetColor(Color theColor)
	{
		GUITexture gui = GetComponent<GUITexture>();
		Renderer r = gameObject.renderer;
		if (gui != null)
		{
			gui.color = theColor;
		}
		else if (r != null && r.material != null)
		{
			r.material.color = theColor;
		}
	}

	void End()
	{
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	// Ends the tween, then sends oncomplete (which may start the next tween)
	void Finish()
	{
		End();
		if (string.IsNullOrEmpty(onComplete))
		{
			return;
		}
		GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
		if (onCompleteParams == null)
		{
			receiver.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Ease names as iTween spells them (linear, easeInQuad, easeOutQuad, ...), matched case-blind
	static Dictionary<string, Func<float, float>> MakeEases()
	{
		var d = new Dictionary<string, Func<float, float>>(StringComparer.OrdinalIgnoreCase);
		d["linear"] = t => t;
		// Each family from its ease-in curve; out and in-out are mirrors of it
		var ins = new Dictionary<string, Func<float, float>>
		{
			{ "Quad", t => t * t },
			{ "Cubic", t => t * t * t },
			{ "Quart", t => t * t * t * t },
			{ "Quint", t => t * t * t * t * t },
			{ "Sine", t => 1 - Mathf.Cos(t * Mathf.PI / 2) },
			{ "Expo", t => t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1)) },
			{ "Circ", t => 1 - Mathf.Sqrt(1 - t * t) },
		};
		foreach (var f in ins)
		{
			Func<float, float> i = f.Value;
			d["easeIn" + f.Key] = i;
			d["easeOut" + f.Key] = t => 1 - i(1 - t);
			d["easeInOut" + f.Key] = t => t < 0.5f ? i(2 * t) / 2 : 1 - i(2 - 2 * t) / 2;
		}
		return d;
	}
}
