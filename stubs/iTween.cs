// Replaces the iTween tweening plug-in with a small working version of the calls that src/ makes.
// Each tween is a script on its object, run by the engine's frames with Time.deltaTime; every
// easetype runs as linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// The full-screen fade cover that CameraFadeAdd adds, and its amount: 0 clear, 1 fully covered.
	public static GameObject cameraFade;
	public static float fadeAmount;

	string kind;
	Hashtable args;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args, target.transform.position); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args, target.transform.localScale); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, "rotate", args, target.transform.eulerAngles); }

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		var tween = Add(target, "rotate", args, target.transform.eulerAngles);
		tween.to.z = tween.from.z + Number(args, "z", 0);
	}

	// Shakes by up to the given x and y, then puts the object back where it was.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Add(target, "shake", args, target.transform.position).to = new Vector3(Number(args, "x", 0), Number(args, "y", 0), 0);
	}

	public static void CameraFadeAdd()
	{
		cameraFade = new GameObject("iTween Camera Fade");
		fadeAmount = 0;
	}

	public static void CameraFadeTo(Hashtable args)
	{
		Add(cameraFade, "fade", args, new Vector3(fadeAmount, 0, 0)).to = new Vector3(Number(args, "amount", 0), 0, 0);
	}

	static iTween Add(GameObject target, string kind, Hashtable args, Vector3 from)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.from = from;
		tween.to = new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		tween.time = Number(args, "time", 1);
		return tween;
	}

	// Numbers come as int, float or double.
	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float done = time > 0 ? Math.Min(1, elapsed / time) : 1;
		var now = from + (to - from) * done;
		if (kind == "move") transform.position = now;
		if (kind == "scale") transform.localScale = now;
		if (kind == "rotate") transform.eulerAngles = now;
		if (kind == "fade") fadeAmount = now.x;
		if (kind == "shake") transform.position = done < 1 ? from + new Vector3(to.x * UnityEngine.Random.Range(-1f, 1f), to.y * UnityEngine.Random.Range(-1f, 1f), 0) : from;
		if (done < 1) return;
		Destroy(this);
		// Sent to the oncompletetarget object, or else to the tweened one.
		if (args.ContainsKey("oncomplete"))
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"]);
	}
}
