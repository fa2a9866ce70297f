using UnityEngine;
using Evbefen;

/// <summary>
/// Top-five board built from BaseGame.ranking and BaseGame.record after Util.Check_RankRecord.
/// </summary>
public class cm_rankers : MonoBehaviour {

	public void setRankData()
	{
		GameObject go_Root = this.gameObject;
		if(go_Root == null) return;
		
		Util.Check_RankRecord();
		
		GameObject _go, _go1;
		string tmp_str;
		SpriteText tmpText;

		bool isMe = false;

		int tmp_my_value = BaseGame.baseValues[BaseGame.myLineNumber].record;
		int tmp_rank_value = 0;

		for(int i=0; i<BaseGame.playerMaxCout; i++) {
			_go = ObjectTools.findChild(go_Root, "rank"+(i+1));
			if(_go == null) continue;

			_go1 = ObjectTools.findChild(_go, "num");
			UIStateToggleBtn tmpToggle = (UIStateToggleBtn)_go1.GetComponent("UIStateToggleBtn");
			if(tmpToggle != null) tmpToggle.SetToggleState(i);

			_go1 = ObjectTools.findChild(_go, "Name");
			tmp_str = BaseGame.humanObj[BaseGame.ranking[i]]._playerAttrs._playerName;
			char[] tmp_char = tmp_str.ToCharArray();

			bool isTitle = false;
			// Names longer than 6 characters whose 7th character is not '\0' are cut to 6
			// characters plus '.'.
			if(tmp_char.Length > 6
			&& tmp_char[6] != (char)0) {
				isTitle = true;
			}

			tmpText = _go1.GetComponent<SpriteText>();
			if(!isTitle) {
				tmpText.Text = tmp_str;
			} else {
				string tmp_str2 = tmp_str.Substring(0, 6);
				tmpText.Text = string.Format("{0}.", tmp_str2);
			}

			_go1 = ObjectTools.findChild(_go, "score");
			tmpText = (SpriteText)_go1.GetComponent("SpriteText");
			
			tmp_rank_value = BaseGame.record[i];
			tmpText.Text = Util.Convert_RecordText(BaseGame.gameIndex, tmp_rank_value, false);

			_go1 = ObjectTools.findChild(_go, "noN");
			tmpToggle = (UIStateToggleBtn)_go1.GetComponent("UIStateToggleBtn");

			if(tmpToggle != null) {
				// Only the first row whose name and record both match the player is marked as the
				// owner. Rows that look the same later on are shown as "other".
				if(!isMe
				&& tmp_str.Equals(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName)
				&& tmp_rank_value == tmp_my_value) {
				
					isMe = true;
					tmpToggle.SetToggleState("owner");
				} else {
					tmpToggle.SetToggleState("other");
				}
			}
		}
	}
	public void start_moveAni()
	{
		ObjectTools.panelBringInForward("UI_Rankers_Prefab");

		ObjectTools.panelBringInForward("rank1");
		ObjectTools.panelBringInForward("rank2");
		ObjectTools.panelBringInForward("rank3");
		ObjectTools.panelBringInForward("rank4");
		ObjectTools.panelBringInForward("rank5");
	}
	/// <summary>
	/// Dismisses the rows in the reverse order from start_moveAni.
	/// </summary>
	public void stop_moveAni()
	{
		ObjectTools.panelDismissBack("rank5");
		ObjectTools.panelDismissBack("rank4");
		ObjectTools.panelDismissBack("rank3");
		ObjectTools.panelDismissBack("rank2");
		ObjectTools.panelDismissBack("rank1");
	}
}
