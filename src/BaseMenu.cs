/*
 * Static current and previous menu, both reset to the main menu whenever a BaseMenu is
 * constructed.
 */
using UnityEngine;

public class BaseMenu {
    public static CM_MENU menuIndex;
    public static CM_MENU menuReIndex;
        
    public BaseMenu()
    {
        clearGlobalData();
    }
    ~BaseMenu(){}

    public static void clearGlobalData()
    {
        menuIndex = CM_MENU.MAIN;
        menuReIndex = menuIndex;
    }
}
