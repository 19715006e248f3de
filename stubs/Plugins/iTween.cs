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
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: odd number of arguments");
		}
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args); }

	// Ends every tween on the object, without its oncomplete
	public static void Stop(GameObject target)
	{
		Prune();
		foreach (iTween t in running.ToArray())
		{
			if (t.gameObject == target)
			{
				t.End();
			}
		}
	}

	static void Prune()
	{
		running.RemoveAll(t => t == null || t.done);
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
		{
			return;
		}
		// Keys are read case-blind ("easetype" or "easeType")
		Hashtable a = new Hashtable();
		if (args != null)
		{
			foreach (DictionaryEntry e in args)
			{
				a[e.Key.ToString().ToLowerInvariant()] = e.Value;
			}
		}
		// A new tween replaces the running one of the same kind
		Prune();
		foreach (iTween old in running.ToArray())
		{
			if (old.gameObject == target && old.kind == kind)
			{
				old.End();
			}
		}
		iTween t = target.AddComponent<iTween>();
		t.Setup(kind, a);
		running.Add(t);
	}

	void Setup(Kind k, Hashtable a)
	{
		kind = k;
		if (kind == Kind.Move)
		{
			from = transform.position;
			to = a.Contains("position") ? ToVector(a["position"], true, from) : from;
		}
		else if (kind == Kind.Scale)
		{
			from = transform.localScale;
			to = a.Contains("scale") ? ToVector(a["scale"], false, from) : from;
		}
		else
		{
			fromColor = toColor = GetColor();
			if (a.Contains("a"))
			{
				toColor.a = Convert.ToSingle(a["a"]);
			}
		}
		// "speed" in units per second, else "time" in seconds (1 by default)
		if (a.Contains("speed") && kind != Kind.Color)
		{
			float speed = Convert.ToSingle(a["speed"]);
			duration = speed > 0 ? Vector3.Distance(from, to) / speed : 0;
		}
		else
		{
			duration = a.Contains("time") ? Convert.ToSingle(a["time"]) : 1;
		}
		ease = eases["easeoutexpo"];
		if (a["easetype"] != null)
		{
			string name = a["easetype"].ToString();
			if (!eases.TryGetValue(name, out ease))
			{
				Debug.Log("iTween: unknown ease type '" + name + "', using linear");
				ease = eases["linear"];
			}
		}
		realTime = a["ignoretimescale"] is bool && (bool)a["ignoretimescale"];
		lastReal = Time.realtimeSinceStartup;
		onComplete = a["oncomplete"] as string;
		onCompleteParams = a["oncompleteparams"];
		onCompleteTarget = a["oncompletetarget"] as GameObject;
	}

	static Vector3 ToVector(object value, bool position, Vector3 fallback)
	{
		if (value is Vector3)
		{
			return (Vector3)value;
		}
		Transform t = value as Transform;
		if (t != null)
		{
			return position ? t.position : t.localScale;
		}
		return fallback;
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

	void Apply(float e)
	{
		if (kind == Kind.Color)
		{
			SetColor(new Color(Lerp(fromColor.r, toColor.r, e), Lerp(fromColor.g, toColor.g, e),
				Lerp(fromColor.b, toColor.b, e), Lerp(fromColor.a, toColor.a, e)));
			return;
		}
		Vector3 v = new Vector3(Lerp(from.x, to.x, e), Lerp(from.y, to.y, e), Lerp(from.z, to.z, e));
		if (kind == Kind.Move)
		{
			transform.position = v;
		}
		else
		{
			transform.localScale = v;
		}
	}

	static float Lerp(float a, float b, float e) { return a + (b - a) * e; }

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

	void SetColor(Color c)
	{
		GUITexture gui = GetComponent<GUITexture>();
		Renderer r = gameObject.renderer;
		if (gui != null)
		{
			gui.color = c;
		}
		else if (r != null && r.material != null)
		{
			r.material.color = c;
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
			{ "Back", t => t * t * (2.70158f * t - 1.70158f) },
			{ "Bounce", t => 1 - BounceOut(1 - t) },
			{ "Elastic", t => t <= 0 || t >= 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f) },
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

	static float BounceOut(float t)
	{
		if (t < 1 / 2.75f)
		{
			return 7.5625f * t * t;
		}
		if (t < 2 / 2.75f)
		{
			return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		}
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}
