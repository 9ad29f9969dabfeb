/*
 * Moves an object once, linearly along the local axis named in Posi to EndVal, when a bike wheel
 * enters its trigger. If ReffObj is set, a wheel instead moves that other Color_Lift, so one
 * trigger can start a lift elsewhere. The isTriggered flag makes each lift move at most once.
 */
using UnityEngine;

public class Color_Lift : MonoBehaviour
{
	private bool isTriggered = false;
	public float EndVal;
	public float time;
	public float delay;
	public string Posi;

	public GameObject ReffObj;

	void Start()
	{
	}

	public void MoveObject()
	{
		if (!isTriggered)
		{
			isTriggered = true;
			iTween.MoveTo(gameObject, iTween.Hash(Posi, EndVal, "time", time, "delay", delay,
				 "islocal", true, "easetype", iTween.EaseType.linear
			));
		}
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.name == "coll_front_wheel" && !isTriggered && ReffObj == null)
		{
			MoveObject();
		}
		else if (coll.name == "coll_rear_wheel" && !isTriggered && ReffObj == null)
		{
			MoveObject();
		}
		else if (coll.name == "coll_front_wheel" || coll.name == "coll_rear_wheel")
		{
			MoveReffObject();
		}
	}

	void MoveReffObject()
	{
		if (ReffObj != null && ReffObj.GetComponent<Color_Lift>())
		{
			ReffObj.GetComponent<Color_Lift>().MoveObject();
		}
	}
}
