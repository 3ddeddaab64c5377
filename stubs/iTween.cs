// A small working replacement for the iTween tween library (not iTween itself), with the calls the game
// makes: a tween is a component on the tweened object that moves its values frame by frame with
// Time.deltaTime and, at the end, sends its "oncomplete" method to "oncompletetarget" (default: the
// tweened object). A new tween of the same kind on an object replaces the running one.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeInExpo, easeInCirc, easeInOutCirc }

	string m_kind;
	float m_time, m_elapsed;
	bool m_paused, m_done;
	EaseType m_ease;
	Action<float> m_apply;
	string m_oncomplete;
	GameObject m_oncompleteTarget;
	object m_oncompleteParams;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd argument count silently drops the last key in this stub, where iTween logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void FadeTo(GameObject target, float alpha, float time) { FadeTo(target, Hash("alpha", alpha, "time", time)); }
	public static void FadeTo(GameObject target, Hashtable args) { Fade(target, args, false); }
	public static void FadeFrom(GameObject target, Hashtable args) { Fade(target, args, true); }

	// The alpha each element had before it was first faded: what FadeFrom returns to.
	static readonly System.Runtime.CompilerServices.ConditionalWeakTable<object, object> s_restAlpha = new System.Runtime.CompilerServices.ConditionalWeakTable<object, object>();

	/// <summary>
	/// Alpha of the GUITexture, GUIText and renderer colours of the object and its children ("amount", else
	/// "alpha"): FadeTo fades to the value, FadeFrom jumps to it and fades back to the element's own alpha.
	/// </summary>
	static void Fade(GameObject target, Hashtable args, bool from)
	{
		args = Clean(args);
		float value = Convert.ToSingle(args.ContainsKey("amount") ? args["amount"] : args.ContainsKey("alpha") ? args["alpha"] : 0f);
		List<Func<float>> alphas = new List<Func<float>>();
		List<Action<float>> setters = new List<Action<float>>();
		List<float> rests = new List<float>();
		foreach (GUITexture e in target.GetComponentsInChildren<GUITexture>(true))
			Add(e, () => e.color.a, a => { Color c = e.color; c.a = a; e.color = c; }, alphas, setters, rests);
		List<Material> materials = new List<Material>();
		foreach (GUIText t in target.GetComponentsInChildren<GUIText>(true)) materials.Add(t.material);
		foreach (Renderer r in target.GetComponentsInChildren<Renderer>(true)) materials.Add(r.material);
		foreach (Material m in materials)
			Add(m, () => m.color.a, a => m.color = new Color(m.color.r, m.color.g, m.color.b, a), alphas, setters, rests);
		float[] start = new float[setters.Count], end = new float[setters.Count];
		for (int i = 0; i < setters.Count; i++)
		{
			start[i] = from ? value : alphas[i]();
			// FadeFrom ends at the alpha the element had when this stub first faded it, where
			// iTween returns to the alpha the element has at the time of the call.
			end[i] = from ? rests[i] : value;
			setters[i](start[i]);
		}
		Launch(target, "fade", args, t => { for (int i = 0; i < setters.Count; i++) setters[i](start[i] + (end[i] - start[i]) * t); });
	}

	static void Add(object element, Func<float> alpha, Action<float> setter, List<Func<float>> alphas, List<Action<float>> setters, List<float> rests)
	{
		alphas.Add(alpha);
		setters.Add(setter);
		rests.Add((float)s_restAlpha.GetValue(element, e => alpha()));
	}

	/// <summary>Moves to "position", or along the points of "path"; turns to "looktarget" or along the path with "orienttopath".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		Transform tr = target.transform;
		List<Vector3> points = new List<Vector3> { tr.position };
		if (args.ContainsKey("path")) foreach (Vector3 p in (Vector3[])args["path"]) { if (p != points[points.Count - 1]) points.Add(p); }
		else points.Add((Vector3)args["position"]);
		float[] lengths = new float[points.Count];
		for (int i = 1; i < points.Count; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		float total = lengths[points.Count - 1];
		bool orient = args.ContainsKey("orienttopath") && (bool)args["orienttopath"];
		object look = args.ContainsKey("looktarget") ? args["looktarget"] : null;
		Launch(target, "move", args, t =>
		{
			Vector3 before = tr.position;
			float along = total * t;
			int seg = 1;
			while (seg < points.Count - 1 && lengths[seg] < along) seg++;
			float segLength = lengths[seg] - lengths[seg - 1];
			// The object moves along straight segments between the path points, where iTween
			// curves the path through its points.
			tr.position = points.Count < 2 ? points[0] : Vector3.LerpUnclamped(points[seg - 1], points[seg], segLength > 0 ? (along - lengths[seg - 1]) / segLength : 1f);
			if (look is Vector3) tr.LookAt((Vector3)look);
			else if (look is Transform) tr.LookAt(((Transform)look).position);
			else if (orient && tr.position != before) tr.LookAt(tr.position + (tr.position - before));
		});
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		Transform tr = target.transform;
		Vector3 start = tr.localScale, end = (Vector3)args["scale"];
		Launch(target, "scale", args, t => tr.localScale = Vector3.LerpUnclamped(start, end, t));
	}

	public static void Pause(GameObject target) { foreach (iTween t in Tweens(target)) t.m_paused = true; }
	public static void Resume(GameObject target) { foreach (iTween t in Tweens(target)) t.m_paused = false; }
	public static void Stop(GameObject target) { foreach (iTween t in Tweens(target)) t.Finish(false); }

	static List<iTween> Tweens(GameObject target)
	{
		List<iTween> found = new List<iTween>();
		foreach (iTween t in target.GetComponentsInChildren<iTween>(true)) if (t.gameObject == target && !t.m_done) found.Add(t);
		return found;
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry e in args) clean[e.Key.ToString().ToLowerInvariant()] = e.Value;
		return clean;
	}

	static void Launch(GameObject target, string kind, Hashtable args, Action<float> apply)
	{
		foreach (iTween old in Tweens(target)) if (old.m_kind == kind) old.Finish(false);
		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_apply = apply;
		tween.m_time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		// With no "easetype" this stub eases linearly, where iTween's default is easeOutExpo.
		tween.m_ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.m_oncomplete = args["oncomplete"] as string;
		tween.m_oncompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		tween.m_oncompleteParams = args["oncompleteparams"];
	}

	void Update()
	{
		if (m_paused || m_done) return;
		m_elapsed += Time.deltaTime;
		float t = m_time <= 0f ? 1f : Mathf.Clamp01(m_elapsed / m_time);
		m_apply(Ease(m_ease, t));
		if (t >= 1f) Finish(true);
	}

	void Finish(bool complete)
	{
		m_done = true;
		DestroyImmediate(this);
		if (complete && m_oncomplete != null && m_oncompleteTarget)
		{
			if (m_oncompleteParams != null) m_oncompleteTarget.SendMessage(m_oncomplete, m_oncompleteParams);
			else m_oncompleteTarget.SendMessage(m_oncomplete);
		}
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			// This gives exactly 0 at the start, where iTween's formula gives 2 to the power -10.
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
			default: return t;
		}
	}
}
