/*
 * Fills the ranker board from the ranking arrays in BaseGame and shows or hides its panels. Each
 * row named "rankN" gets its position, a possibly shortened name, a formatted record and an owner
 * or other mark; rows missing from the prefab are skipped.
 */
using UnityEngine;
using Evbefen;

public class cm_rankers : MonoBehaviour {

	public void setRankData()
	{
		GameObject go_Root = this.gameObject;
		if(go_Root == null) return;
		
		Util.Check_RankRecord();
		
		GameObject goRow, goChild;
		string playerName;
		SpriteText label;

		bool isMe = false;

		int myRecord = BaseGame.baseValues[BaseGame.myLineNumber].record;
		int rankRecord = 0;

		for(int i=0; i<BaseGame.playerMaxCout; i++) {
			goRow = ObjectTools.findChild(go_Root, "rank"+(i+1));
			if(goRow == null) continue;

			goChild = ObjectTools.findChild(goRow, "num");
			UIStateToggleBtn toggle = (UIStateToggleBtn)goChild.GetComponent("UIStateToggleBtn");
			if(toggle != null) toggle.SetToggleState(i);

			goChild = ObjectTools.findChild(goRow, "Name");
			playerName = BaseGame.humanObj[BaseGame.ranking[i]]._playerAttrs._playerName;
			char[] nameChars = playerName.ToCharArray();

			bool isLongName = false;
			// A name longer than six characters whose seventh character is not '\0' is cut to six
			// plus a dot, so "Alexander" shows as "Alexan.".
			if(nameChars.Length > 6
			&& nameChars[6] != (char)0) {
				isLongName = true;
			}

			label = goChild.GetComponent<SpriteText>();
			if(!isLongName) {
				label.Text = playerName;
			} else {
				label.Text = string.Format("{0}.", playerName.Substring(0, 6));
			}

			goChild = ObjectTools.findChild(goRow, "score");
			label = (SpriteText)goChild.GetComponent("SpriteText");
			
			rankRecord = BaseGame.record[i];
			label.Text = Util.Convert_RecordText(BaseGame.gameIndex, rankRecord, false);

			goChild = ObjectTools.findChild(goRow, "noN");
			toggle = (UIStateToggleBtn)goChild.GetComponent("UIStateToggleBtn");

			// The owner mark goes to the first row whose name and record both match the player's
			// own; isMe keeps later matching rows marked as other.
			if(toggle != null) {
				if(!isMe
				&& playerName.Equals(BaseGame.humanObj[BaseGame.myLineNumber]._playerAttrs._playerName)
				&& rankRecord == myRecord) {
				
					isMe = true;
					toggle.SetToggleState("owner");
				} else {
					toggle.SetToggleState("other");
				}
			}
		}
	}
	/// <summary>
	/// Brings the board and its five rows forward; stop_moveAni sends the rows back from rank5 to
	/// rank1 and leaves the board itself in place.
	/// </summary>
	public void start_moveAni()
	{
		ObjectTools.panelBringInForward("UI_Rankers_Prefab");

		ObjectTools.panelBringInForward("rank1");
		ObjectTools.panelBringInForward("rank2");
		ObjectTools.panelBringInForward("rank3");
		ObjectTools.panelBringInForward("rank4");
		ObjectTools.panelBringInForward("rank5");
	}
	public void stop_moveAni()
	{
		ObjectTools.panelDismissBack("rank5");
		ObjectTools.panelDismissBack("rank4");
		ObjectTools.panelDismissBack("rank3");
		ObjectTools.panelDismissBack("rank2");
		ObjectTools.panelDismissBack("rank1");
	}
}
