// Replacement for iTween: MoveTo / RotateTo over "time" seconds, then the "oncomplete" message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	private Hashtable args;
	private bool rotate;
	private bool local;
	private float elapsed;
	private Vector3 from, to;

	// Keys are matched ignoring case, as iTween does.
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	private static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.rotate = rotate;
		tween.local = args["islocal"] is true;
	}

	void Start()
	{
		from = rotate ? (local ? transform.localEulerAngles : transform.eulerAngles) : (local ? transform.localPosition : transform.position);
		// An axis not given stays where it is.
		to = new Vector3(Axis("x", from.x), Axis("y", from.y), Axis("z", from.z));
	}

	private float Axis(string key, float current)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : current;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		// A missing "time" converts to 0 and ends the tween on its first Update, where iTween
		// defaults to one second; motion is always linear, unlike iTween's default easeOutExpo.
		float time = Convert.ToSingle(args["time"]);
		float p = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		if (rotate)
		{
			Quaternion q = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), p);
			if (local)
				transform.localRotation = q;
			else
				transform.rotation = q;
		}
		else
		{
			Vector3 v = from + (to - from) * p;
			if (local)
				transform.localPosition = v;
			else
				transform.position = v;
		}
		if (p < 1f)
			return;
		Destroy(this);
		if (args["oncomplete"] is string message)
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
	}
}
