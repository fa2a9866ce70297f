/// <summary>
/// The commands of the in-game scene queue (SceneStageManager): the scene's own ones, then the UI
/// ones that JoinGameUIMgmt.ShowCommonUI shows (it takes them as an int).
/// </summary>
public enum ESceneCommand
{
	SceneStateChange,
	SceneChangeSportMenu,
	RestartPlay,
	ShowUIImgFont,
	ShowUIGame,
	ShowUIWMRecordIntro,
	ShowUISetRecord,
	ShowUISetRanking,
	ShowUIPersonRecord,
	ShowUIRewardsPopup,
	ShowUIResult,
	ShowUIQuestResult,
	ShowUIPlayerList,
	ShowUIPlayer,
	ShowUIPlayerAbility,
}
