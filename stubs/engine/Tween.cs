// Stand-in of the tween plug-ins LeanTween and iTween (with its GameObject extension methods): tweens
// that really move, turn and scale objects over the engine's frames. The camera fade only keeps its amount.
using System;
using System.Collections;
using UnityEngine;

namespace UnityEngine
{
	internal class Tween
	{
		public GameObject target;
		public float delay, time, elapsed;
		public Func<float, float> ease = t => t;
		public Action begin;
		public Action<float> apply;
		public bool finished;
		bool begun;

		public void Advance(float dt)
		{
			if (target != null && target.destroyed) { finished = true; return; }
			elapsed += dt;
			if (elapsed < delay) return;
			if (!begun) { begun = true; if (begin != null) begin(); }
			float t = time <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / time);
			apply(ease(t));
			if (t >= 1f) finished = true;
		}

		public static void Add(GameObject target, float time, float delay, Func<float, float> ease, Action begin, Action<float> apply)
		{
			Engine.AddTween(new Tween { target = target, time = time, delay = delay, ease = ease ?? (t => t), begin = begin, apply = apply });
		}
	}
}

public enum LeanTweenType { linear, easeOutSine, easeInOutSine, easeOutExpo, easeInExpo }

public static class LeanTween
{
	internal static Func<float, float> Ease(LeanTweenType type)
	{
		switch (type)
		{
			case LeanTweenType.easeOutSine: return t => (float)Math.Sin(t * Math.PI / 2);
			case LeanTweenType.easeInOutSine: return t => (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
			case LeanTweenType.easeOutExpo: return t => t >= 1f ? 1f : (float)(1 - Math.Pow(2, -10 * t));
			case LeanTweenType.easeInExpo: return t => t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
			default: return t => t;
		}
	}

	static Func<float, float> Ease(Hashtable options)
	{
		return options != null && options["ease"] is LeanTweenType type ? Ease(type) : null;
	}

	public static void move(GameObject go, Vector3 to, float time, Hashtable options = null)
	{
		Vector3 from = Vector3.zero;
		Tween.Add(go, time, 0f, Ease(options), () => from = go.transform.position, t => go.transform.position = Vector3.Lerp(from, to, t));
	}

	public static void moveLocal(GameObject go, Vector3 to, float time, Hashtable options = null)
	{
		Vector3 from = Vector3.zero;
		Tween.Add(go, time, 0f, Ease(options), () => from = go.transform.localPosition, t => go.transform.localPosition = Vector3.Lerp(from, to, t));
	}

	// One axis of the position (0 x, 1 y), world or local; the other axes stay free for other tweens.
	static void MoveAxis(GameObject go, int axis, bool local, float to, float time, Hashtable options)
	{
		float from = 0f;
		Func<Vector3> get = () => local ? go.transform.localPosition : go.transform.position;
		Tween.Add(go, time, 0f, Ease(options), () => from = axis == 0 ? get().x : get().y, t =>
		{
			Vector3 p = get();
			if (axis == 0) p.x = from + (to - from) * t; else p.y = from + (to - from) * t;
			if (local) go.transform.localPosition = p; else go.transform.position = p;
		});
	}

	public static void moveX(GameObject go, float to, float time, Hashtable options = null) { MoveAxis(go, 0, false, to, time, options); }
	public static void moveY(GameObject go, float to, float time, Hashtable options = null) { MoveAxis(go, 1, false, to, time, options); }
	public static void moveLocalX(GameObject go, float to, float time, Hashtable options = null) { MoveAxis(go, 0, true, to, time, options); }
	public static void moveLocalY(GameObject go, float to, float time, Hashtable options = null) { MoveAxis(go, 1, true, to, time, options); }

	public static void rotateY(GameObject go, float to, float time, Hashtable options = null)
	{
		Vector3 from = Vector3.zero;
		Tween.Add(go, time, 0f, Ease(options), () => from = go.transform.localEulerAngles,
			t => go.transform.localEulerAngles = new Vector3(from.x, from.y + (to - from.y) * t, from.z));
	}

	public static void scaleY(GameObject go, float to, float time, Hashtable options = null)
	{
		Vector3 from = Vector3.zero;
		Tween.Add(go, time, 0f, Ease(options), () => from = go.transform.localScale,
			t => go.transform.localScale = new Vector3(from.x, from.y + (to - from.y) * t, from.z));
	}
}

public enum EaseType { linear, easeOutSine }

public static class iTween
{
	// The camera fade overlay's cover, 0 (clear) to 1 (covered), and whether it was added.
	public static float cameraFadeAmount { get; private set; }
	public static bool cameraFadeAdded { get; private set; }

	/// <summary>
	/// Only sets cameraFadeAdded: the texture and depth are ignored and no overlay object is made.
	/// iTween's CameraFadeAdd, by contrast, builds and returns a fade GameObject drawn at that
	/// depth.
	/// </summary>
	public static void CameraFadeAdd(Texture2D texture, int depth) { cameraFadeAdded = true; }

	public static void CameraFadeFrom(float amount, float time)
	{
		Tween.Add(null, time, 0f, null, null, t => cameraFadeAmount = amount * (1f - t));
	}

	public static void CameraFadeTo(float amount, float time)
	{
		float from = 0f;
		Tween.Add(null, time, 0f, null, () => from = cameraFadeAmount, t => cameraFadeAmount = from + (amount - from) * t);
	}

	internal static Func<float, float> Ease(EaseType type)
	{
		return type == EaseType.easeOutSine ? LeanTween.Ease(LeanTweenType.easeOutSine) : null;
	}
}

public static class iTweenExtensions
{
	// Puts the object at position at once and moves it back to where it was.
	public static void MoveFrom(this GameObject go, Vector3 position, float time, float delay, EaseType easeType)
	{
		Vector3 to = go.transform.position;
		go.transform.position = position;
		Tween.Add(go, time, delay, iTween.Ease(easeType), null, t => go.transform.position = Vector3.Lerp(position, to, t));
	}

	public static void MoveAdd(this GameObject go, Vector3 amount, float time, float delay, EaseType easeType)
	{
		Vector3 from = Vector3.zero;
		Tween.Add(go, time, delay, iTween.Ease(easeType), () => from = go.transform.position, t => go.transform.position = from + amount * t);
	}

	public static void MoveTo(this GameObject go, Vector3[] path, float time, float delay, EaseType easeType)
	{
		Tween.Add(go, time, delay, iTween.Ease(easeType), null, t =>
		{
			// The path is walked in straight segments, each taking an equal share of t. So 3
			// points at t 0.75 give s 1.5 and i 1, halfway from path[1] to path[2]. iTween itself
			// runs a path along a curve through its points.
			float s = t * (path.Length - 1);
			int i = Math.Min((int)s, path.Length - 2);
			go.transform.position = Vector3.Lerp(path[i], path[i + 1], s - i);
		});
	}

	public static void ScaleAdd(this GameObject go, Vector3 amount, float time, float delay)
	{
		Vector3 from = Vector3.zero;
		Tween.Add(go, time, delay, null, () => from = go.transform.localScale, t => go.transform.localScale = from + amount * t);
	}
}
