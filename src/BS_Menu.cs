/*
 * Runs the main-menu scene. It plays an intro camera sequence and then switches among four pages:
 * the menu, the world picker, the level ring and the upgrade page. Each switch toggles the pages'
 * root objects and moves the camera to a marker. Star progress is kept in PlayerPrefs as one digit
 * string per world: Awake pads these strings, CheckstarFun sums them into TotalaStarCount, and
 * CheckWolrdLock turns that sum plus purchased stars into the number of unlocked worlds. Update
 * shrinks a water particle effect at startup and turns horizontal mouse drags into spinning
 * inertia for the level ring, clearing directClick so LoadLevel can ignore drags. Static flags
 * carry state across scene loads: isFromNextscene skips the intro, and isNextLevelClicked opens
 * the level ring directly.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BS_Menu : MonoBehaviour
{

	/// <summary>
	/// Shared with LoadLevel and OnMouseDowns. Each press sets it true, Update clears it once the
	/// ring's spin passes 0.05 either way, and LoadLevel reads it 0.2 s after release to decide
	/// whether the press was a tap.
	/// </summary>
	public static bool directClick = true;

	/// <summary>
	/// Levels per world. Star strings are padded to this length, and LevelPosi holds one ring angle
	/// per level, so both assume 15.
	/// </summary>
	public static int totallevels = 15;

	public GameObject Water_heavy;
	public GameObject Camera;
	public GameObject All_Levels;
	public GameObject Pipe_Water;
	public GameObject Levels_water;
	public GameObject All_Worlds;
	public GameObject Menu_Set;
	public GameObject Upgrade_Stage;

	public GameObject LsCamPosi;
	public GameObject UPCamPosi;
	public GameObject MenuPosi;

	public GameObject Bike_Cam_pos1;
	public GameObject Bike_Cam_pos2;
	public GameObject Bike_Cam_pos3;
	public GameObject Title_Cam_pos;
	public GameObject World_posi;

	private int count;
	public static BS_Menu Obj;

	private bool isLevelSelection;
	private bool isWorldSelection;
	private bool onpress;
	private float xdiff;//x difference

	private float ParticleSize = 15;

	private float initx;
	public float MinVal;

	[HideInInspector]
	public float MaxVal;

	private int UnlockLevelNo;

	public static bool isFromNextscene = false;
	public static bool isNextLevelClicked = false;

	/// <summary>
	/// Index k holds the star total needed for world k+1; CheckWolrdLock reads entries 1 to 4 (30,
	/// 50, 75, 100).
	/// </summary>
	public static int[] unlockWorld = {0, 30, 50, 75, 100,100};
	/// <summary>
	/// Ring spin in degrees per frame; Update sets it from the drag and decays it after release.
	/// </summary>
	private float offset = 0.0023f;
//new coords
	Vector3[] LevelPosi = { new Vector3 (7.2f, 269.8f, 180), new Vector3 (7, 284.5f, 181.9f), new Vector3 (6.4f, 297.4f, 183.4f),
		new Vector3(5.3f, 312.25f, 184.9f), new Vector3(3.8f,327.6f, 186.12f), new Vector3(2.15f,342,186.87f),new Vector3(0.19f,357.77f,187.2f),
		new Vector3(358.5f,11.35f,187.04f),  new Vector3(356.86f,24.98f,186.5f),new Vector3(355.5f,38.17f,185.6f), new Vector3(354.12f,54.22f,184.13f),
		new Vector3(353.5f,68.32f,182.58f), new Vector3(352.86f,82.83f,180.83f),new Vector3(352.87f,96.80f,179.09f),new Vector3(353.38f,112.4f,177.2f)};


	public UpgradePage_BikeMaster upgradeScriptRef ;
	public GameObject Menu_Bike;
	public GameObject Anim_bike;
	public GameObject PlayBtn;
	public Menu_BikeMaster MenuReff;

	private int Index;
	private Vector3 Lv_posi;
	private Quaternion Lv_rot;
	public static int AllStarCount;
	public TextMesh TotalStarCount;
	public static bool isSavedbuttonClicked;

	public static int UnlockStarCount;

	public static int[] inAppStarCount = new int[4];
	void Awake()
	{
		// Padding runs before any code reads the star strings, so every level's digit can be
		// indexed safely.
		StarsStringSet();
		Obj = this;
	}

	void Start()
	{
		Menu_Set.SetActive(true);
		Lv_posi = All_Levels.transform.position;
		Lv_rot = All_Levels.transform.rotation;
		Levels_water.SetActive(false);
		All_Levels.SetActive(false);
		All_Worlds.SetActive(false);
		Upgrade_Stage.SetActive(false);

		// On first run, each world's highest unlocked level is set to 1, so level 1 always opens.
		for (int i = 0; i < StoreManager.LevelsData.Length; i++)
		{
			if (!PlayerPrefs.HasKey(StoreManager.LevelsData[i]))
			{
				PlayerPrefs.SetInt(StoreManager.LevelsData[i], 1);//For all worlds
			}
		}
		// On a later run the saved total is loaded here, but CheckWolrdLock below recomputes
		// AllStarCount from TotalaStarCount.
		if (!PlayerPrefs.HasKey(StoreManager.AllStarCount))
		{
			PlayerPrefs.SetInt(StoreManager.AllStarCount, BS_Menu.AllStarCount);
		}
		else
		{
			BS_Menu.AllStarCount = PlayerPrefs.GetInt(StoreManager.AllStarCount);
		}
		if (!PlayerPrefs.HasKey(StoreManager.InAppStarCount))
		{
			PlayerPrefs.SetInt(StoreManager.InAppStarCount, 0);
		}
		CheckWolrdLock();

		Time.timeScale = 1;
		isLevelSelection = false;
		isWorldSelection = false;
		Camera.GetComponent<Camera> ().fieldOfView = 60;

		// On first entry the intro plays. The camera tweens to Bike_Cam_pos2 over 4 s after a 1 s
		// delay, ChangeCam cuts away at 3 s, Main_Menu_pos follows 2 s later, and Menu_Final_View
		// schedules ShowMenu 5 s after that. The static flag makes later loads of this scene skip
		// the intro.
		if (!BS_Menu.isFromNextscene)
		{
			Invoke("ChangeCam", 3);
			BS_Menu.isFromNextscene = true;
			iTween.MoveTo(Camera, iTween.Hash("position", Bike_Cam_pos2.transform.position, "time", 4, "delay", 1, "islocal", true));
		}
		else 
		{
			if (BS_Menu.isNextLevelClicked)
			{
				Menu_Bike.SetActive(true);
				Anim_bike.SetActive(false);
				Pipe_Water.SetActive(false);
				ShowLevels();
			}
			else
			{
				Menu_Bike.SetActive(true);
				Anim_bike.SetActive(false);
				Pipe_Water.SetActive(false);
				ShowMenu();
			}
		}	
		LevelComplte_BikeMaster.StarCount = 3;
	}
	void CheckWolrdLock()
	{
		AllStarCount = 0;
		UnlockStarCount = 0;
		for (int i = 0; i < TotalaStarCount.Length; i++)
		{
			AllStarCount += TotalaStarCount[i];
		}
		if (PlayerPrefs.GetInt(StoreManager.SavedGameCoins) > AllStarCount)//Checking saved totalAllstar not overlap during version upgrade
		{
			// When saved coins exceed the star sum they are added as well; otherwise only
			// purchased stars are added.
			UnlockStarCount = AllStarCount + PlayerPrefs.GetInt(StoreManager.InAppStarCount) + PlayerPrefs.GetInt(StoreManager.SavedGameCoins);
		}
		else
		{
			UnlockStarCount = AllStarCount + PlayerPrefs.GetInt(StoreManager.InAppStarCount);
		}

		// Example: world sums of 15 and 12 plus 5 purchased stars give 32, which reaches 30 but
		// not 50, so 2 unlocked worlds are stored. Below 30 the key is left unchanged.
		if (UnlockStarCount >= unlockWorld[4])
		{
			PlayerPrefs.SetInt(PlayerPrefManager.levels_Wa_Unlocked, 5);
		}
		else if (UnlockStarCount >= unlockWorld[3])
		{
			PlayerPrefs.SetInt(PlayerPrefManager.levels_Wa_Unlocked, 4);
		}
		else if (UnlockStarCount >= unlockWorld[2])
		{
			PlayerPrefs.SetInt(PlayerPrefManager.levels_Wa_Unlocked, 3);
		}
		else if (UnlockStarCount >= unlockWorld[1])
		{
			PlayerPrefs.SetInt(PlayerPrefManager.levels_Wa_Unlocked, 2);
		}
		Debug.Log("AllStarCount--------" + AllStarCount + " =:levels_Wa_Unlocked:===" + PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wa_Unlocked, 1));
	}
	void ChangeCam()
	{
		// Stopping the tween first keeps it from overriding the snap to Bike_Cam_pos3.
		iTween.Stop(Camera);
		Camera.transform.position = Bike_Cam_pos3.transform.position;
		Camera.transform.rotation = Bike_Cam_pos3.transform.rotation;
		Invoke("Main_Menu_pos", 2);

	}
	void Main_Menu_pos()
	{
		Anim_bike.SetActive(false);
		Menu_Bike.SetActive(true);
		Camera.transform.position = Title_Cam_pos.transform.position;
		Camera.transform.rotation = Title_Cam_pos.transform.rotation;
		Menu_Final_View();
	}

	void Menu_Final_View()
	{
		Pipe_Water.SetActive(false);
		// This 10 s glide is cut short: ShowMenu, invoked 5 s later, stops it and snaps the camera
		// to MenuPosi.
		iTween.MoveTo(Camera,iTween.Hash("position",MenuPosi.transform.position,"time",10,"delay",0,"islocal",true));
		Camera.transform.rotation = MenuPosi.transform.rotation;
		MenuReff.Open(0);
		PlayBtn.SetActive(true);
		Invoke("ShowMenu",5);
	}
	public delegate void lvlSetup();
	public static event lvlSetup lvlUnlockSetupEvent;

	public delegate void WorldSetup();
	public static event WorldSetup WorldlUnlockSetupEvent;


	public void MoveCam(GameObject obj)
	{
		Camera.transform.position = obj.transform.position;
		Camera.transform.rotation = obj.transform.rotation;
	}
	public void ShowLevels()
	{
		All_Worlds.SetActive(false);
		Upgrade_Stage.SetActive(false);
		Menu_Set.SetActive(false);
		// The stored value is the world's highest unlocked level, counted from 1. It chooses the
		// ring angle below, so it must stay within 1 to 15 to index LevelPosi.
		UnlockLevelNo=PlayerPrefs.GetInt(StoreManager.LevelsData[SelectWorld_BM.selectedWorld-1],1);
		WolrdSelection.obj.Close();
		isLevelSelection = true;
		isWorldSelection = false;
		All_Levels.SetActive(true);
		Levels_water.SetActive(true);
		All_Levels.transform.position = Lv_posi;
		All_Levels.transform.eulerAngles = LevelPosi[UnlockLevelNo - 1];
		Debug.Log("UnlockLevelNo:=" + LevelPosi[UnlockLevelNo - 1]);		
		Camera.GetComponent<Camera> ().fieldOfView = 60;
		if (Menu_BikeMaster.instance)
		{
			Menu_BikeMaster.instance.Close();
		}
		MoveCam(LsCamPosi);
		LevelSelection.obj.Open();
		// MoveFrom starts the camera 25 units back along local z and brings it in over 0.5 s.
		iTween.MoveFrom(Camera, iTween.Hash("z", -25, "time", 0.5, "delay", 0.1, "easetype", iTween.EaseType.linear, "islocal", true));
		CheckLevels();
		// Cleared after CheckLevels, so the lock-opening animation that LoadLevel.CheckLocks
		// starts plays only once per Next Level click.
		BS_Menu.isNextLevelClicked = false;
		Camera.GetComponent<CameraFilterPack_Blur_BlurHole>().enabled = false;
	}
	public void ShowWorlds()
	{
		// Star sums are refreshed before CheckWorld, so the unlock count and the label use current
		// progress.
		CheckstarFun();
		All_Worlds.SetActive(true);
		Upgrade_Stage.SetActive(false);
		All_Levels.SetActive(false);
		Levels_water.SetActive(false);
		Menu_Set.SetActive(false);
		iTween.Stop(Camera);
		// Cancels the intro's pending ShowMenu so it cannot pull the camera away from the world
		// picker.
		CancelInvoke("ShowMenu");
		isLevelSelection = false;
		isWorldSelection = true;
		Camera.GetComponent<Camera> ().fieldOfView = 60;
		if (Menu_BikeMaster.instance)
		{
			Menu_BikeMaster.instance.Close();
		}
		MoveCam(World_posi);
		Camera.GetComponent<CameraFilterPack_Blur_BlurHole>().enabled = false;
		CheckWorld();
		WolrdSelection.obj.Open();
		int current = PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wa_Unlocked, 1);
		// The unlocked count starts at 1 but the swipe index starts at 0, so 3 unlocked worlds put
		// the picker on index 2.
		SwipeControl.mee.currentValue = current - 1;
		// The label shows unlock stars out of 225 (75 * 3).
		TotalStarCount.text = UnlockStarCount + " / " + (75 * 3);
	}
	public void ShowMenu()
	{
		Menu_Set.SetActive(true);
		All_Worlds.SetActive(false);
		Upgrade_Stage.SetActive(false);
		All_Levels.SetActive(false);
		Levels_water.SetActive(false);
		iTween.Stop(Camera);
		// Clears a still-pending intro call when the menu is opened early.
		CancelInvoke("ShowMenu");
		PlayBtn.SetActive(true);
		Camera.GetComponent<Camera> ().fieldOfView = 60;
		Camera.transform.position = MenuPosi.transform.position;
		Camera.transform.rotation = MenuPosi.transform.rotation;
	}

	/// <summary>
	/// LevelNo starts at 1; for example, 4 sets RateLevelNo to 4 and levelToLoad to 3. This page
	/// narrows the field of view to 30 and turns the blur on; ShowLevels and ShowWorlds set the
	/// field of view back to 60 and the blur off.
	/// </summary>
	public void GoUpgradePage(int LevelNo = 1)
	{
		Upgrade_Stage.SetActive(true);
		All_Worlds.SetActive(false);
		All_Levels.SetActive(false);
		Levels_water.SetActive(false);
		Menu_Set.SetActive(false);
		print("LevelNo:=" + LevelNo);
		GameController.RateLevelNo  =LevelNo;
		LevelsManager.levelToLoad = LevelNo - 1;
		Camera.GetComponent<Camera>().fieldOfView = 30;
		upgradeScriptRef.Open();
		MoveCam(UPCamPosi);
		Camera.GetComponent<CameraFilterPack_Blur_BlurHole>().enabled = true;
	}



	/// <summary>
	/// Refreshes the lock icon and stars on each active level button under the ring.
	/// </summary>
	void CheckLevels()
	{
		LoadLevel[] lvls = All_Levels.GetComponentsInChildren<LoadLevel>();
		for (int i = 0; i < lvls.Length; i++)
		{
			lvls[i].CheckLocks();
		}
	}
	void CheckWorld()
	{
		CheckWolrdLock();
		selectingWorld[] worlds = All_Worlds.GetComponentsInChildren<selectingWorld>();
		for (int i = 0; i < worlds.Length; i++)
		{
			worlds[i].ShowStarsCount();
			worlds[i].CheckLocks();
		}		
	}

	void Update()
	{

		// Every 20 frames the water particles' maximum size drops by 1.2: 15, 13.8, down to 1.8
		// and then 0.6. It stops there because 0.6 is not above 1, giving 12 steps in all.
		if ((count % 20) == 0 && ParticleSize > 1f)
		{
			count = 0;
			ParticleSize -= 1.2f;

			Water_heavy.GetComponent<ParticleEmitter>().maxSize = ParticleSize;
		}

		if (ParticleSize > 0f)
		{
			count++;
		}
		if (isLevelSelection || isWorldSelection)
		{
			if (Input.GetMouseButtonDown(0))
			{
				onpress = true;
				initx = Input.mousePosition.x;
			}

			if (Input.GetMouseButtonUp(0))
			{
				onpress = false;
			}

			// While the button is held, offset is this frame's horizontal mouse move times 0.035;
			// a 100 px move gives 3.5 degrees. After release it decays by 5% per frame, so 3.5
			// falls below 0.05 after about 83 frames.
			if (onpress)
			{
				xdiff = Input.mousePosition.x - initx;
				initx = Input.mousePosition.x;
				offset = xdiff *0.035f;
			}
			else
			{
				offset = offset * 0.95f;
			}
			if (isLevelSelection)
			{
				All_Levels.transform.Rotate(0f, offset, 0f);
			}
			// Any spin faster than 0.05 either way marks the press as a drag.
			if (offset > 0.05f || offset < -0.05f)
			{
				BS_Menu.directClick = false;
			}
			else if (BS_Menu.directClick && Index < 10)
			{
				Index++;
			}
		}
	}
	/// <summary>
	/// Pads each world's star string with '0' up to totallevels; for example, "312" gains twelve
	/// '0's. Strings already that long are left as they are.
	/// </summary>
	public static void StarsStringSet()
	{
		for (int i = 0; i < StoreManager.LevelStarsData.Length; i++)
		{
			string paddedStars = string.Empty;
			char[] StarsChar = PlayerPrefs.GetString(StoreManager.LevelStarsData[i], string.Empty).ToCharArray();
			if (BS_Menu.totallevels > StarsChar.Length)
			{
				for (int n = 0; n < BS_Menu.totallevels; n++)
				{
					if (n < StarsChar.Length)
					{
						paddedStars += StarsChar[n];
					}
					else
					{
						paddedStars += '0';
					}
				}
				PlayerPrefs.SetString(StoreManager.LevelStarsData[i], paddedStars);
			}
		}
	}
	void Closeit()
	{
	}
	/// <summary>
	/// Subscribes checkBack to the back event and appends "_" plus this object's name to the
	/// navigation string if the name is not already in it.
	/// </summary>
	public void UpdatePageStatus()
	{
		print("-- UpdatePageStatus " + BackNavController.pageNavigationStr);
		BackNavController.backfunctionEvent += checkBack;
		if (!BackNavController.pageNavigationStr.Contains(name))
		{
			BackNavController.pageNavigationStr = BackNavController.pageNavigationStr + "_" + name;
			BackNavController.Instance.Checklist(gameObject);
			print(" add this Name " + name);
		}
		print("-- After Updating Status " + BackNavController.pageNavigationStr);
	}
	/// <summary>
	/// The back key steps back one page: upgrade page, level picker, world picker, menu.
	/// </summary>
	void checkBack()
	{
		if (Upgrade_Stage.activeSelf)
		{
			ShowLevels();
		}
		else if (All_Levels.activeSelf)
		{
			ShowWorlds();
		}
		else if (All_Worlds.activeSelf)
		{
			ShowMenu();
			// ShowMenu only sets up the scene and camera, so the menu panel is reopened
			// separately.
			MenuReff.Open(0);
		}
	}
	int worldStars;
	int StarInd;
	public int[]  TotalaStarCount = new int[5];
	int LvNo = 15;
	int WdNo = 5;
	int StarCount;
	/// <summary>
	/// Each world's total is the sum of the '1', '2' and '3' digits among the first 15 characters
	/// of its star string, with any other character counting 0; "312000000000000" gives 6. The
	/// method indexes 15 characters, so it relies on the padding from StarsStringSet.
	/// </summary>
	public void CheckstarFun()
	{
		for (int i = 0; i < WdNo; i++)
		{
			char[] dataStr = PlayerPrefs.GetString(StoreManager.LevelStarsData[i]).ToCharArray();
			worldStars = 0;
			Obj.TotalaStarCount[i] = 0;
			for (int j = 0; j < LvNo; j++)
			{
				if (dataStr[j] == '1')
				{
					StarCount = 1;
				}
				else if (dataStr[j] == '2')
				{
					StarCount = 2;
				}
				else if (dataStr[j] == '3')
				{
					StarCount = 3;
				}
				else
				{
					StarCount = 0;
				}
				worldStars += StarCount;
			}
			TotalaStarCount[i] += worldStars;
		}
	}
}
