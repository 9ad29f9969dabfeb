/*
 * Drives the game's scripts through Host's scenes and typed commands and checks the scene state
 * and saved values that follow. Each test starts from the constructor's reset of PlayerPrefs and
 * the scripts' static fields. It then builds up progress with commands such as "stars" and
 * "unlocked", reaches a page by clicks and waits, and asserts what is shown, where objects stand
 * and which statics changed. Small helpers look objects up by name and turn positions and
 * rotations into strings, so comparisons are rounded.
 */
using System;
using UnityEngine;
using Xunit;
using static Host;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the scripts do, through the host's scenes and typed commands, then the rules they rest on.
/// </summary>
public class ScriptTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. Static fields
	/// outlive the instance, and without this reset one test's progress, world or save point would
	/// leak into the next.
	/// </summary>
	public ScriptTests()
	{
		PlayerPrefs.DeleteAll();
		BS_Menu.isFromNextscene = false;
		BS_Menu.isNextLevelClicked = false;
		SelectWorld_BM.selectedWorld = 1;
		Menu_BikeMaster.IsMultiPlayer = false;
		GameController.starsCollected = 0;
		GameController.savepoint = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Commands run in order, each one finishing before the next starts, so a "wait" always follows
	/// the clicks before it.
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Do(line);
		}
	}

	// Saved progress, then the Menu scene loaded again, as after the first launch.
	static void Menu(params string[] saved)
	{
		// Progress commands run before the scene loads, so the menu reads them as it starts.
		Run(saved);
		// With this flag set, the menu is expected to skip the intro. After 0.1 seconds the camera
		// already stands at MenuPosi, where the intro takes about twelve seconds to arrive.
		BS_Menu.isFromNextscene = true;
		Run("load Menu", "wait 0.1");
	}

	static bool Shown(string name)
	{
		return Find(name).activeInHierarchy;
	}

	static string At(string name)
	{
		// Compared as text, so positions only need to agree to the precision of Vector3's string
		// form.
		return Find(name).transform.position.ToString();
	}

	static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	static GameObject Child(string name, string child)
	{
		return Find(name).transform.FindChild(child).gameObject;
	}

	static string Angles(Quaternion rotation)
	{
		// Quaternions q and -q give the same Euler angles, so comparing these three-decimal
		// strings treats equal turns as equal even when Quaternion values differ.
		Vector3 e = rotation.eulerAngles;
		return string.Format("{0:F3} {1:F3} {2:F3}", e.x, e.y, e.z);
	}

	static int OpenWorlds()
	{
		// Visiting the world picker and leaving it again returns the scene to the menu, so later
		// steps start from the same page.
		Run("click playBtn", "click Wrld_Back");
		return PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wa_Unlocked, 1);
	}

	static SoundManager Sound()
	{
		return Find("SoundManager").GetComponent<SoundManager>();
	}

	[Fact]
	public void IntroFliesToTheMenu()
	{
		// The intro is checked at 2, 4, 6 and 12 seconds: first a fixed point, then Bike_Cam_pos3,
		// then MenuPosi's rotation, and finally MenuPosi's position.
		Run("load Menu", "wait 2");
		Assert.Equal("(2.5, 0.0, 0.0)", At("Camera"));
		Run("wait 2");
		Assert.Equal(At("Bike_Cam_pos3"), At("Camera"));
		Run("wait 2");
		Assert.Equal(Find("MenuPosi").transform.rotation, Find("Camera").transform.rotation);
		Assert.True(Shown("playBtn") && Shown("MainPage") && Shown("Menu_Bike") && !Shown("Anim_bike"));
		Run("wait 6");
		Assert.Equal(At("MenuPosi"), At("Camera"));
		Assert.Equal(60, Find("Camera").GetComponent<Camera>().fieldOfView);
		Assert.Equal(1, PlayerPrefs.GetInt(StoreManager.LevelsData[4]));
	}

	[Fact]
	public void ReturnGoesToTheMenuOrTheLevelPicker()
	{
		Menu();
		Assert.True(Shown("Menu_Set") && !Shown("Pipe_Water"));
		Assert.Equal(At("MenuPosi"), At("Camera"));
		BS_Menu.isNextLevelClicked = true;
		Run("unlocked 1 2", "load Menu", "wait 2.1");
		Assert.True(Shown("LevelPage") && !Shown("Menu_Set"));
		Assert.Equal(Angles(Child("Level_1", "Lock_N_Unlock").transform.rotation), Angles(Child("Level_2", "Lock_N_Unlock").transform.rotation));
	}

	[Fact]
	public void WorldPickerShowsStarsLocksAndTheHighestOpenWorld()
	{
		// Stars are counted from the string digits. Fifteen threes make 45, and "3x21" makes 3+2+1
		// = 6 with the x skipped. Together that is 51 of 225, and 225 is three stars on each of 75
		// levels.
		Menu("stars 1 333333333333333", "stars 2 3x21");
		Run("click playBtn");
		Assert.Equal("51 / 225", Text("TotalStarCount"));
		Assert.Equal("45", Text("World_1"));
		Assert.Equal("6", Text("World_2"));
		Assert.True(!Child("World_3", "Lock").activeSelf && Child("World_4", "Lock").activeSelf);
		// With 45 stars, world 2 is the highest open world, and the picker starts on it.
		Assert.Equal(2, SwipeControl.mee.currentValue);
		Assert.Equal("Click", Sound().Source1.clip.name);
		// World_4 is locked, so tapping it leaves the world picker up.
		Run("click World_4", "wait 0.3");
		Assert.True(Shown("All_Worlds"));
	}

	[Fact]
	public void SwipeStepsTheWorldInFront()
	{
		Menu("stars 1 333333333333333");
		// A net drag of 100 from 300 to 200 leaves world 2 in front.
		Run("click playBtn", "press World_2 300", "move 250", "move 200", "release", "wait 0.3");
		Assert.Equal(2, SwipeControl.mee.currentValue);
		Assert.Equal(-20, Find("All_Worlds").transform.position.x);
		Assert.True(Shown("All_Worlds"));
		// A 60-unit drag the other way steps back to world 1.
		Run("press World_3 200", "move 260", "release");
		Assert.Equal(1, SwipeControl.mee.currentValue);
	}

	[Fact]
	public void TappingAWorldOpensItsLevelPicker()
	{
		Menu("stars 1 333333333333333", "unlocked 2 4", "stars 2 3210");
		Run("click playBtn", "click World_2", "wait 0.3");
		Assert.Equal(2, SelectWorld_BM.selectedWorld);
		Assert.True(Shown("LevelPage") && !Shown("All_Worlds"));
		Assert.Equal(Angles(Quaternion.Euler(5.3f, 312.25f, 184.9f)), Angles(Find("All_Levels").transform.rotation));
		for (int level = 1; level <= 4; level++)
		{
			for (int star = 1; star <= 3; star++)
			{
				// With "3210", level L shows star s only when s ≤ 4 − L: level 1 shows all three
				// stars and level 4 shows none.
				Assert.Equal(star <= 4 - level, Child("Level_" + level, "Star" + star).activeSelf);
			}
		}
		Assert.Equal(Angles(new Quaternion(0, 180, 0, 0)), Angles(Child("Level_4", "Lock_N_Unlock").transform.rotation));
		Assert.Equal(Angles(new Quaternion(0, 0, 180, 0)), Angles(Child("Level_5", "Lock_N_Unlock").transform.rotation));
		// Level_5 is beyond the four unlocked levels, so tapping it opens nothing.
		Run("click Level_5", "wait 0.3");
		Assert.False(Shown("Upgrade_Stage"));
	}

	[Fact]
	public void DragTurnsTheRingAndOpensNoLevel()
	{
		Menu("unlocked 1 3");
		Run("click playBtn", "click World_1", "wait 0.3", "press Level_3 100");
		Quaternion ring = Find("All_Levels").transform.rotation;
		Run("move 120");
		// A 20-unit drag from 100 to 120 turns the ring 0.7 degrees about Y.
		Assert.Equal(Angles(ring * Quaternion.Euler(0, 0.7f, 0)), Angles(Find("All_Levels").transform.rotation));
		Run("release");
		// After release, one further step of 0.665 is expected, which is 0.95 × 0.7.
		Assert.Equal(Angles(ring * Quaternion.Euler(0, 0.7f + 0.665f, 0)), Angles(Find("All_Levels").transform.rotation));
		Run("wait 0.3");
		Assert.False(Shown("Upgrade_Stage"));
	}

	[Fact]
	public void TappingAnOpenLevelOpensTheUpgradePage()
	{
		Menu("unlocked 1 3");
		Run("click playBtn", "click World_1", "wait 0.3", "click Level_3");
		// The upgrade page appears only after the wait below, not on the click itself.
		Assert.False(Shown("Upgrade_Stage"));
		Run("wait 0.2");
		Assert.True(Shown("UpgradePage") && !Shown("LevelPage"));
		Assert.Equal(3, GameController.RateLevelNo);
		// The level to load is one less than the tapped level number 3.
		Assert.Equal(2, LevelsManager.levelToLoad);
		Assert.Equal(At("UPCamPosi"), At("Camera"));
		Assert.Equal(30, Find("Camera").GetComponent<Camera>().fieldOfView);
		Assert.True(Find("Camera").GetComponent<CameraFilterPack_Blur_BlurHole>().enabled);
	}

	[Fact]
	public void BikeButtonsStepThroughTheBikesAndStopAtTheEnds()
	{
		Menu();
		Run("call BS_Menu GoUpgradePage 1", "click Prev_Bike");
		Assert.True(Shown("Bike_1"));
		// Stepping goes 1→2→3, the third Next stays on 3, and Prev goes to 2. Bike_2 showing
		// proves the steps stop at Bike_3.
		Run("click Next_Bike", "click Next_Bike", "click Next_Bike", "click Prev_Bike");
		Assert.True(!Shown("Bike_1") && Shown("Bike_2") && !Shown("Bike_3"));
	}

	[Fact]
	public void RideLoadsTheChosenLevel()
	{
		Menu();
		Run("call BS_Menu GoUpgradePage 4", "click Ride", "wait 0.1");
		Assert.True(Shown("Level_4") && !Shown("Level_1"));
	}

	[Fact]
	public void WorldBackReturnsToTheMenu()
	{
		Menu();
		Run("click playBtn", "click Wrld_Back");
		Assert.True(Shown("Menu_Set") && Shown("MainPage") && !Shown("All_Worlds"));
	}

	[Fact]
	public void WaterShrinksEveryTwentyFrames()
	{
		// 0.3334 seconds is twenty times 0.0167. Over that span maxSize drops from 13.8 to 12.6,
		// and after a long wait it rests at 0.6.
		Run("load Menu", "wait 0.0167");
		ParticleEmitter water = Find("Water_heavy").GetComponent<ParticleEmitter>();
		Assert.Equal(13.8, water.maxSize, 3);
		Run("wait 0.3334");
		Assert.Equal(12.6, water.maxSize, 3);
		Run("wait 10");
		Assert.Equal(0.6, water.maxSize, 3);
	}

	[Fact]
	public void BackKeyStepsBackOnePage()
	{
		// This static is not cleared by the constructor, so it is emptied here before the page
		// history is built.
		BackNavController.pageNavigationStr = "";
		Menu("unlocked 1 2");
		Run("call BS_Menu UpdatePageStatus", "click playBtn", "click World_1", "wait 0.3", "click Level_2", "wait 0.3");
		Assert.Equal("_BS_Menu", BackNavController.pageNavigationStr);
		Run("key escape");
		Assert.True(Shown("LevelPage") && !Shown("Upgrade_Stage"));
		Run("key escape");
		Assert.True(Shown("All_Worlds") && !Shown("All_Levels"));
		Run("key escape");
		Assert.True(Shown("Menu_Set") && Shown("MainPage") && !Shown("All_Worlds"));
	}

	[Fact]
	public void UnlockRuleCountsBoughtStarsAndCoinsOnlyAboveTheEarnedTotal()
	{
		// Nine threes and a two earn 29 stars and open one world, and 30 earned stars open a
		// second one. After that, coins of 30 change nothing while 31 open a third world. Bought
		// stars of 45, then 70, open four, then five.
		Menu("stars 1 333333333200000");
		Assert.Equal(1, OpenWorlds());
		Run("stars 1 333333333300000");
		Assert.Equal(2, OpenWorlds());
		PlayerPrefs.SetInt(StoreManager.SavedGameCoins, 30);
		Assert.Equal(2, OpenWorlds());
		PlayerPrefs.SetInt(StoreManager.SavedGameCoins, 31);
		Assert.Equal(3, OpenWorlds());
		PlayerPrefs.SetInt(StoreManager.SavedGameCoins, 0);
		PlayerPrefs.SetInt(StoreManager.InAppStarCount, 45);
		Assert.Equal(4, OpenWorlds());
		PlayerPrefs.SetInt(StoreManager.InAppStarCount, 70);
		Assert.Equal(5, OpenWorlds());
	}

	[Fact]
	public void StarStringsArePaddedAndCountOnlyOneToThree()
	{
		Menu("stars 1 3x2", "stars 2 3333333333333343");
		// Short strings are padded with zeros to 15 characters, and longer strings are stored as
		// given.
		Assert.Equal("3x2000000000000", PlayerPrefs.GetString(StoreManager.LevelStarsData[0]));
		Assert.Equal("3333333333333343", PlayerPrefs.GetString(StoreManager.LevelStarsData[1]));
		Run("click playBtn");
		Assert.Equal("5", Text("World_1"));
		// Only the first 15 characters count, and digits outside 1 to 3 are skipped.
		// "3333333333333343" gives fourteen threes, which is 42; the 4 and the trailing 3 are
		// ignored.
		Assert.Equal("42", Text("World_2"));
	}

	[Fact]
	public void LevelTriggersWork()
	{
		Run("load Level", "touch Bomb coll_front_wheel");
		Assert.Equal("Clip_7", Sound().Source2.clip.name);
		Run("touch HELP BikeCollisionBody");
		Assert.True(!Shown("HELP") && Shown("HelpPage"));
		Run("touch SavePoint BikeCollisionBody");
		Assert.Equal(30, GameController.savepoint.x);
		Assert.True(SoundHandler.instance.Source.isPlaying && Find("SavePoint").GetComponent<Animator>().GetBool("save"));
		// The save effect is spawned at the save point, x = 30.
		Assert.Equal("(30.0, 1.0, 3.0)", At("SaveEffect(Clone)"));
		Run("touch StarTrigger_1 BikeCollisionBody");
		Assert.Equal(1, GameController.starsCollected);
		// The collected star is gone, so looking it up throws.
		Assert.Throws<ArgumentException>(() => Find("Star_1"));
	}

	[Fact]
	public void TriggersTakeOnlyTheirColliders()
	{
		// Each trigger is touched by the wrong collider here: Bomb responds to wheels, and
		// SavePoint and StarTrigger_1 respond to BikeCollisionBody.
		Run("load Level", "touch Bomb BikeCollisionBody", "touch SavePoint coll_rear_wheel", "touch StarTrigger_1 coll_front_wheel");
		Assert.False(Sound().Source2.isPlaying || SoundHandler.instance.Source.isPlaying);
		Assert.Equal(0, GameController.starsCollected);
		Run("touch StarTrigger_1 body trigger", "touch SavePoint body trigger");
		Assert.Equal(1, GameController.starsCollected);
		Assert.Equal(30, GameController.savepoint.x);
	}

	[Fact]
	public void SavePointSkipsMultiplayerAndNeedsNoAnimator()
	{
		Run("load Level");
		Menu_BikeMaster.IsMultiPlayer = true;
		Run("touch SavePoint BikeCollisionBody");
		Assert.Equal(0, GameController.savepoint.x);
		Menu_BikeMaster.IsMultiPlayer = false;
		Find("SavePoint").GetComponent<BikeTrigger>().Anim = null;
		// Without an Animator, the save point still records x = 30 but spawns no effect.
		Run("touch SavePoint BikeCollisionBody", "touch SavePoint body trigger");
		Assert.Equal(30, GameController.savepoint.x);
		Assert.Throws<ArgumentException>(() => Find("SaveEffect(Clone)"));
	}

	[Fact]
	public void LiftsMoveToEndValOnce()
	{
		// Two touches leave the lift at y = 5, not 10, so the move happens once.
		Run("load Level", "touch Lift coll_front_wheel", "wait 1.5", "touch Lift coll_rear_wheel", "wait 1.5");
		Assert.Equal(5, Find("Lift").transform.position.y, 3);
		Run("touch Lift_Switch coll_front_wheel", "wait 1.5", "touch Lift_Switch coll_rear_wheel", "wait 1.5");
		Assert.Equal(5, Find("Lift_2").transform.position.y, 3);
		// The switch moves Lift_2 and stays where it is.
		Assert.Equal(0, Find("Lift_Switch").transform.position.y);
	}

	[Fact]
	public void HiddenTriggerTurnsThePathOnceAndFreesTheRoller()
	{
		Run("load Level", "wait 0.1");
		Assert.False(Find("Path_Trigger").GetComponent<Renderer>().enabled);
		Assert.True(Find("Roller").GetComponent<Rigidbody2D>().isKinematic);
		Run("touch Path_Trigger coll_rear_wheel", "touch Path_Trigger coll_front_wheel", "wait 1.1");
		Assert.Equal(90, Find("Path").transform.eulerAngles.z, 3);
		Find("Path").transform.rotation = Quaternion.identity;
		// After the path is reset to identity, a further touch does not turn it again.
		Run("touch Path_Trigger coll_front_wheel", "wait 1.1");
		Assert.Equal(0, Find("Path").transform.eulerAngles.z);
		Run("touch Roller_Trigger coll_rear_wheel");
		Assert.False(Find("Roller").GetComponent<Rigidbody2D>().isKinematic || Find("Roller_Trigger").GetComponent<BoxCollider2D>().enabled);
	}
}
