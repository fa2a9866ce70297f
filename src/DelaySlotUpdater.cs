/*
 * SlotUpdate arms a shared 0.4-second timer. Update counts it down, then refreshes menu_main's
 * slot display for BaseGame.slotIndex. If that slot is empty, it first moves to a nearby one with
 * Util.Select_NearSlot.
 */
using UnityEngine;

public class DelaySlotUpdater : MonoBehaviour
{
	private static float _time = 0;
	private static bool _update = false;

	private menu_main 	_menu_main;

	//=========================================================================================================================

	void Start()
	{
		GameObject obj = GameObject.Find("Menu_Control");
		if (obj != null)
			this._menu_main = (menu_main)obj.GetComponent("menu_main");
	}

	void Update()
	{
		if (_update)
		{
			_time -= Time.deltaTime;
			if (_time <= 0.0f)
			{
				_time = 0.0f;
				_update = false;

				if (this._menu_main != null)
				{
					if (Util.Check_SlotEmpty(BaseGame.slotIndex) == false)
						this._menu_main.Set_SlotData(BaseGame.slotIndex);
					else
					{ // 슬롯에 데이터가 없으면.
						Util.Select_NearSlot(BaseGame.slotIndex, false);
						this._menu_main.Set_SlotData(BaseGame.slotIndex);
					}
				}
			}
		}
	}

	//=========================================================================================================================

	public static void SlotUpdate()
	{
		_update = true;
		// Calling this again before the timer expires restarts the countdown, so only one refresh
		// follows.
		_time = 0.4f;
	}
}
