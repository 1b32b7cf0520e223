// Stand-in for the iTween tweening plug-in: a component on the target GameObject, driven by the
// engine's Update, that moves a value from "from" to "to" over "time" (linear ease), calls
// "onupdate" with each value and "oncomplete" on "oncompletetarget" at the end. Tweens with
// "ignoretimescale" run on unscaled time, so they go on while Time.timeScale is 0.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	class Tween
	{
		public object from, to;
		public float time, delay, elapsed;
		public bool ignoreTimeScale;
		public string name, onUpdate, onComplete;
		public GameObject completeTarget;
		public AudioSource audioSource;
	}

	List<Tween> tweens = new List<Tween>();
	public float fadeAmount;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static float Number(Hashtable args, string key, float defaultValue)
	{
		return args.Contains(key) ? System.Convert.ToSingle(args[key]) : defaultValue;
	}

	static Tween Add(GameObject target, Hashtable args, object from, object to)
	{
		iTween component = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		Tween t = new Tween {
			from = from, to = to, time = Number(args, "time", 1), delay = Number(args, "delay", 0),
			ignoreTimeScale = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"],
			name = args["name"] as string, onUpdate = args["onupdate"] as string, onComplete = args["oncomplete"] as string,
			completeTarget = (args["oncompletetarget"] as GameObject) ?? target };
		component.tweens.Add(t);
		return t;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Add(target, args, args["from"], args["to"]); }

	public static void AudioTo(GameObject target, Hashtable args)
	{
		AudioSource source = (args["audiosource"] as AudioSource) ?? target.audio;
		Add(target, args, source.volume, Number(args, "volume", source.volume)).audioSource = source;
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween component in target.GetComponents<iTween>()) component.tweens.RemoveAll(t => t.name == name);
	}

	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		target.transform.position = Vector3.Lerp(target.transform.position, position, time > 0 ? Time.deltaTime / time : 1);
	}

	// Camera fades tween an amount on one fade object, made on first use in the scene.
	public static GameObject CameraFadeAdd()
	{
		GameObject fade = GameObject.Find("iTween Camera Fade");
		if (fade == null) { fade = new GameObject("iTween Camera Fade"); fade.AddComponent<iTween>(); }
		return fade;
	}

	public static void CameraFadeFrom(float amount, float time)
	{
		GameObject fade = CameraFadeAdd();
		Add(fade, Hash("time", time), amount, 0f);
	}

	public static void CameraFadeTo(float amount, float time) { CameraFadeTo(Hash("amount", amount, "time", time)); }

	public static void CameraFadeTo(Hashtable args)
	{
		GameObject fade = CameraFadeAdd();
		Add(fade, args, fade.GetComponent<iTween>().fadeAmount, Number(args, "amount", 1));
	}

	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		if (path.Length == 1) return path[0].position;
		float t = Mathf.Clamp01(percent) * (path.Length - 1);
		int i = Mathf.Min((int)t, path.Length - 2);
		// Points are joined by straight lines here, while iTween's PointOnPath follows a
		// Catmull-Rom curve through them.
		return Vector3.Lerp(path[i].position, path[i + 1].position, t - i);
	}

	/// <summary>
	/// The body is empty, so nothing is drawn; iTween draws the path with gizmos.
	/// </summary>
	public static void DrawPath(Transform[] path, Color color) { }

	static object Interpolate(object from, object to, float f)
	{
		if (to is Rect)
		{
			Rect a = (Rect)from, b = (Rect)to;
			return new Rect(Mathf.Lerp(a.x, b.x, f), Mathf.Lerp(a.y, b.y, f), Mathf.Lerp(a.width, b.width, f), Mathf.Lerp(a.height, b.height, f));
		}
		if (to is Vector3) return Vector3.Lerp((Vector3)from, (Vector3)to, f);
		return Mathf.Lerp(System.Convert.ToSingle(from), System.Convert.ToSingle(to), f);
	}

	void Update()
	{
		foreach (Tween t in tweens.ToArray())
		{
			if (!tweens.Contains(t)) continue;
			float dt = t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			if (t.delay > 0) { t.delay -= dt; continue; }
			t.elapsed += dt;
			// An "easetype" argument is never read, so every tween runs linearly; iTween eases
			// with easeOutExpo when no ease is given.
			float f = t.time > 0 ? Mathf.Clamp01(t.elapsed / t.time) : 1;
			object value = f >= 1 ? (t.to is Rect || t.to is Vector3 ? t.to : System.Convert.ToSingle(t.to)) : Interpolate(t.from, t.to, f);
			if (t.audioSource != null) t.audioSource.volume = (float)value;
			else if (t.onUpdate == null && !(t.to is Rect) && !(t.to is Vector3)) fadeAmount = (float)value;
			if (t.onUpdate != null) gameObject.SendMessage(t.onUpdate, value);
			if (f < 1) continue;
			tweens.Remove(t);
			if (t.onComplete != null && t.completeTarget) t.completeTarget.SendMessage(t.onComplete, null);
		}
	}
}
