/*
 * Store and server settings. Get_Maket_type returns one fixed store code, and Get_Version,
 * Get_Market_Index and Get_ServerUrl each branch on that code, so changing that one string changes
 * all three. The purchase type and API server choice are also fixed, and the download URL is
 * empty.
 */
using UnityEngine;

static class Util_Setting
{
    public static string Get_Version()
    {
        string version = string.Empty;
        string market_type = Get_Maket_type();
        switch( market_type )
        {
        case "APPLE": version = "1.0.1"; break;
        case "GOOGLE": version = "1.3"; break;
        case "GOOGLE_KOR": version = "1.1"; break;
        case "TSTORE": version = "1.0.0"; break;
        case "CHINAMOBILE" : version = "1.0.0"; break;
        default: version = "1.0.0"; break;
        }
        return version;
    }

    public static string Get_Purchase_type()
    {
        string purchase_type = string.Empty;

        purchase_type = "CHARGED";

        return purchase_type;
    }

    public static string Get_Maket_type()
    {
        string market_type = string.Empty;
        market_type = "GOOGLE";
      
        return market_type;
    }

    /// <summary>
    /// An unrecognized code keeps the default of 1. Two codes share index 2.
    /// </summary>
    public static long Get_Market_Index()
    {
        long market_index = 1;
        string market_type = Get_Maket_type();

        switch (market_type)
        {
            case "APPLE": market_index = 1; break;
            case "GOOGLE": market_index = 2; break;
            case "GOOGLE_KOR": market_index = 2; break;
			case "TSTORE": market_index = 22; break;
			case "CHINAMOBILE": market_index = 23; break;
        }
        return market_index;
    }

    public static string Get_ServerUrl()
    {
		string url = "http://api.game-server.example";
		// Two of the store codes use the alternate base address; the environment setting below
		// overrides either one.
		if(Get_Maket_type()=="TSTORE"||Get_Maket_type() == "GOOGLE_KOR")
			url = "http://game-server.example/api";
		// The setting GAME_SERVER_URL points the game at another server, such as one on this
		// machine.
		string setting = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (!string.IsNullOrEmpty(setting))
			url = setting;
		
		return url;
	}
		

    public static ApiServer Get_PPServer()
    {
        ApiServer server = ApiServer.REAL_GLOBAL;
        
        return server;
    }

    public static string Get_DownLoadUrl()
    {
        return string.Empty;
    }

    public static string Get_ShotUrl()
    {
        return "http://short-link.example/London2012";
    }
}
