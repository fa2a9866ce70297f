using System;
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
}
