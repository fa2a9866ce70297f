/// <summary>
/// What a UI scene command shows, passed as an int. SwimUITurn sends the rating banners by number:
/// 10 Awesome, 12 Good, 13 Miss.
/// </summary>
public enum EUICommandSubType
{
	ImgFontUIOnyourmark,
	ImgFontUIGetset,
	ImgFontUIReady,
	ImgFontUISetReady,
	ImgFontUIFoul,
	ImgFontUIGo,
	ImgFontUITimeout,
	ImgFontUIDisqualify,
	ImgFontUISpeedLocked,
	ImgFontUIAwesome = 10,
	ImgFontUIPerfect,
	ImgFontUIGood,
	ImgFontUIMiss,
	GameUIVisibleTrue,
	GameUIVisibleFalse,
	WMRecordIntroShow,
	WMRecordIntroHide,
	SetRecordShow,
	SetRecordHide,
	SetRankingShow,
	SetRankingHide,
	SetMissionSuccessReward,
	SetMissionFailReward,
	SetRewardStarType,
}
