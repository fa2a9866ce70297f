using System;
using System.Globalization;
using LitJson;
using UnityEngine;

/// <summary>
/// Reading helpers for NWParser: each Get_ reads the value's token and returns it, leaving the
/// reader on that token.
/// </summary>
public static class Util_Network
{
	/// <summary>
	/// Opens the reply object and moves onto its first key; false when the reply does not start
	/// with an object holding a key.
	/// </summary>
	public static bool Check_StartParse(JsonReader reader)
	{
		if (!reader.Read() || reader.Token != JsonToken.ObjectStart)
			return false;
		return reader.Read() && reader.Token == JsonToken.PropertyName;
	}

	// A JSON null reads as 0; a number sent as a string is parsed.
	public static long Get_long(JsonReader reader)
	{
		reader.Read();
		if (reader.Value == null)
			return 0L;
		return Convert.ToInt64(reader.Value, CultureInfo.InvariantCulture);
	}

	public static int Get_int(JsonReader reader)
	{
		reader.Read();
		if (reader.Value == null)
			return 0;
		return Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture);
	}

	// A JSON null reads as null; numbers and booleans as their text.
	public static string Get_String(JsonReader reader)
	{
		reader.Read();
		if (reader.Value == null)
			return null;
		return Convert.ToString(reader.Value, CultureInfo.InvariantCulture);
	}

	public static bool Get_Bool(JsonReader reader)
	{
		reader.Read();
		return reader.Token == JsonToken.Boolean && (bool)reader.Value;
	}

	// The server sends dates as text ("yyyy-MM-dd HH:mm:ss"); a JSON null reads as DateTime.MinValue.
	public static DateTime Get_DataTime(JsonReader reader)
	{
		reader.Read();
		if (reader.Value == null)
			return DateTime.MinValue;
		return DateTime.Parse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
	}

	public static string EncodeTo64(byte[] toEncode)
	{
		return Convert.ToBase64String(toEncode);
	}

	public static byte[] DecodeFrom64(string encodedData)
	{
		return Convert.FromBase64String(encodedData);
	}

	public static Network_Mgmt Get_Network_Mgmt()
	{
		return Get_Mgmt<Network_Mgmt>("Network_Mgmt");
	}

	public static PPManager Get_PP_Mgmt()
	{
		return Get_Mgmt<PPManager>("PPManager");
	}

	/// <summary>
	/// The manager on the object of that name; the object is made, and kept across scene loads,
	/// when there is none yet.
	/// </summary>
	private static T Get_Mgmt<T>(string objName) where T : Component
	{
		GameObject go = GameObject.Find(objName);
		if (go == null)
		{
			go = new GameObject(objName);
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		T mgmt = go.GetComponent<T>();
		return mgmt != null ? mgmt : go.AddComponent<T>();
	}

	/// <summary>
	/// The event's name (its CM_GAMEINDEX name), as it names the event's saved logs and storage keys.
	/// </summary>
	public static string Get_GameName(int gameIndex)
	{
		return ((CM_GAMEINDEX)gameIndex).ToString();
	}

	// The picture of a social post by its type (menu_social.Get_PostType): a record shows the
	// logo, a medal its own picture.
	private static readonly string[] _socialImages = { "logo", "logo", "logo", "gold", "silver", "bronze" };

	/// <summary>
	/// The address of a social post's picture, on the game server.
	/// </summary>
	public static string Get_SocialImage(int rewardType)
	{
		return Util_Setting.Get_ServerUrl() + "/image/social_" + _socialImages[rewardType] + ".png";
	}
}
