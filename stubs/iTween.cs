// Stand-in for iTween, the tween library that the scripts call: only Hash, MoveTo, MoveFrom,
// RotateTo, Stop and EaseType.linear, written from their callers. A tween waits "delay" seconds,
// then moves or turns its object in a straight line over "time" seconds to "position" or to the
// axis values "x", "y" and "z"; MoveFrom runs from those values back to where the object stands.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	bool turn;
	Vector3 from, to;
	float delay, time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false, false);
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, false, true);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true, false);
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Hashtable args, bool turn, bool backwards)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.turn = turn;
		tween.from = turn ? target.transform.eulerAngles : target.transform.position;
		tween.to = args.Contains("position") ? (Vector3)args["position"] : tween.from;
		tween.to.x = args.Contains("x") ? Convert.ToSingle(args["x"]) : tween.to.x;
		tween.to.y = args.Contains("y") ? Convert.ToSingle(args["y"]) : tween.to.y;
		tween.to.z = args.Contains("z") ? Convert.ToSingle(args["z"]) : tween.to.z;
		tween.time = Convert.ToSingle(args["time"]);
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
		if (backwards)
		{
			Vector3 start = tween.to;
			tween.to = tween.from;
			tween.from = start;
			tween.Apply(start);
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= delay)
		{
			float done = Math.Min(1, (elapsed - delay) / time);
			Apply(from + (to - from) * done);
			if (done >= 1)
			{
				Destroy(this);
			}
		}
	}

	void Apply(Vector3 value)
	{
		if (turn)
		{
			transform.eulerAngles = value;
		}
		else
		{
			transform.position = value;
		}
	}
}
