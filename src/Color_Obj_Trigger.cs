/*
 * Works as an invisible trigger zone, since Start hides its renderer. In normal mode, the first
 * front-wheel entry sends RotateObject to Refobj once. In roller mode, Refobj's Rigidbody2D is
 * held kinematic until any collider enters; then it is handed back to physics and this trigger's
 * box collider is disabled.
 */
using UnityEngine;

public class Color_Obj_Trigger : MonoBehaviour
{
	public GameObject Refobj ;
	private bool isTriggered = false;
	public bool isRoller = false;
	void Start()
	{
		if (GetComponent<Renderer>())
		{
			GetComponent<Renderer>().enabled = false;
		}
		if (isRoller)
		{
			if (Refobj.GetComponent<Rigidbody2D>())
			{
				Refobj.GetComponent<Rigidbody2D>().isKinematic = true;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.name == "coll_front_wheel" && !isTriggered && !isRoller) {
			if (Refobj != null) {
				Refobj.SendMessage ("RotateObject");
				isTriggered = true;
			}
		} else if (isRoller) {
			if (Refobj.GetComponent<Rigidbody2D> ()) {
				Refobj.GetComponent<Rigidbody2D> ().isKinematic = false;
				if (transform.GetComponent<BoxCollider2D> ()) {
					transform.GetComponent<BoxCollider2D> ().enabled = false;
				}
			}
		}
	}

}
