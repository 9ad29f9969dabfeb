using UnityEngine;

/// <summary>
/// Saved values: the key of the open-world count, and typed reads.
/// </summary>
public class PlayerPrefManager
{
	public static string levels_Wa_Unlocked = "levels_Wa_Unlocked";

	public static int getIntVal(string key, int defaultVal)
	{
		return PlayerPrefs.GetInt(key, defaultVal);
	}
}
