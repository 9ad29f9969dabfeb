using UnityEngine;

/// <summary>
/// The level's state: the level played, counted from 1, the last save point and the stars collected.
/// </summary>
public class GameController : MonoBehaviour
{
	public static int RateLevelNo;
	public static Vector3 savepoint;
	public static int starsCollected;
}
