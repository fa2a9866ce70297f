/*
 * Routes game-state changes from shared code to whichever of three minigame controllers is active,
 * chosen by BaseGame.gameIndex. Start finds that game's starter object in the scene and caches its
 * main component, so only one controller field is ever filled and later calls rely on gameIndex
 * not changing after Start. Change_state maps a GAME_STATE onto the matching GGameState of that
 * controller's manager. For PROCESS_CHECK it instead picks one of three outcomes: a delayed reward
 * popup, a mission popup, or a delayed total-result state. The delays run as coroutines on this
 * MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Starter : MonoBehaviour {
    /// <summary>
    /// Only the field for the game selected in Start is assigned; the other two stay null.
    /// </summary>
    private ArcMain _arcMain;
    private DtrapMain _dtrapMain;
    private KayakMain _kayakMain;
	// Use this for initialization
	void Start () {
        
        // If gameIndex matches none of the three cases, no controller is cached, and every
        // per-game branch below is skipped.
        switch(BaseGame.gameIndex) {
            case (int)CM_GAMEINDEX.DOUBLETRAP: { // double trap
                    // GameObject.Find returns null when no active object has this name, and
                    // GetComponent on it then throws.
                    GameObject go = GameObject.Find("DtrapStarter");
                    _dtrapMain = go.GetComponent<DtrapMain>();
                    break;
                }
            case (int)CM_GAMEINDEX.ARCHERY: { // archery
                    GameObject go = GameObject.Find("ArcStarter");
                    _arcMain = go.GetComponent<ArcMain>();
                    break;
                }
            case (int)CM_GAMEINDEX.KAYAK: { // kayak
                    GameObject go = GameObject.Find("KayakStarter");
                    _kayakMain = go.GetComponent<KayakMain>();
                    break;
                }
        }
    }
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Must run after Start has cached the controller. GAME_STATE values without a case here are
    /// ignored.
    /// </summary>
    public void Change_state(GAME_STATE public_state_)
    {
        
        switch (public_state_)
        {
            case GAME_STATE.AWARDS_INIT:
                if (BaseGame.gameIndex == (int)CM_GAMEINDEX.DOUBLETRAP)
                {
                    _dtrapMain.getManager().setState(GGameState.AWARDS_INIT);
                }
                else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.ARCHERY)
                {
                    _arcMain.getManager().setState(GGameState.AWARDS_INIT);
                }
                else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)
                {
                    _kayakMain.getManager().setState(GGameState.AWARDS_INIT);
                }
                break;
            case GAME_STATE.ABILITY_INIT:
                if (BaseGame.gameIndex == (int)CM_GAMEINDEX.DOUBLETRAP)
                {
                    _dtrapMain.getManager().setState(GGameState.ABILITY_INIT);
                }
                else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.ARCHERY)
                {
                    _arcMain.getManager().setState(GGameState.ABILITY_INIT);

                }
                else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)
                {
                    _kayakMain.getManager().setState(GGameState.ABILITY_INIT);
                }
                break;
            // A retry wait is forwarded as the controller's RESTART state, not as a state of the
            // same name.
            case GAME_STATE.RETRYWAIT:
                if (BaseGame.gameIndex == (int)CM_GAMEINDEX.DOUBLETRAP)
                {
                    _dtrapMain.getManager().setState(GGameState.RESTART);
                }
                else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.ARCHERY)
                {
                    _arcMain.getManager().setState(GGameState.RESTART);
                }
                else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)
                {
                    _kayakMain.getManager().setState(GGameState.RESTART);
                }
                break;
            // The checks run in order and only the first match acts. Only the final fallback
            // advances the controller's own state; the other two hand off to the rewards popup.
            case GAME_STATE.PROCESS_CHECK:
                if (Util.Check_GameReward(BaseGame.isSetReward))
                {
                    // Schedules NEW_RECORD after one second, and delayState below acts on that
                    // state alone.
                    delayStateChange(GAME_STATE.NEW_RECORD, 1.0f);
                    
                }
                else if (BaseQuest.instance().Check_ExistenceMission())
                {
                    if (NmbManager.IsQuest())
                    {
                        ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionSuccessReward");
                    }
                    else
                    {
                        ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_MissionFailReward");
                    }
                }
                else
                {
                    { 
                    if (BaseGame.gameIndex == (int)CM_GAMEINDEX.DOUBLETRAP)
                    {
                        // Uses the controller's own delayStateChange, so the two-second wait runs
                        // on that controller's coroutine rather than this one.
                        _dtrapMain.delayStateChange(GGameState.TOTAL_RESULT, 2.0f);
                    }
                    else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.ARCHERY)
                    {
                        _arcMain.delayStateChange(GGameState.TOTAL_RESULT, 2.0f);
                    }
                    else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)
                    {
                        _kayakMain.delayStateChange(GGameState.TOTAL_RESULT, 2.0f);
                    }
                    }
                }
                break;
        }
    }

    public void delayStateChange(GAME_STATE state, float delay)
    {
        // Unity stops coroutines when their MonoBehaviour's object is deactivated or destroyed, so
        // a pending delayed action can be lost.
        StartCoroutine(delayState(state, delay));


    }
    IEnumerator delayState(GAME_STATE state, float delay)
    {
        yield return new WaitForSeconds(delay);

        // Any other state simply waits out the delay and ends with no effect.
        if (state == GAME_STATE.NEW_RECORD)
        {
            ObjectTools.Use_GameObj_Method("UI_RewardsPopup_Prefab", "Set_RewardStarType");

        }
    }

    /// <summary>
    /// Forwards an arbitrary GGameState, but only for kayak; for the other games the call does
    /// nothing.
    /// </summary>
    public void SetGGameState(GGameState state_)
    {
        if (BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)
        {
            _kayakMain.getManager().setState(state_);
        }
    }
}
