/// <summary>
/// The world chosen in the world picker, from 1 to 5.
/// </summary>
public class SelectWorld_BM
{
	public static int selectedWorld = 1;
}
