using UnityEngine;

/// <summary>
/// The menu's pages: Open shows one page and hides the others, Close hides them all.
/// </summary>
public class Menu_BikeMaster : MonoBehaviour
{
	public static Menu_BikeMaster instance;
	public static bool IsMultiPlayer;
	public GameObject[] Pages;

	void Awake()
	{
		instance = this;
	}

	public void Open(int page)
	{
		for (int i = 0; i < Pages.Length; i++)
		{
			Pages[i].SetActive(i == page);
		}
	}

	public void Close()
	{
		Open(-1);
	}
}
