using UnityEngine;

/// <summary>
/// World picker swipe: a drag of more than MinSwipe pixels steps currentValue, the index of the
/// world in front, one world on, and the row of worlds moves so that world stands in front.
/// </summary>
public class SwipeControl : MonoBehaviour
{
	public static SwipeControl mee;
	public int currentValue;
	public float Spacing = 10;
	public float MinSwipe = 30;
	private float startx;

	void Awake()
	{
		mee = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			startx = Input.mousePosition.x;
		}
		if (Input.GetMouseButtonUp(0) && Mathf.Abs(Input.mousePosition.x - startx) > MinSwipe)
		{
			// A drag to the left brings the next world in; a swipe is not a tap.
			int step = Input.mousePosition.x < startx ? 1 : -1;
			currentValue = Mathf.Clamp(currentValue + step, 0, GetComponentsInChildren<selectingWorld>().Length - 1);
			BS_Menu.directClick = false;
		}
		transform.position = new Vector3(-currentValue * Spacing, transform.position.y, transform.position.z);
	}
}
