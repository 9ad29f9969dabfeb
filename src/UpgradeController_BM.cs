using UnityEngine;

/// <summary>
/// Steps through the bikes on the upgrade stage, showing only the current one; the row stops at
/// both ends.
/// </summary>
public class UpgradeController_BM : MonoBehaviour
{
	public static UpgradeController_BM obj;
	public GameObject[] Items;
	public int currentItem;

	void Awake()
	{
		obj = this;
	}

	public void NextItem()
	{
		ShowItem(Mathf.Clamp(currentItem + 1, 0, Items.Length - 1));
	}

	public void PrevItem()
	{
		ShowItem(Mathf.Clamp(currentItem - 1, 0, Items.Length - 1));
	}

	void ShowItem(int item)
	{
		currentItem = item;
		for (int i = 0; i < Items.Length; i++)
		{
			Items[i].SetActive(i == item);
		}
	}
}
