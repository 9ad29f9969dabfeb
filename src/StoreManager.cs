/// <summary>
/// Names of the saved keys: each of the five worlds' highest open level and star string, and the
/// star, bought-star and coin totals.
/// </summary>
public class StoreManager
{
	public static string[] LevelsData = { "World1_Levels", "World2_Levels", "World3_Levels", "World4_Levels", "World5_Levels" };
	public static string[] LevelStarsData = { "World1_Stars", "World2_Stars", "World3_Stars", "World4_Stars", "World5_Stars" };
	public static string AllStarCount = "AllStarCount";
	public static string InAppStarCount = "InAppStarCount";
	public static string SavedGameCoins = "SavedGameCoins";
}
