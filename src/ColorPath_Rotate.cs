/*
 * Tweens this object's local rotation on the axis named by Posi to Toval over time seconds.
 */
using UnityEngine;

public class ColorPath_Rotate : MonoBehaviour
{

	public float Toval;
	public float time;
	public string Posi;
	void Start()
	{
	}

	public void RotateObject()
	{
		iTween.RotateTo(gameObject, iTween.Hash(Posi, Toval, "time", time,
			 "islocal", true
			));
	}

}
