using UnityEngine;

/// <summary>
/// The mission tray of a game scene (on "TrayMissionMgmt"): its panel slides in showing the
/// mission being played ("MissionText", the mission pack's text of the mission id) and out again.
/// </summary>
public class TrayMission : MonoBehaviour
{
	public void StartMoving()
	{
		SpriteText missionText = CommonMisc.GetComponent<SpriteText>(gameObject, "MissionText");
		if (missionText != null)
			Util_Language.instance.Set_spriteText(missionText, CM_TEXT.MISSION, BaseQuest.instance().mission_id.ToString());
		GetComponent<UIPanel>().BringIn();
	}

	public void EndMoving()
	{
		GetComponent<UIPanel>().Dismiss();
	}
}
