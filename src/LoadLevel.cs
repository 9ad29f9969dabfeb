/*
 * Controls one level button on the level ring. It reads its number from its name, shows a locked
 * or unlocked icon, lights zero to three star children from the world's star string, and on a tap
 * opens the upgrade page for its level. The lock state compares clevel with the world's highest
 * unlocked level, stored under LevelsData[selectedWorld-1]. BS_Menu.CheckLevels calls CheckLocks
 * on every active button when the level page opens.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour
{

	public bool isLocked;

	public static LoadLevel mee;
	public int clevel;
	public static int lvlnum;
	[HideInInspector]
	public int StarCount;
	void Awake()
	{
			mee = this;
	}

	void Start()
	{
		
		// A name such as "Level_7" splits into "Level" and "7", giving clevel 7. Only unlocked
		// buttons parse their name; locked ones keep the Inspector value.
		if (name.StartsWith("Level")&& !isLocked)
		{
			string[] names = name.Split('_');

			clevel = int.Parse(names[1]);
		}
		starSetupFun();
	}

	public  void CheckLocks()
	{
		starSetupFun();

		if (clevel == 1)
		{
			isLocked =false;
		}
		// Example: a stored value of 4 unlocks levels 1 to 4 and locks 5 and up. Level 1 stays
		// unlocked even when the key is missing, because GetInt then returns 0.
		if (clevel <= PlayerPrefs.GetInt(StoreManager.LevelsData[SelectWorld_BM.selectedWorld-1]) || clevel == 1)
		{
			isLocked = false;

		}
		else
		{
			isLocked = true;

		}
		GameObject lockIcon = transform.FindChild("Lock_N_Unlock").gameObject;
		if (!isLocked)
		{
			// Only the newest unlocked level animates its lock opening, after a 1 s delay, and
			// only when the page is reached from a Next Level click and the world's last level is
			// not yet unlocked.
			if (BS_Menu.isNextLevelClicked && clevel != 1 && clevel == PlayerPrefs.GetInt(StoreManager.LevelsData[SelectWorld_BM.selectedWorld-1]) && PlayerPrefs.GetInt(StoreManager.LevelsData[SelectWorld_BM.selectedWorld - 1]) < BS_Menu.totallevels)
			{
				iTween.RotateTo(lockIcon, iTween.Hash("x",180,"time", 1,"delay", 1, "islocal", true));
			}
			else
			{
				lockIcon.transform.localRotation = new Quaternion(0,180f,0,0);
			}
		}
		else
		{
			lockIcon.transform.localRotation = new Quaternion(0,0,180f,0);
		}
	}

	void OnMouseDown()
	{
		BS_Menu.directClick = true;
	}
	void OnMouseUp()
	{
		if (name.StartsWith("Level") && !isLocked)
		{
			// The 0.2 s delay lets BS_Menu.Update clear directClick if the release ended a drag,
			// so only a still tap opens the level.
			Invoke("AfterMouseUp", 0.2f);
		}
	}
	void AfterMouseUp()
	{
		if (BS_Menu.directClick)
		{
			LevelSelection.obj.Close();
			BS_Menu.Obj.GoUpgradePage(clevel);
		}
	}
	 void OnEnable()
	{
		// Pairing the subscription with OnDisable means only enabled buttons respond to
		// lvlUnlockSetupEvent.
		BS_Menu.lvlUnlockSetupEvent += lvlsUnlockSetupEventHandler;
	}

	 void OnDisable()
	{
		BS_Menu.lvlUnlockSetupEvent -= lvlsUnlockSetupEventHandler;
	}

	public void lvlsUnlockSetupEventHandler()
	{
		CheckLocks();
		starSetupFun();
	}
	/// <summary>
	/// The digit at index clevel-1 of the world's star string sets how many of Star1 to Star3 are
	/// shown; '2' shows Star1 and Star2, and any non-digit shows none. For clevel above totallevels
	/// all stars are hidden, and the loop returns at the first child with another name. The index
	/// relies on strings padded by BS_Menu.StarsStringSet.
	/// </summary>
	public void starSetupFun()
	{
		int total = transform.childCount;
		for (int i = 0; i < total; i++)
		{
			char[] StarsChar = PlayerPrefs.GetString(StoreManager.LevelStarsData[SelectWorld_BM.selectedWorld-1]).ToCharArray();
			if (clevel> BS_Menu.totallevels)
			{
				if (transform.GetChild(i).name == "Star1")
				{
					transform.GetChild(i).gameObject.SetActive(false);
				}
				else if (transform.GetChild(i).name == "Star2")
				{
					transform.GetChild(i).gameObject.SetActive(false);
				}
				else if (transform.GetChild(i).name == "Star3")
				{
					transform.GetChild(i).gameObject.SetActive(false);
				}
				else
				{
					return;
				}
			}
			else
			{
				int levelIndex = clevel - 1;
				if (StarsChar[levelIndex] == '1')
				{
					if (transform.GetChild(i).name == "Star1")
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
					else if (transform.GetChild(i).name == "Star2")
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
					else if (transform.GetChild(i).name == "Star3")
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
					StarCount = 1;
				}
				else if (StarsChar[levelIndex] == '2')
				{
					if (transform.GetChild(i).name == "Star1")
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
					else if (transform.GetChild(i).name == "Star2")
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
					else if (transform.GetChild(i).name == "Star3")
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
					StarCount = 2;
				}
				else if (StarsChar[levelIndex] == '3')
				{
					if (transform.GetChild(i).name == "Star1")
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
					else if (transform.GetChild(i).name == "Star2")
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
					else if (transform.GetChild(i).name == "Star3")
					{
						transform.GetChild(i).gameObject.SetActive(true);
					}
					StarCount = 3;
				}
				else
				{
					if (transform.GetChild(i).name == "Star1")
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
					else if (transform.GetChild(i).name == "Star2")
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
					else if (transform.GetChild(i).name == "Star3")
					{
						transform.GetChild(i).gameObject.SetActive(false);
					}
					StarCount = 0;
				}
			}
		}
	}

}
