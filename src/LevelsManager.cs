using UnityEngine;

/// <summary>
/// The level loader: shows level levelToLoad, counted from zero, and hides the others.
/// </summary>
public class LevelsManager : MonoBehaviour
{
	public static int levelToLoad;
	public GameObject[] Levels;

	void Start()
	{
		for (int i = 0; i < Levels.Length; i++)
		{
			Levels[i].SetActive(i == levelToLoad);
		}
	}
}
