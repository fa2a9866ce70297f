/*
 * Session-wide game state kept in static fields and shared by all code. clearGlobalData resets the
 * game selection and load state, and clearGameData resets the per-match data. Constructing any
 * BaseGame runs both resets.
 */
using UnityEngine;

public class BaseGame{
    
    public BaseGame()
    {
        clearGlobalData();
        clearGameData();
    }
    ~BaseGame(){}

    public static int   gameIndex = 0;
    public static int   gameMode;
    public static int   gameType;
    public static int   slotIndex;

    // Mission Data
    public static bool isStaminainGame;

    public static bool isLoadActive;
    public static string loadState;

    // ingame data
    public static bool  isPause;
    public static int   myLineNumber;
    public static int   playerMaxCout;
    public static int   setNumber;
    public static int   setNumberMax;
    public static int   rewardType;
    public static int   rewardStar;
    public static STARDIUM_STAND standType;
    public static int[] isGameReward;
    public static int[] isSetReward;
    public static int[] ranking;
    public static int[] record;

    public static playerObject[] humanObj;
    public static BaseValues[] baseValues;

    public static cm_sound  sound;

    public static void clearGlobalData()
    {
        gameIndex = 0;
        gameMode = 0;
        gameType = 0;
        slotIndex = 0;
        isLoadActive = false;
        loadState = null;
        isStaminainGame = false;
    }

    /// <summary>
    /// Leaves setNumberMax, rewardType, ranking, record and sound unchanged. The two reward arrays
    /// are replaced with new three-element zero arrays, so earlier references keep the old arrays.
    /// </summary>
    public static void clearGameData()
    {
        isPause = false;
        myLineNumber = 0;
        playerMaxCout = 0;
        humanObj = null;
        baseValues = null;

        setNumber = 0;

        rewardStar = 0;
        standType = STARDIUM_STAND.NULL;
        isGameReward = null;
        isSetReward = null;
        isGameReward = new int[3];
        isSetReward = new int[3];
    }
}
