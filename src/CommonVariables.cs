using System;
using System.IO;
using System.Text;

/// <summary>
/// Constants and row types shared by the NMB table readers and the shop.
/// </summary>
public static class CommonVariables
{
	public const int MAX_CHARACTER_NUM = 4;

	/// <summary>
	/// What every table file starts with: the header string (plain tables only), then the two
	/// version words.
	/// </summary>
	public static class global
	{
		public static string g_sHeaderString = "NMB";
		public static int g_nVersion1 = 1;
		public static int g_nVersion2 = 0;
		public static Encoding utf_8 = Encoding.UTF8;
	}

	/// <summary>
	/// The shop types run from EFT_SHOP_VCASH to EFT_SHOP_WEAR without a gap; ShopItemMgmt loops
	/// over them.
	/// </summary>
	public enum ENUM_FILETYPE
	{
		EFT_TROPHY,
		EFT_NGWORD,
		EFT_SHOP_VCASH,
		EFT_SHOP_STAMINA,
		EFT_SHOP_CHARACTER,
		EFT_SHOP_CONSUME,
		EFT_SHOP_STAT,
		EFT_SHOP_GAMEOPEN,
		EFT_SHOP_WEAR,
	}

	// NGWORD.nmb: one forbidden word in two languages.
	public class CNGWORD : IDisposable
	{
		public string Korean = string.Empty;
		public string English = string.Empty;

		public void Dispose() { }
	}

	// trophy.nmb: one trophy and the goal counted towards it.
	public class CTROPHY : IDisposable
	{
		public int Goal;
		public int Id;
		public int Title;
		public int Before_desc;
		public int After_desc;
		public int Pp_id_qa;
		public int Pp_id_real;
		public int Point;

		public void Dispose() { }
	}

	// A shop table row: the columns every shop table shares. Each row class reads its own row in
	// ReadNmbFile (Int32 numbers and length-prefixed UTF-8 strings, in column order); 0 is
	// success, any other value the column group that ran out of data.
	public class Common_ShopItemRow
	{
		public int Item_key_id;
		public string Local_name = string.Empty;
		public string Local_desc = string.Empty;
		public string Currency_type = string.Empty;
		public int Price_org;
		public int PP_id;
		public string Inapp_id = string.Empty;
		public string Display_yn = string.Empty;
		public int List_order;
		public string Res_name = string.Empty;

		public virtual int ReadNmbFile(ref BinaryReader reader)
		{
			try
			{
				Item_key_id = reader.ReadInt32();
				Local_name = reader.ReadString();
				Local_desc = reader.ReadString();
				Currency_type = reader.ReadString();
				Price_org = reader.ReadInt32();
				PP_id = reader.ReadInt32();
				Inapp_id = reader.ReadString();
				Display_yn = reader.ReadString();
				List_order = reader.ReadInt32();
				Res_name = reader.ReadString();
			}
			catch (EndOfStreamException) { return 1; }
			return 0;
		}

		/// <summary>
		/// Recommended rows also go to the Hot panel; tables without the column recommend nothing.
		/// </summary>
		public virtual bool IsRecommend() { return false; }
	}

	public class ShopItemRow_VCash : Common_ShopItemRow
	{
		public int VCash_recharge;

		public override int ReadNmbFile(ref BinaryReader reader)
		{
			int ret = base.ReadNmbFile(ref reader);
			if (ret != 0) return ret;
			try { VCash_recharge = reader.ReadInt32(); }
			catch (EndOfStreamException) { return 2; }
			return 0;
		}
	}

	public class ShopItemRow_Stamina : Common_ShopItemRow
	{
		public int Add_stamina_cnt;

		public override int ReadNmbFile(ref BinaryReader reader)
		{
			int ret = base.ReadNmbFile(ref reader);
			if (ret != 0) return ret;
			try { Add_stamina_cnt = reader.ReadInt32(); }
			catch (EndOfStreamException) { return 2; }
			return 0;
		}
	}

	public class ShopItemRow_Character : Common_ShopItemRow
	{
		public int Str, Str_max, Bal, Bal_max, Agi, Agi_max, Acc, Acc_max, Flx, Flx_max, Mnd, Mnd_max;
		public int Stamina_max;
		public string Gender = string.Empty;
		public int Face_id, Hair_id, Make_up_id;
		public string Chr_name = string.Empty;
		public string Local_cd = string.Empty;

		public override int ReadNmbFile(ref BinaryReader reader)
		{
			int ret = base.ReadNmbFile(ref reader);
			if (ret != 0) return ret;
			try
			{
				Str = reader.ReadInt32(); Str_max = reader.ReadInt32();
				Bal = reader.ReadInt32(); Bal_max = reader.ReadInt32();
				Agi = reader.ReadInt32(); Agi_max = reader.ReadInt32();
				Acc = reader.ReadInt32(); Acc_max = reader.ReadInt32();
				Flx = reader.ReadInt32(); Flx_max = reader.ReadInt32();
				Mnd = reader.ReadInt32(); Mnd_max = reader.ReadInt32();
				Stamina_max = reader.ReadInt32();
				Gender = reader.ReadString();
				Face_id = reader.ReadInt32();
				Hair_id = reader.ReadInt32();
				Make_up_id = reader.ReadInt32();
				Chr_name = reader.ReadString();
				Local_cd = reader.ReadString();
			}
			catch (EndOfStreamException) { return 2; }
			return 0;
		}
	}

