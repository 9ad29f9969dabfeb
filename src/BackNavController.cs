using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Back navigation: pages join the trail in pageNavigationStr, and the device back key raises
/// backfunctionEvent.
/// </summary>
public class BackNavController : MonoBehaviour
{
	public static BackNavController Instance;
	public static string pageNavigationStr = "";
	public delegate void BackFunction();
	public static event BackFunction backfunctionEvent;
	public List<GameObject> Pages = new List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	public void Checklist(GameObject page)
	{
		if (!Pages.Contains(page))
		{
			Pages.Add(page);
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && backfunctionEvent != null)
		{
			backfunctionEvent();
		}
	}
}
