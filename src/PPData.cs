using System.IO;

/// <summary>
/// The player's progress on the tables: each mission's and trophy's Goal, kept as PPData.dat
/// under Util.writeablePath.
/// </summary>
public class PPData
{
	static PPData _instance = null;

	public static PPData instance()
	{
		if (_instance == null)
			_instance = new PPData();
		return _instance;
	}

	static string FilePath
	{
		get { return Util.writeablePath + "/PPData.dat"; }
	}

	/// <summary>
	/// Writes the missions' goals, then the trophies', each list after its count.
	/// </summary>
	public void SaveData()
	{
		using (BinaryWriter writer = new BinaryWriter(File.Create(FilePath)))
		{
			NMB_Reader.CNMB_MISSION mission = NmbManager.GetMission();
			writer.Write(mission != null ? mission.m_Container.Count : 0);
			if (mission != null)
				foreach (CommonVariables.CMISSION data in mission.m_Container) writer.Write(data.Goal);

			NMB_Reader.CNMB_TROPHY trophy = NmbManager.GetTrophy();
			writer.Write(trophy != null ? trophy.m_Container.Count : 0);
			if (trophy != null)
				foreach (CommonVariables.CTROPHY data in trophy.m_Container) writer.Write(data.Goal);
		}
	}

	/// <summary>
	/// Puts the saved goals back on the tables; a list whose count no longer fits its table is
	/// left out.
	/// </summary>
	public void LoadData()
	{
		if (!File.Exists(FilePath))
			return;

		using (BinaryReader reader = new BinaryReader(File.OpenRead(FilePath)))
		{
			NMB_Reader.CNMB_MISSION mission = NmbManager.GetMission();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				int goal = reader.ReadInt32();
				if (mission != null && count == mission.m_Container.Count)
					((CommonVariables.CMISSION)mission.m_Container[i]).Goal = goal;
			}

			NMB_Reader.CNMB_TROPHY trophy = NmbManager.GetTrophy();
			count = reader.ReadInt32();
			for (int i = 0; i < count; ++i)
			{
				int goal = reader.ReadInt32();
				if (trophy != null && count == trophy.m_Container.Count)
					((CommonVariables.CTROPHY)trophy.m_Container[i]).Goal = goal;
			}
		}
	}
}
