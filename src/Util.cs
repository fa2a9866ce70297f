using System.Text;
using UnityEngine;

/// <summary>
/// Game-wide helpers over the save data, the character slots and the scene flow.
/// </summary>
public static class Util
{
	/// <summary>
	/// Where the game keeps its files (save data, owned items, character records).
	/// </summary>
	public static string writeablePath
	{
		get { return Application.persistentDataPath; }
	}

	public static byte[] StrToByteArray(string str)
	{
		return Encoding.UTF8.GetBytes(str);
	}

	public static string ByteArrayToStr(byte[] bytes)
	{
		return Encoding.UTF8.GetString(bytes);
	}

	/// <summary>
	/// Experience a stat needs at this level before it goes up: the character level (stat 0) needs
	/// 100 per level, an ability a quarter of its level.
	/// </summary>
	public static int Check_MaxStetLv(int statIndex, int level)
	{
		if (statIndex == (int)BASE_STATE.LV)
			return level * 100;
		return Mathf.Max(1, level / 4);
	}

	/// <summary>
	/// One value of one stat of the character at this index of BaseGame.humanObj (a slot in the
	/// menus, a line in a game).
	/// </summary>
	public static int Get_MyAbility(int slotIndex, BASE_STATE state, BASE_VALUE value)
	{
		return BaseGame.humanObj[slotIndex]._playerAttrs._playerStats[(int)state, (int)value];
	}

	/// <summary>
	/// Goes to a scene through the loading screen: Loading_script starts the load of
	/// BaseGame.loadState once isLoadActive is set.
	/// </summary>
	public static void Set_LoadLevel(string levelName)
	{
		BaseGame.loadState = levelName;
		BaseGame.isLoadActive = true;
		Application.LoadLevel("Loading_Scenes");
	}

	public static void Play_Vibrate()
	{
		Handheld.Vibrate();
	}

	/// <summary>
	/// Starts or stops the crowd's sounds (the audio sources on the stands, bg_star_people); with
	/// the sound setting off they stay quiet.
	/// </summary>
	public static void Set_3dSoundPlay(bool play)
	{
		play = play && GameSaveLoad.instance.Get_Data().issoundfx;
		foreach (AudioSource source in GameObject.Find("bg_star_people").GetComponentsInChildren<AudioSource>())
		{
			if (play)
			{
				source.loop = true;
				source.Play();
			}
			else
				source.Stop();
		}
	}
}
