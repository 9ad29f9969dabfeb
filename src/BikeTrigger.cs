/*
 * Reacts when the bike touches a course object, using 3D and 2D handlers with the same logic that
 * differ only in the name of the bike body collider. On a Bomb-tagged object, a wheel collider
 * plays a sound. Otherwise, when the bike body enters, a save point records
 * GameController.savepoint and plays its effects, and a star removes its parent object and adds
 * one to starsCollected.
 */
using UnityEngine;

public class BikeTrigger : MonoBehaviour
{
	private Component aaaC;
	public triggerType Type;
	public enum triggerType { isSavePoint, isStar }
	public Animator Anim;
	void Start()
	{

	}

	void OnTriggerEnter(Collider col)
	{
		Debug.Log(" hit with " + col.transform.name);
		if (gameObject.tag == "Bomb")
		{
			if (col.gameObject.name == "coll_front_wheel" || col.gameObject.name == "coll_rear_wheel")
			{
				if (SoundManager.obj)
				SoundManager.obj.PlaySource2Clip(7, 0);
			}
		}
		else if (col.gameObject.name == "body trigger")
		{
			Debug.Log("bike collision...");
			if (Type == triggerType.isSavePoint)
			{
				// A save point named HELP shows the help page instead and deactivates itself, so
				// it fires once and records no checkpoint.
				if(this.gameObject.name == "HELP")
				{
					GameManager.instance.ShowHelpPage();
					this.gameObject.SetActive(false);
					return;
				}
				// In multiplayer, save points record nothing and play no effects.
				if (!Menu_BikeMaster.IsMultiPlayer)
				{
					GameController.savepoint = transform.position;
					if (SoundHandler.instance)
					{
						SoundHandler.instance.PlayClip(SoundHandler.instance.SavePoint);
					}
					if (Anim != null)
					{
						if (!Anim.GetBool("save"))
						{
							Anim.SetBool("save", true);
						}
						// The effect spawns 1 unit up and 3 units along z from the animated
						// object, on every entry, even after the save flag is already set.
						Instantiate(GameManager.instance.SavePointEffect, Anim.gameObject.transform.position + new Vector3(0, 1, 3), Quaternion.identity);
					}
				}
			}
			else if (Type == triggerType.isStar)
			{
				Destroy(transform.parent.gameObject);
				GameController.starsCollected++;
			}
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		Debug.Log(" hit with " + col.transform.name);
		if (gameObject.tag == "Bomb")
		{
			if (col.gameObject.name == "coll_front_wheel" || col.gameObject.name == "coll_rear_wheel")
			{
				if (SoundManager.obj)
					SoundManager.obj.PlaySource2Clip(7, 0);

			}
		}
		else if (col.gameObject.name == "BikeCollisionBody")
		{
			Debug.Log("bike collision...");
			if (Type == triggerType.isSavePoint)
			{
				if (this.gameObject.name == "HELP")
				{
					GameManager.instance.ShowHelpPage();
					this.gameObject.SetActive(false);
					return;
				}
				if (!Menu_BikeMaster.IsMultiPlayer)
				{
					GameController.savepoint = transform.position;
					if (SoundHandler.instance)
					{
						SoundHandler.instance.PlayClip(SoundHandler.instance.SavePoint);
					}
					if (Anim != null)
					{
						if (!Anim.GetBool("save"))
						{
							Anim.SetBool("save", true);
						}
						Instantiate(GameManager.instance.SavePointEffect, Anim.gameObject.transform.position + new Vector3(0, 1, 3), Quaternion.identity);
					}
				}
			}
			else if (Type == triggerType.isStar)
			{
				Destroy(transform.parent.gameObject);
				GameController.starsCollected++;
			}
		}
	}

}
