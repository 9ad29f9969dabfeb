using UnityEngine;

/// <summary>
/// The world picker's page, under All_Worlds.
/// </summary>
public class WolrdSelection : MonoBehaviour
{
	public static WolrdSelection obj;

	void Awake()
	{
		obj = this;
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
