using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The player's saved data: settings, stars and the character slots. Kept as
/// GameSaveData.xml under Util.writeablePath.
/// </summary>
public class GameSaveData
{
	public bool firstGame = true;
	public int language = 1;
	public bool issoundfx = true;
	public bool isguide = true;
	public string purchase_type = Util_Setting.Get_Purchase_type();

	public bool downloadExtData = false;
	public int downloadCount = 0;

	public int star = 0;
	public int slotCreateCount = 0;
	public string[] slotname = new string[CommonVariables.MAX_CHARACTER_NUM];

	// Per event (BaseGame.gameIndex). The first tier of every event is open from the start.
	public int[] gameslot = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
	public int[] world_record = new int[9];
	public int[] olympic_record = new int[9];

	/// <summary>Character slots bought besides the two every player has.</summary>
	public int buySlotCount = 0;
	/// <summary>Per character slot.</summary>
	public int[] stamina = new int[CommonVariables.MAX_CHARACTER_NUM];
	/// <summary>When stamina last came back (UTC ticks; Util.Update_Stamina), 0 before the first time.</summary>
	public long staminaTime = 0;
}

public class GameSaveLoad
{
	private static GameSaveLoad _instance = null;
	private GameSaveData _data;

	public static GameSaveLoad instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameSaveLoad();
				_instance.Load();
			}
			return _instance;
		}
	}

	private static string FilePath
	{
		get { return Util.writeablePath + "/GameSaveData.xml"; }
	}

	public GameSaveData Get_Data()
	{
		return _data;
	}

	/// <summary>
	/// Reads the saved data, or starts a new one when there is no file yet.
	/// </summary>
	public void Load()
	{
		if (!File.Exists(FilePath))
		{
			_data = new GameSaveData();
			return;
		}
		using (FileStream stream = File.OpenRead(FilePath))
		{
			_data = (GameSaveData)new XmlSerializer(typeof(GameSaveData)).Deserialize(stream);
		}
	}

	public void Save()
	{
		using (FileStream stream = File.Create(FilePath))
		{
			new XmlSerializer(typeof(GameSaveData)).Serialize(stream, _data);
		}
	}
}
