/*
 * Converts the player's ability values, each read through Util.Get_MyAbility for
 * BaseGame.myLineNumber, into per-game tuning factors for double trap, archery and kayak using
 * fixed linear formulas. The class keeps no state, and every call reads the ability again.
 */
using System;
using UnityEngine;

public class StatInfluence
{
    public StatInfluence()
    {
    }

    public float GetDoubleTrap_BAL()
    {
        // Reads EXPNOW where every other method reads NUM. Example: BAL 100 gives 100*0.0125+0.75
        // = 2.0.
        int BAL = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.BAL, BASE_VALUE.EXPNOW);
        return BAL * 0.0125f + 0.75f;
    }

    //// 동시치기에서 ACC의 영향력
    public float GetDoubleTrap_ACC()
    {
        int ACC = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.ACC, BASE_VALUE.NUM);
        // The result is zero at ACC 200 (200*125/100000 = 0.25, minus 0.25) and negative below
        // that.
        return ACC * 125.0f / 100000.0f - 0.25f;
    }

    //// 동시치기에서 FLX의 영향력을 살펴보자
    public float GetDoubleTrap_FLX(float basic)
    {
        int FLX = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.FLX, BASE_VALUE.NUM);

        // The threshold is a percentage on the 0–100 roll. For example, FLX 100 gives a 1.325%
        // chance that basic is cut by a quarter.
        float random = UnityEngine.Random.Range(0f, 100f);
        if (random < (FLX * 0.0125f + 0.075f))
        {
            basic *= 0.75f;
        }
        return basic;
    }


    public float GetDoubleTrap_MND()
    {
        int MND = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.MND, BASE_VALUE.NUM);
        // Falls as MND rises: MND 200 gives -0.25+1.25 = 1.0, and MND 1000 gives 0.
        return -0.00125f * MND + 1.25f;
    }

    public float GetArchery_STR()
    {
        float curSTR = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.STR, BASE_VALUE.NUM);
        return curSTR * -0.0002f - 0.28f;
    }

    public float GetArchery_BAL()
    {
        float curBAL = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.BAL, BASE_VALUE.NUM);
        return curBAL * 0.00625f + 56.75f;
    }

    public float GetArchery_ACC()
    {
        float curACC = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.ACC, BASE_VALUE.NUM);
        // The three factors multiply to 0.029296875. ACC 400 gives 5.859375; any ACC up to about
        // 285 is clamped up to the floor of 2.5.
        return Mathf.Max((curACC - 200.0f) * 0.1875f * 0.625f * 0.25f, 2.5f);
    }

    public float GetArchery_MND()
    {
        float curMND = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.MND, BASE_VALUE.NUM);
        return curMND * 0.00250f + 0.500f;
    }

    public float GetKayak_AGI()
    {
        float curAgi = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.AGI, BASE_VALUE.NUM);
        // AGI 200 gives (2.5+97.5)/100 = 1.0. Each point adds 0.000125.
        return (curAgi * 0.0125f + 97.5f) / 100f;
    }

    public float GetKayak_BAL()
    {
        float curBAL = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.BAL, BASE_VALUE.NUM);
        return (curBAL * 0.0125f + 97.5f) / 100f;
    }

    public float GetKayak_ACC()
    {
        float curACC = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.ACC, BASE_VALUE.NUM);
        // ACC 200 gives (1.25+38.75)/40 = 1.0, the same neutral point as the other kayak factors.
        return (curACC * 0.00625f + 38.75f) / 40f;
    }

    public float GetKayak_MND()
    {
        float curMND = Util.Get_MyAbility(BaseGame.myLineNumber, BASE_STATE.MND, BASE_VALUE.NUM);
        return (curMND * 0.0125f + 77.5f) / 100f;
    }
}
