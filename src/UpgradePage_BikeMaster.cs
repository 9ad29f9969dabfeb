using UnityEngine;

/// <summary>
/// The upgrade page, under Upgrade_Stage. Its Ride button loads the level scene, where
/// LevelsManager opens the chosen level.
/// </summary>
public class UpgradePage_BikeMaster : MonoBehaviour
{
	public static UpgradePage_BikeMaster instance;

	void Awake()
	{
		instance = this;
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void GotoLevel(GameObject button)
	{
		Application.LoadLevel("Level");
	}
}
