/*
 * Checks the values the built game reads from its settings: market type, version, market index and
 * game server. It also checks the GAME_SERVER_URL override of the server URL and the device-model
 * test for input problems.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : EngineTest
{
    [Fact]
    public void StoreSettingsOfTheBuiltMarket()
    {
        Assert.Equal("GOOGLE", Util_Setting.Get_Maket_type());
        Assert.Equal("1.3", Util_Setting.Get_Version());
        Assert.Equal(2L, Util_Setting.Get_Market_Index());
        Assert.Equal(ApiServer.REAL_GLOBAL, Util_Setting.Get_PPServer());
    }

    [Fact]
    public void ServerUrlSettingPointsAtThisMachine()
    {
        // With the variable cleared the built-in URL is used, and once set the variable wins. The
        // finally clears it again so later tests get the default.
        System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
        Assert.Equal("http://api.game-server.example", Util_Setting.Get_ServerUrl());
        System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:5055");
        try { Assert.Equal("http://127.0.0.1:5055", Util_Setting.Get_ServerUrl()); }
        finally { System.Environment.SetEnvironmentVariable("GAME_SERVER_URL", null); }
    }

    [Fact]
    public void InputProblemDeviceIsFoundInsideTheModelName()
    {
        string before = SystemInfo.deviceModel;
        try
        {
            // The model code is found anywhere inside the name, so text around it still matches. A
            // neighbouring code does not match.
            SystemInfo.deviceModel = "Vendor LT18i (rev2)";
            Assert.True(Util_DevieceSetting.Get_InputproblemDevice());
            SystemInfo.deviceModel = "Vendor LT19";
            Assert.False(Util_DevieceSetting.Get_InputproblemDevice());
        }
        finally { SystemInfo.deviceModel = before; }
    }
}
