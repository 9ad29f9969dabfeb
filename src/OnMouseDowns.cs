/*
 * Routes presses on menu objects by their GameObject name. playBtn opens the world picker, Ride
 * starts the chosen level from the upgrade page, Next_Bike and Prev_Bike step through bikes, and
 * Wrld_Back returns to the menu. Every press also sets directClick, just as a level button press
 * does.
 */
using UnityEngine;

public class OnMouseDowns : MonoBehaviour
{
	void OnMouseDown()
	{
		BS_Menu.directClick = true;
		if (gameObject.name == "playBtn")
		{
			BS_Menu.Obj.ShowWorlds();
			print("SwipeControl.mee.currentValue  " + SwipeControl.mee.currentValue);
			if (SoundManager.obj) SoundManager.obj.Buttonclicksound();
		}
		if (gameObject.name == "Ride")
		{
			
			UpgradePage_BikeMaster.instance.GotoLevel(gameObject);
			if (SoundManager.obj) SoundManager.obj.Buttonclicksound();
		}
		if (gameObject.name == "Next_Bike")
		{
			UpgradeController_BM.obj.NextItem();
			if (SoundManager.obj) SoundManager.obj.Buttonclicksound();
		}
		if (gameObject.name == "Prev_Bike")
		{
			UpgradeController_BM.obj.PrevItem();
			if (SoundManager.obj) SoundManager.obj.Buttonclicksound();
		}
		if (gameObject.name == "Wrld_Back")
		{
			BS_Menu.Obj.ShowMenu();
			LevelSelection.obj.menuScriptRef.Open(0);
		}
	}

}
