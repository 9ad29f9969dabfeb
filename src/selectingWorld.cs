using UnityEngine;

/// <summary>
/// One world of the world picker: shows its star total and its lock; a tap on an open world opens
/// its level picker.
/// </summary>
public class selectingWorld : MonoBehaviour
{
	public int World;
	public bool isLocked;
	public TextMesh StarsText;
	public GameObject Lock;

	public void ShowStarsCount()
	{
		StarsText.text = "" + BS_Menu.Obj.TotalaStarCount[World - 1];
	}

	/// <summary>
	/// Worlds above the stored open-world count are locked.
	/// </summary>
	public void CheckLocks()
	{
		isLocked = World > PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wa_Unlocked, 1);
		Lock.SetActive(isLocked);
	}

	void OnMouseDown()
	{
		BS_Menu.directClick = true;
	}

	void OnMouseUp()
	{
		if (!isLocked)
		{
			// Waits as a level button does, so a swipe starting here can clear directClick.
			Invoke("AfterMouseUp", 0.2f);
		}
	}

	void AfterMouseUp()
	{
		if (BS_Menu.directClick)
		{
			SelectWorld_BM.selectedWorld = World;
			BS_Menu.Obj.ShowLevels();
		}
	}
}
