/*
 * Holds a unit's UI info and passes it, with the button's position, to the placement menu;
 * TurnMeOff passes null info instead.
 */
using UnityEngine;

public class UnitButton : MonoBehaviour 
{
	public PlacementMenu mPlacementMenu;
	private UnitUIInfo myInfo;

	public void AddInfo(UnitUIInfo info)
	{
		myInfo = info;
	}

	public void SendMe()
	{
		mPlacementMenu.HoverUnit(transform.position, false, myInfo);
	}

	public void TurnMeOff()
	{
		mPlacementMenu.HoverUnit(transform.position, true, null);
	}
}
