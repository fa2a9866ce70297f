using UnityEngine;

/// <summary>
/// The first view of the trophy screen: a toggle button for each trophy of the table, in the
/// table's order.
/// </summary>
public class TpFirstView : MonoBehaviour
{
	/// <summary>
	/// Shows each trophy as won (state 1, its Goal set) or not yet (state 0).
	/// </summary>
	public void UpdateButton()
	{
		NMB_Reader.CNMB_TROPHY trophy = NmbManager.GetTrophy();
		UIStateToggleBtn[] buttons = GetComponentsInChildren<UIStateToggleBtn>();
		for (int i = 0; i < buttons.Length && i < trophy.m_Container.Count; ++i)
			buttons[i].SetToggleState(((CommonVariables.CTROPHY)trophy.m_Container[i]).Goal > 0 ? 1 : 0);
	}
}
