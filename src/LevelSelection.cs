using UnityEngine;

/// <summary>
/// The level picker's page, under All_Levels; menuScriptRef holds the menu's pages.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	public static LevelSelection obj;
	public Menu_BikeMaster menuScriptRef;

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
