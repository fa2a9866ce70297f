using System.Linq;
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

	/// <summary>
	/// The character slots every player has; more are bought (GameSaveData.buySlotCount).
	/// </summary>
	const int BASIC_SLOT_NUM = 2;

	static string PlayerDataPath(string name)
	{
		return writeablePath + "/" + name;
	}

	/// <summary>
	/// A slot is empty when the save names no character for it.
	/// </summary>
	public static bool Check_SlotEmpty(int slotIndex)
	{
		return string.IsNullOrEmpty(GameSaveLoad.instance.Get_Data().slotname[slotIndex]);
	}

	/// <summary>
	/// The slot's character name: the name of its file under writeablePath.
	/// </summary>
	public static string Get_SlotName(int slotIndex)
	{
		return GameSaveLoad.instance.Get_Data().slotname[slotIndex];
	}

	public static void Save_playerData(string name, BaseChar baseChar)
	{
		baseChar.chr_writefile(PlayerDataPath(name));
	}

	/// <summary>
	/// Deletes the character's file and empties the slot that names it.
	/// </summary>
	public static void Del_playerData(string name)
	{
		System.IO.File.Delete(PlayerDataPath(name));
		string[] slotname = GameSaveLoad.instance.Get_Data().slotname;
		for (int i = 0; i < slotname.Length; ++i)
		{
			if (slotname[i] == name)
				slotname[i] = string.Empty;
		}
		GameSaveLoad.instance.Save();
	}

	/// <summary>
	/// Fills BaseGame.humanObj from the saved slots; an empty slot stays null.
	/// </summary>
	public static void Load_playerData()
	{
		BaseGame.humanObj = new playerObject[CommonVariables.MAX_CHARACTER_NUM];
		for (int i = 0; i < CommonVariables.MAX_CHARACTER_NUM; ++i)
		{
			if (Check_SlotEmpty(i))
				continue;
			BaseGame.humanObj[i] = new playerObject();
			BaseGame.humanObj[i]._playerAttrs.chr_readfile(PlayerDataPath(Get_SlotName(i)));
		}
	}

	/// <summary>
	/// The bodies of the match's lines (BaseGame.humanObj), made as the event's scene loads: its
	/// main script calls this as it wakes, before it needs them.
	/// </summary>
	public static void Create_LineUpBodies()
	{
		for (int i = 0; i < BaseGame.humanObj.Length; ++i)
		{
			if (BaseGame.humanObj[i]._body == null)
				BaseGame.humanObj[i].create("player" + i, false, EN_GAMETYPE.EN_RUN);
		}
	}

	/// <summary>
	/// The slot's character as saved, or null for an empty slot.
	/// </summary>
	public static BaseChar Get_MyChrData(int slotIndex)
	{
		if (Check_SlotEmpty(slotIndex))
			return null;
		BaseChar baseChar = new BaseChar();
		baseChar.chr_readfile(PlayerDataPath(Get_SlotName(slotIndex)));
		return baseChar;
	}

	/// <summary>
	/// The first empty slot of those the player may use, or -1.
	/// </summary>
	public static int Get_EmptySlotIndex()
	{
		int slotCount = Mathf.Min(CommonVariables.MAX_CHARACTER_NUM, BASIC_SLOT_NUM + GameSaveLoad.instance.Get_Data().buySlotCount);
		for (int i = 0; i < slotCount; ++i)
		{
			if (Check_SlotEmpty(i))
				return i;
		}
		return -1;
	}

	/// <summary>
	/// True when at least that many extra character slots were bought.
	/// </summary>
	public static bool Check_ChrSlotBuy(int count)
	{
		return GameSaveLoad.instance.Get_Data().buySlotCount >= count;
	}

	/// <summary>
	/// True when that tier is open in every event (GameSaveData.gameslot holds how many tiers are
	/// open, ROCK first).
	/// </summary>
	public static bool Check_GameOpen(GAMESLOT_TYPE type)
	{
		foreach (int open in GameSaveLoad.instance.Get_Data().gameslot)
		{
			if (open <= (int)type)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Spends stars; false (nothing spent) when there are too few. isSave saves at once.
	/// </summary>
	public static bool Use_Star(int amount, bool isSave)
	{
		GameSaveData data = GameSaveLoad.instance.Get_Data();
		if (data.star < amount)
			return false;
		data.star -= amount;
		if (isSave)
			GameSaveLoad.instance.Save();
		return true;
	}

	/// <summary>
	/// A record as shown: hundredths of a second for the races and the kayak ("9.87", "1:02.34"),
	/// centimetres as metres for the jumps ("17.05"), points for double trap and archery. A record
	/// not set (0 or less) shows "-", or, with isZero (a race's own result), as a zero record.
	/// </summary>
	public static string Convert_RecordText(int gameIndex, int record, bool isZero)
	{
		if (record <= 0)
		{
			if (!isZero)
				return "-";
			record = 0;
		}

		switch ((CM_GAMEINDEX)gameIndex)
		{
		case CM_GAMEINDEX.RUNTRI:
		case CM_GAMEINDEX.POLEJUMP:
			return string.Format("{0}.{1:00}", record / 100, record % 100);
		case CM_GAMEINDEX.DOUBLETRAP:
		case CM_GAMEINDEX.ARCHERY:
			return record.ToString();
		default:
			if (record >= 6000)
				return string.Format("{0}:{1:00}.{2:00}", record / 6000, record / 100 % 60, record % 100);
			return string.Format("{0}.{1:00}", record / 100, record % 100);
		}
	}

	/// <summary>
	/// True (and the player told) when the wear item is made for the other gender than the slot's
	/// character.
	/// </summary>
	public static bool Item_GenderMissPopup(int slotIndex, ShopItem shopItem)
	{
		CommonVariables.ShopItemRow_Wear wear = shopItem.ShopItemDB as CommonVariables.ShopItemRow_Wear;
		if (wear == null || wear.Gender.Equals("all") || wear.Gender.Equals(BaseGame.humanObj[slotIndex]._playerAttrs.gender))
			return false;

		PopupMgmt.Instance.OpenNoticePopup("4012");
		return true;
	}

	/// <summary>
	/// Gives the player what a bought item holds: stars, stamina for the current character, a new
	/// character, a stat, game tiers or character slots, or the item itself (wear, consumables).
	/// False when it cannot be given: an unknown item, a non-consumable already held, no slot.
	/// </summary>
	public static bool Item_PaymentApply(int itemKeyId)
	{
		ShopItem shopItem = ShopItemMgmt.Instance.GetShopItem(itemKeyId);
		if (shopItem == null || ShopItemMgmt.Instance.IsPurchaseNonConsumableItem(itemKeyId))
			return false;

		GameSaveData data = GameSaveLoad.instance.Get_Data();
		switch (shopItem.NWItemType)
		{
		case ENWItemType.VCashItem:
			data.star += ((CommonVariables.ShopItemRow_VCash)shopItem.ShopItemDB).VCash_recharge;
			break;
		case ENWItemType.StaminaItem:
			data.stamina[BaseGame.slotIndex] += ((CommonVariables.ShopItemRow_Stamina)shopItem.ShopItemDB).Add_stamina_cnt;
			break;
		case ENWItemType.CharacterItem:
			CommonVariables.ShopItemRow_Character row = (CommonVariables.ShopItemRow_Character)shopItem.ShopItemDB;
			if (!Add_playerData(row, row.Chr_name))
				return false;
			break;
		case ENWItemType.StatItem:
			if (!Add_StatItem((CommonVariables.ShopItemRow_Stat)shopItem.ShopItemDB))
				return false;
			break;
		case ENWItemType.GameOpenItem:
			Add_GameOpenItem((CommonVariables.ShopItemRow_GameOpen)shopItem.ShopItemDB);
			break;
		default:
			return ShopItemMgmt.Instance.PushMemberItem(itemKeyId);
		}
		GameSaveLoad.instance.Save();
		return true;
	}

	/// <summary>
	/// A character of the character table, named so, in the first empty slot: the row's look and
	/// stats, its main stat the highest; then BaseGame.humanObj is loaded again.
	/// </summary>
	public static bool Add_playerData(CommonVariables.ShopItemRow_Character row, string name)
	{
		int slotIndex = Get_EmptySlotIndex();
		if (slotIndex < 0)
			return false;

		BaseChar baseChar = new BaseChar();
		baseChar._gender = row.Gender.Equals("male") ? BaseChar.EN_GENDER.DEF_MALE : BaseChar.EN_GENDER.DEF_FEMALE;
		baseChar._playerName = name;
		int[] stat = { row.Str, row.Bal, row.Agi, row.Acc, row.Flx, row.Mnd };
		int[] statMax = { row.Str_max, row.Bal_max, row.Agi_max, row.Acc_max, row.Flx_max, row.Mnd_max };
		baseChar._mainstet = 1;
		for (int i = 0; i < stat.Length; ++i)
		{
			baseChar._playerStats[i + 1, (int)BASE_VALUE.NUM] = stat[i];
			baseChar._playerStats[i + 1, (int)BASE_VALUE.EXPMAX] = Check_MaxStetLv(i + 1, stat[i]);
			baseChar._playerStats[i + 1, (int)BASE_VALUE.NUMMAX] = statMax[i];
			if (stat[i] > stat[baseChar._mainstet - 1])
				baseChar._mainstet = (byte)(i + 1);
		}

		if (!ShopItemMgmt.Instance.PushMemberItem_AddCharacter(slotIndex, row.Hair_id, row.Face_id, row.Make_up_id, baseChar))
			return false;

		GameSaveData data = GameSaveLoad.instance.Get_Data();
		string fileName = "chr" + data.slotCreateCount;
		data.slotname[slotIndex] = fileName;
		data.slotCreateCount++;
		data.stamina[slotIndex] = row.Stamina_max;
		Save_playerData(fileName, baseChar);
		ShopItemMgmt.Instance.NewCharacterSlotIndex = slotIndex;
		Load_playerData();
		return true;
	}

	/// <summary>
	/// Raises a stat of the current character ("MAX" its limit, else the stat, up to its limit).
	/// </summary>
	static bool Add_StatItem(CommonVariables.ShopItemRow_Stat row)
	{
		BASE_STATE state;
		if (Check_SlotEmpty(BaseGame.slotIndex) || !System.Enum.TryParse(row.Add_target_type, out state))
			return false;

		BaseChar baseChar = BaseGame.humanObj[BaseGame.slotIndex]._playerAttrs;
		if (row.Add_stat_type.Equals("MAX"))
		{
			baseChar._playerStats[(int)state, (int)BASE_VALUE.NUMMAX] += row.Add_stat_cnt;
		}
		else
		{
			baseChar._playerStats[(int)state, (int)BASE_VALUE.NUM] = Mathf.Min(baseChar._playerStats[(int)state, (int)BASE_VALUE.NUMMAX],
				baseChar._playerStats[(int)state, (int)BASE_VALUE.NUM] + row.Add_stat_cnt);
		}
		Save_playerData(Get_SlotName(BaseGame.slotIndex), baseChar);
		return true;
	}

	/// <summary>
	/// Opens a tier in the events the row names ("ALL" or an index), or ("SLOT") buys slots.
	/// </summary>
	static void Add_GameOpenItem(CommonVariables.ShopItemRow_GameOpen row)
	{
		GameSaveData data = GameSaveLoad.instance.Get_Data();
		if (row.Game_open_type.Equals("SLOT"))
		{
			data.buySlotCount = Mathf.Max(data.buySlotCount, int.Parse(row.Open_game));
			return;
		}

		GAMESLOT_TYPE type = (GAMESLOT_TYPE)System.Enum.Parse(typeof(GAMESLOT_TYPE), row.Game_open_type);
		for (int i = 0; i < data.gameslot.Length; ++i)
		{
			if (row.Open_game.Equals("ALL") || row.Open_game.Equals(i.ToString()))
				data.gameslot[i] = Mathf.Max(data.gameslot[i], (int)type + 1);
		}
	}

	/// <summary>
	/// Ranks the lines of the match just played: BaseGame.ranking[place] is the line in that place,
	/// BaseGame.record[place] its record and baseValues[line].rank its place (0 first). Times rank
	/// lowest first, distances and points highest first; a line with no record (0 or less) comes
	/// last, and lines that tie keep their order.
	/// </summary>
	public static void Check_RankRecord()
	{
		CM_GAMEINDEX game = (CM_GAMEINDEX)BaseGame.gameIndex;
		bool highestFirst = game == CM_GAMEINDEX.RUNTRI || game == CM_GAMEINDEX.POLEJUMP
			|| game == CM_GAMEINDEX.DOUBLETRAP || game == CM_GAMEINDEX.ARCHERY;

		int[] lines = Enumerable.Range(0, BaseGame.playerMaxCout)
			.OrderBy(line => BaseGame.baseValues[line].record <= 0)
			.ThenBy(line => highestFirst ? -BaseGame.baseValues[line].record : BaseGame.baseValues[line].record)
			.ToArray();

		BaseGame.ranking = lines;
		BaseGame.record = new int[lines.Length];
		for (int place = 0; place < lines.Length; ++place)
		{
			BaseGame.record[place] = BaseGame.baseValues[lines[place]].record;
			BaseGame.baseValues[lines[place]].rank = place;
		}
	}

	// The nations a character can stand for, by BaseChar._nationality.
	private static readonly string[] _nationCodes = {
		"KOR", "USA", "CHN", "JPN", "FRA", "RUS", "ESP", "GER", "GBR", "ITA",
		"CAN", "AUS", "BRA", "MEX", "ARG", "NED", "SWE", "NOR", "FIN", "POL",
		"TUR", "IND", "RSA", "EGY", "KEN", "JAM", "NZL", "SUI", "AUT", "BEL",
	};

	/// <summary>
	/// The code of a nation (its flag's state name and the server's local_cd).
	/// </summary>
	public static string Get_NationName(byte nationality)
	{
		return _nationCodes[nationality];
	}

	/// <summary>
	/// The stamina a character can hold before its outfit's bonus (a new character's, as the
	/// shop's character table gives it).
	/// </summary>
	const int BASIC_STAMINA_MAX = 20;
	/// <summary>
	/// Each character gets a point of stamina back every this many seconds.
	/// </summary>
	const int STAMINA_RECOVER_SECONDS = 600;

	public static int Get_Stamina(int slotIndex)
	{
		return GameSaveLoad.instance.Get_Data().stamina[slotIndex];
	}

	/// <summary>
	/// The stamina the slot's character gets back up to: the basic amount and its outfit's bonus.
	/// </summary>
	public static int Get_StaminaMax(int slotIndex)
	{
		return BASIC_STAMINA_MAX + ShopItemMgmt.Instance.GetEquipWearItem_Stat(slotIndex).Stamina_max;
	}

	/// <summary>
	/// Gives every character its points of stamina back for the time since the last recovery
	/// (GameSaveData.staminaTime, which starts with the first call), up to its maximum; stamina
	/// over it (bought) stays.
	/// </summary>
	public static void Update_Stamina()
	{
		GameSaveData data = GameSaveLoad.instance.Get_Data();
		long now = System.DateTime.UtcNow.Ticks;
		if (data.staminaTime == 0)
		{
			data.staminaTime = now;
		}
		else
		{
			long step = System.TimeSpan.TicksPerSecond * STAMINA_RECOVER_SECONDS;
			long points = (now - data.staminaTime) / step;
			if (points <= 0)
				return;
			data.staminaTime += points * step;
			for (int i = 0; i < data.stamina.Length; ++i)
			{
				if (Check_SlotEmpty(i))
					continue;
				int max = Get_StaminaMax(i);
				if (data.stamina[i] < max)
					data.stamina[i] = (int)System.Math.Min(max, data.stamina[i] + points);
			}
		}
		GameSaveLoad.instance.Save();
	}

	/// <summary>
	/// Enters a screen of the main menu.
	/// </summary>
	public static void Set_MenuState(CM_MENU menu)
	{
		BaseMenu.menuIndex = menu;
	}

	/// <summary>
	/// Selects (BaseGame.slotIndex) the filled slot nearest to slotIndex, the slot itself first; of
	/// two as near, the next one with isNext, else the one before. With no character it stays.
	/// </summary>
	public static void Select_NearSlot(int slotIndex, bool isNext)
	{
		int side = isNext ? 1 : -1;
		for (int distance = 0; distance < CommonVariables.MAX_CHARACTER_NUM; ++distance)
		{
			foreach (int i in new int[] { slotIndex + side * distance, slotIndex - side * distance })
			{
				if (i >= 0 && i < CommonVariables.MAX_CHARACTER_NUM && !Check_SlotEmpty(i))
				{
					BaseGame.slotIndex = i;
					return;
				}
			}
		}
	}
	/// <summary>
	/// Spends stamina of the character slot being played (GameSaveData.stamina), down to 0 at
	/// most. isSave saves at once.
	/// </summary>
	public static void Use_Stamina(int amount, bool isSave)
	{
		int[] stamina = GameSaveLoad.instance.Get_Data().stamina;
		stamina[BaseGame.slotIndex] = Mathf.Max(0, stamina[BaseGame.slotIndex] - amount);
		if (isSave)
			GameSaveLoad.instance.Save();
	}

	/// <summary>
	/// True when record is better than the one it is set against, or that one was never set (0 or
	/// less): lower for the times, higher for the distances and points.
	/// </summary>
	static bool Is_BetterRecord(int record, int than)
	{
		if (record <= 0)
			return false;
		if (than <= 0)
			return true;
		CM_GAMEINDEX game = (CM_GAMEINDEX)BaseGame.gameIndex;
		bool highestFirst = game == CM_GAMEINDEX.RUNTRI || game == CM_GAMEINDEX.POLEJUMP
			|| game == CM_GAMEINDEX.DOUBLETRAP || game == CM_GAMEINDEX.ARCHERY;
		return highestFirst ? record > than : record < than;
	}

	/// <summary>
	/// The records the match just ranked (Check_RankRecord) broke: BaseGame.isGameReward[0] is the
	/// line of a new world record and [1] of a new olympic record (the olympic mode only), [2] the
	/// player's line when he beat his own best; -1 where none. isSetReward[i] is 1 when reward i is
	/// the player's. The new records are kept: the world and olympic ones in the save, the
	/// personal best on the player's character and its slot's file.
	/// </summary>
	public static void Check_NewGameRocord()
	{
		GameSaveData data = GameSaveLoad.instance.Get_Data();
		int game = BaseGame.gameIndex;
		int line = BaseGame.myLineNumber;
		int[] reward = BaseGame.isGameReward;
		for (int i = 0; i < reward.Length; ++i)
			reward[i] = -1;

		if (BaseGame.gameMode == 1)
		{
			if (Is_BetterRecord(BaseGame.record[0], data.world_record[game]))
			{
				reward[0] = BaseGame.ranking[0];
				data.world_record[game] = BaseGame.record[0];
			}
			if (Is_BetterRecord(BaseGame.record[0], data.olympic_record[game]))
			{
				reward[1] = BaseGame.ranking[0];
				data.olympic_record[game] = BaseGame.record[0];
			}
		}

		BaseChar player = BaseGame.humanObj[line]._playerAttrs;
		if (Is_BetterRecord(BaseGame.baseValues[line].record, player._my_record[game]))
		{
			reward[2] = line;
			player._my_record[game] = BaseGame.baseValues[line].record;
			Save_playerData(Get_SlotName(BaseGame.slotIndex), player);
		}

		for (int i = 0; i < reward.Length; ++i)
			BaseGame.isSetReward[i] = reward[i] == line ? 1 : 0;
		GameSaveLoad.instance.Save();
	}

	/// <summary>
	/// Stars a podium place earns in the olympic mode: gold, silver, bronze.
	/// </summary>
	static readonly int[] _medalStars = { 3, 2, 1 };

	/// <summary>
	/// The stars the player's result earns (BaseGame.rewardStar): his medal's in the olympic mode
	/// and one for each record reward that is his (BaseGame.isGameReward). They go to the save.
	/// </summary>
	public static void Check_RewardValue()
	{
		int line = BaseGame.myLineNumber;
		int star = 0;
		if (BaseGame.gameMode == 1 && BaseGame.baseValues[line].rank < _medalStars.Length)
			star += _medalStars[BaseGame.baseValues[line].rank];
		star += BaseGame.isGameReward.Count(rewardLine => rewardLine == line);

		BaseGame.rewardStar = star;
		GameSaveLoad.instance.Get_Data().star += star;
		GameSaveLoad.instance.Save();
	}

	/// <summary>
	/// True when one of the rewards is set (above 0), as in BaseGame.isSetReward.
	/// </summary>
	public static bool Check_GameReward(int[] rewards)
	{
		return rewards.Any(reward => reward > 0);
	}

	/// <summary>
	/// The scene's stadium (obj_background), when it has one, is set up: its main script calls this
	/// as it starts.
	/// </summary>
	public static void Init_Stadium()
	{
		obj_background background = (obj_background)Object.FindObjectOfType(typeof(obj_background));
		if (background == null)
			return;
		background.Local_Awake();
		background.Local_Start();
	}
}
