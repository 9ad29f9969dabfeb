using UnityEngine;

/// <summary>
/// The level's help page and save point effect.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager instance;
	public GameObject SavePointEffect;
	public GameObject HelpPage;

	void Awake()
	{
		instance = this;
	}

	public void ShowHelpPage()
	{
		HelpPage.SetActive(true);
	}
}
