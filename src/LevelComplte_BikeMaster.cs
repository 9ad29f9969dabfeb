using UnityEngine;

/// <summary>
/// The level complete page; the menu resets its star count each time it loads.
/// </summary>
public class LevelComplte_BikeMaster : MonoBehaviour
{
	public static int StarCount;
}
