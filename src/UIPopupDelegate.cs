/*
 * Collects the show and hide actions for the game's UI panels. Most methods call named methods on
 * panel objects by string, or bring panels forward and send them back, through ObjectTools. The
 * main HUD is built per game, selected by BaseGame.gameIndex, and isMainGuiCreate makes its create
 * call run only once until hideMainUIMgmt clears the flag. The fields are public and are set by
 * callers; for double trap, _dtrapMain must be assigned before openMainUIMgmt.
 */
using UnityEngine;

public class UIPopupDelegate
{
    
    public KayakMain _kayakMain;
    public ArcMain _arcMain;
    public DtrapMain _dtrapMain;

    /// <summary>
    /// Set once the main HUD has been created. It is cleared by hideMainUIMgmt, so the next open
    /// calls the game's create step again.
    /// </summary>
    public bool isMainGuiCreate;
    public GameObject honorPlatformObj;

    public UIPopupDelegate()
    {
    }

    /// <summary>
    /// Does nothing when no honor platform object has been assigned. SetActiveRecursively also
    /// toggles every child.
    /// </summary>
    public void ShowHonorPlatform(bool isShow)
    {
        if (honorPlatformObj == null)
            return;
        honorPlatformObj.SetActiveRecursively(isShow);

    }

    public void openPlayerList()
    {
        Debug.Log("openPlayerList");
        ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "setListData");
        ObjectTools.Use_GameObj_Method("UI_PlayerList_intro_Prefab", "start_moveAni");
    }

    /// <summary>
    /// Empty body, so pointer input is not handled here.
    /// </summary>
    public void DetectUIPanel(ref POINTER_INFO ptr)
    {
    }
    public void openHumanIntro()
    {
        ObjectTools.Use_GameObj_Method("UI_Player_intro_Prefab", "setPlayerData");
        ObjectTools.panelBringInForward("UI_Player_intro_Prefab");
    }

    

    public void openResultListView()
    {
        ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "setListData");

    }

    public void openAbillityView()
    {
        // Stops the result list's movement animation before the ability panel is initialised.
        ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "stop_moveAni");
        ObjectTools.Use_GameObj_Method("UI_Player_ability_Prefab", "initAbilityData");
    }

    

    public void openResultStat()
    {
        // Clears the set-record panel and sends the button panel back before the result list is
        // refreshed.
        ObjectTools.Use_GameObj_Method("UI_SetRecord_Prefab", "setClear");
        ObjectTools.panelDismissBack("UI_Button_Prefab");
        
        ObjectTools.Use_GameObj_Method("UI_PlayerList_Result_Prefab", "setListData");
    }

    public void openSetScoreNotify()
    {
        // setNumber is zero-based here: setNumber 0 shows "font_set1".
        Display_Util.Show_FontUI("font_set" + (BaseGame.setNumber + 1));
    }

    public void openRankersUI()
    {
        ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "setRankData");
        ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "start_moveAni");
    }

    public void hideRankersUI()
    {
        ObjectTools.Use_GameObj_Method("UI_Rankers_Prefab", "stop_moveAni");
    }

    public void openBottomInfoUI()
    {
        // The manager is created and filled with data before the panel is brought forward.
        UIBottomInfoMgmt.create();
        UIBottomInfoMgmt.setData();

        UIBottomInfoMgmt.UpdateToData();
        ObjectTools.panelBringInForward("UI_Bottom_Info_Prefab");
    }
    public void hideBottomInfoUI()
    {
        ObjectTools.panelDismissBack("UI_Bottom_Info_Prefab");
    }

    public void openMainUIMgmt()
    {
        if (BaseGame.gameIndex == (int)CM_GAMEINDEX.ARCHERY)// archery
        {
            // On later opens the existing panel is only brought forward, and the wind and arrow
            // setup below is skipped.
            if (isMainGuiCreate)
            {
                ObjectTools.panelBringInForward("UI_Arc_Main_Prefab");
                return;
            }
            
            UIArcMainMgmt.create();

            ObjectTools.panelBringInForward("UI_Arc_Main_Prefab");
            isMainGuiCreate = true;
            
            UIArcMainMgmt.ResetWind();
            UIArcMainMgmt.SetArrowCnt(ArcGame.getSetRemainedArrow());



        }
        else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.DOUBLETRAP)//doubletrap
        {
            if (isMainGuiCreate)
            {
                ObjectTools.panelBringInForward("UI_Dtrap_Main_Prefab");
                return;
            }
            UIDtrapMainMgmt.create();
            isMainGuiCreate = true;

            ObjectTools.panelBringInForward("UI_Dtrap_Main_Prefab");

            // Screen.width / 2 is integer division done before the conversion to float. For
            // example, 1280x720 gives the point (600, 400).
            Vector2 target = new Vector2(Screen.width / 2 - 40, Screen.height / 2 + 40);
            UIDtrapMainMgmt.setTargetToScreenPoint(target);

            #region BAL영향력계산
            // The HUD size comes from the controller's BAL influence, so _dtrapMain must already
            // be set.
            float bal = _dtrapMain.getStatInfluence(BASE_STATE.BAL, 0);
            UIDtrapMainMgmt.HudResizeToBal(bal);
            #endregion

        }
        else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)//kayak
        {
            if (isMainGuiCreate)
            {
                ObjectTools.panelBringInForward("UI_Kayak_Main_Prefab");
                return;
            }
            UIKayakMainMgmt.create();
            isMainGuiCreate = true;
            ObjectTools.panelBringInForward("UI_Kayak_Main_Prefab");
        }
    }
    public void hideMainUIMgmt()
    {
        // The flag is cleared whatever gameIndex is, even when no panel branch matches.
        isMainGuiCreate = false;
            if (BaseGame.gameIndex == (int)CM_GAMEINDEX.ARCHERY)
            {
                ObjectTools.panelDismissBack("UI_Arc_Main_Prefab");
            }
            else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.DOUBLETRAP)
            {
                ObjectTools.panelDismissBack("UI_Dtrap_Main_Prefab");
            }
            else if (BaseGame.gameIndex == (int)CM_GAMEINDEX.KAYAK)
            {
                ObjectTools.panelDismissBack("UI_Kayak_Main_Prefab");

            }
    }

    public void openGameIntroduce()
    {
        ObjectTools.Use_GameObj_Method("UI_WMRecord_Prefab", "setData");
        ObjectTools.panelBringInForward("UI_WMRecord_Prefab");
    }
    public void hideGameIntroduce()
    {
        ObjectTools.panelDismissBack("UI_WMRecord_Prefab");
    }
}