	public class ShopItemRow_Consume : Common_ShopItemRow
	{
		public string Recommend_yn = string.Empty;
		public int Product_Amount;
		public string Add_target_type = string.Empty;
		public int Add_exp_cnt;

		public override int ReadNmbFile(ref BinaryReader reader)
		{
			int ret = base.ReadNmbFile(ref reader);
			if (ret != 0) return ret;
			try
			{
				Recommend_yn = reader.ReadString();
				Product_Amount = reader.ReadInt32();
				Add_target_type = reader.ReadString();
				Add_exp_cnt = reader.ReadInt32();
			}
			catch (EndOfStreamException) { return 2; }
			return 0;
		}

		public override bool IsRecommend() { return Recommend_yn.Equals("Y"); }
	}

	public class ShopItemRow_Stat : Common_ShopItemRow
	{
		public string Recommend_yn = string.Empty;
		public string Add_target_type = string.Empty;
		public string Add_stat_type = string.Empty;
		public int Add_stat_cnt;

		public override int ReadNmbFile(ref BinaryReader reader)
		{
			int ret = base.ReadNmbFile(ref reader);
			if (ret != 0) return ret;
			try
			{
				Recommend_yn = reader.ReadString();
				Add_target_type = reader.ReadString();
				Add_stat_type = reader.ReadString();
				Add_stat_cnt = reader.ReadInt32();
			}
			catch (EndOfStreamException) { return 2; }
			return 0;
		}

		public override bool IsRecommend() { return Recommend_yn.Equals("Y"); }
	}

	public class ShopItemRow_GameOpen : Common_ShopItemRow
	{
		public string Recommend_yn = string.Empty;
		/// <summary>REGIONAL, NATIONAL or OLYMPIC (the tier it opens), or SLOT (character slots).</summary>
		public string Game_open_type = string.Empty;
		/// <summary>The events it opens ("ALL" or an event index); for SLOT, the slots bought.</summary>
		public string Open_game = string.Empty;

		public override int ReadNmbFile(ref BinaryReader reader)
		{
			int ret = base.ReadNmbFile(ref reader);
			if (ret != 0) return ret;
			try
			{
				Recommend_yn = reader.ReadString();
				Game_open_type = reader.ReadString();
				Open_game = reader.ReadString();
			}
			catch (EndOfStreamException) { return 2; }
			return 0;
		}

		public override bool IsRecommend() { return Recommend_yn.Equals("Y"); }
	}

	public class ShopItemRow_Wear : Common_ShopItemRow
	{
		public string Recommend_yn = string.Empty;
		public string Basic_yn = string.Empty;
		public string Wear_type = string.Empty;
		public string Wear_Game_group = string.Empty;
		public int Mesh_index;
		/// <summary>"male", "female", or "all".</summary>
		public string Gender = string.Empty;
		public int Str, Bal, Agi, Acc, Flx, Mnd;
		public int Stamina_max;

		public override int ReadNmbFile(ref BinaryReader reader)
		{
			int ret = base.ReadNmbFile(ref reader);
			if (ret != 0) return ret;
			try
			{
				Recommend_yn = reader.ReadString();
				Basic_yn = reader.ReadString();
				Wear_type = reader.ReadString();
				Wear_Game_group = reader.ReadString();
				Mesh_index = reader.ReadInt32();
				Gender = reader.ReadString();
				Str = reader.ReadInt32();
				Bal = reader.ReadInt32();
				Agi = reader.ReadInt32();
				Acc = reader.ReadInt32();
				Flx = reader.ReadInt32();
				Mnd = reader.ReadInt32();
				Stamina_max = reader.ReadInt32();
			}
			catch (EndOfStreamException) { return 2; }
			return 0;
		}

		public override bool IsRecommend() { return Recommend_yn.Equals("Y"); }

		/// <summary>
		/// Every new character gets one copy of each basic item.
		/// </summary>
		public bool IsBasicItem() { return Basic_yn.Equals("Y"); }

		/// <summary>
		/// Zeroes the stat bonuses, so the row can sum an outfit's bonuses.
		/// </summary>
		public void init()
		{
			Str = Bal = Agi = Acc = Flx = Mnd = Stamina_max = 0;
		}
	}

	// mission.nmb: one mission, its rewards, and Goal 1 once it has been completed.
	public class CMISSION
	{
		public int Id;
		public int Goal;
		/// <summary>"training mode" or a game mode.</summary>
		public string DataMode = string.Empty;
		public int DataSucessitemFirst;
		public int DataSucesssFirst;
		public int DataSucessitemRetry;
		public int DataSucesssRetry;
		/// <summary>A second award: the game slot it opens, tier times 10 (21 opens NATIONAL); 0 for none.</summary>
		public int DataCompleteUserScript;
	}
}
