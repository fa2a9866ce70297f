/*
 * Holds the client's network-session state in one shared Data_NetWork object, created on first
 * use, next to plain data classes whose public fields mirror login, version, maintenance,
 * character, stat, wear-item and consume-item records. The Data_NetWork constructor sets the
 * session fields to empty values and then calls initLogData, which clears the three log counters
 * and the four-slot load arrays. initLogData can be called again later to reset only that part.
 * The record classes hold no logic beyond constructors that pre-create nested objects and
 * Stat.Clear, which zeroes a stat record in place.
 */
using System;
using System.Collections.Generic;

/*data*/
internal class Data_NetWork
{
	public long pp_id;
	public string svr_key;
	public long member_id;
	public string auth_token;
	public string bestresult;
	public bool isSavestorage;
	/// <summary>
	/// These three counters start at zero and are reset together by initLogData; no code in this
	/// class increments them.
	/// </summary>
	public int LogReceiveCount;
	public int LogLoadCount;
	public int PPDataLoadCount;
	/// <summary>
	/// Four parallel slots, sized to 4 in the constructor; initLogData resets indices 0 to 3 of
	/// each, so a different array length would have to be matched in both places.
	/// </summary>
	public long[] Loadppid;
	public string[] Loadgamekey;
	public string[] LoadgameData;
	public string[] ChrData;

	/// <summary>
	/// Network_Mgmt OBJ
	/// </summary>
	public Network_Mgmt netmgmt;

	/// <summary>
	/// PPManager OBJ
	/// </summary>
	public PPManager ppmgmt;

	/// <summary>
	/// 네트워크 어러 메세지
	/// </summary>
	public string errorMsg;

	/// <summary>
	/// 출석보상 / 미션 등 보상 네트워크 Flag
	/// </summary>
	public bool isReciveGift;

	/// <summary>
	/// 출석보상 / 미션 등 보상이있다면 보상아이템 리스트
	/// </summary>
	public List<ReWard> giftList;

	/// <summary>
	/// 쿠폰보유중 OBJ
	/// </summary>
	public CouPon couponItem;

	/// <summary>
	/// 주간 랭킹 리스트 - 국가단위
	/// </summary>
	public List<WeeklyLbNew> nationalRankingList;

	/// <summary>
	/// 주간 랭킹 리스트 - 캐릭터 단위
	/// </summary>
	public WeeklyLbResultNew chrRakingList;

	/// <summary>
	/// The other players of the game about to start, with their records (their characters are in
	/// ChrData, in the same order).
	/// </summary>
	public List<BestRecord> competitorList;

	public bool ischeck_server;

	/// <summary>
	/// The constructor never assigns check, couponItem, chrRakingList or competitorList, so they
	/// stay null until set elsewhere, unlike giftList and nationalRankingList, which start as empty
	/// lists.
	/// </summary>
	public List<Check> check;

	#region singleton

	/// <summary>
	/// Private, so the only instance comes from the instance property. The arrays are allocated
	/// before initLogData runs because it writes into every index; swapping those steps would throw
	/// a NullReferenceException.
	/// </summary>
	private Data_NetWork()
	{
		this.isSavestorage = false;
		this.errorMsg = string.Empty;
		this.pp_id = 0L;
		this.member_id = 0L;
		this.auth_token = string.Empty;
		this.bestresult = string.Empty;
		this.giftList = new List<ReWard>();
		this.nationalRankingList = new List<WeeklyLbNew>();
		this.netmgmt = null;
		this.ppmgmt = null;
		this.ischeck_server = false;
		this.Loadppid = new long[4];
		ChrData = new string[4];
		Loadgamekey = new string[4];
		LoadgameData = new string[4];
		initLogData();
	}

	/// <summary>
	/// Backing field for the shared object; it stays null until instance is first read.
	/// </summary>
	private static Data_NetWork _instance = null;

	/// <summary>
	/// Data_NetWork 객체 반환
	/// </summary>
	public static Data_NetWork instance
	{
		get
		{
			// The first read creates the object; every later read returns that same object, with
			// its fields as they were last left.
			if (_instance == null)
			{
				_instance = new Data_NetWork();
			}

			return _instance;
		}
	}
	#endregion

	/// <summary>
	/// Resets the counters to 0 and each slot to 0 or an empty string, reusing the existing arrays.
	/// For example, after Loadppid[2] was set to 17, a call leaves Loadppid as {0, 0, 0, 0}.
	/// </summary>
	public void initLogData()
	{
		this.LogLoadCount = 0;
		this.PPDataLoadCount = 0;
		this.LogReceiveCount = 0;
		for (int i = 0; i < 4; ++i)
		{
			Loadppid[i] = 0L;
			ChrData[i] = string.Empty;
			Loadgamekey[i] = string.Empty;
			LoadgameData[i] = string.Empty;
		}
	}
}

/*post class*/
public class PackageVersion
{
	public long package_id;
	public string app_store;
	public string app_store_url;
	public string version;
	public string force_update_yn;
}

public class Check //점검
{
	public long tem_check_id; 
	public string check_message;
	public DateTime start_dt;
	public DateTime end_dt;
	public string display_yn;
}

/*login class*/
public class logData
{
	public long member_id;
	public long pp_id;
	public string token;
	public string check_yn;
	public string free_gold_give_yn;
	public string charge_gold_give_yn;
	public PackageVersion pack;
	public List<Check> check;

	/// <summary>
	/// Pre-creates pack and check, so a freshly constructed logData holds an empty PackageVersion
	/// and an empty list instead of nulls.
	/// </summary>
	public logData()
	{
		pack = new PackageVersion();
		check = new List<Check>();
	}
}

public class ChaData
{
	public long character_id;
	public long member_id;
	public string name;
	public string display_yn;
	public long max_stamina;
	public long cur_stamina;
	public long max_level;
	public long cur_level;
	public long cur_exp;
	public string local_cd;
	public string sex;
	public DateTime last_stamina_upd_dt;
	public long member_charged_character_id;
	public List<MemberWearItem> memberwearitem;
	public Stat stat;
}
public class Stat
{
	public long character_id;
	public string main_stat;
	public long max_str;
	public long cur_str;
	public long exp_str;
	public long max_bal;
	public long cur_bal;
	public long exp_bal;
	public long max_agi;
	public long cur_agi;
	public long exp_agi;
	public long max_acc;
	public long cur_acc;
	public long exp_acc;
	public long max_flx;
	public long cur_flx;
	public long exp_flx;
	public long max_mnd;
	public long cur_mnd;
	public long exp_mnd;
	public long max_lv;
	public long cur_lv;
	public long exp_lv;

	/// <summary>
	/// Resets every field of this object in place, numbers to 0 and main_stat to an empty string,
	/// so the same Stat instance can be refilled without reallocating.
	/// </summary>
	public void Clear()
	{
		this.character_id = 0;
		this.main_stat = string.Empty;
		this.max_str = 0;
		this.cur_str = 0;
		this.exp_str = 0;
		this.max_bal = 0;
		this.cur_bal = 0;
		this.exp_bal = 0;
		this.max_agi = 0;
		this.cur_agi = 0;
		this.exp_agi = 0;
		this.max_acc = 0;
		this.cur_acc = 0;
		this.exp_acc = 0;
		this.max_flx = 0;
		this.cur_flx = 0;
		this.exp_flx = 0;
		this.max_mnd = 0;
		this.cur_mnd = 0;
		this.exp_mnd = 0;
		this.max_lv = 0;
		this.cur_lv = 0;
		this.exp_lv = 0;
	}
}

public class MemberWearItem
{
	public long member_id;
	public long wear_id;
	public long member_wear_id;
	public string get_type;
	public long pp_pay_id;
	public long reward_id;
	public long quest_id;
	public long coupon_id;
	public long member_charged_character_id;
	public WearItem item;

	public MemberWearItem() { }
}

public class ChrOfMemberWearItem
{
	public long character_id;
	public List<MemberWearItem> items;
	public ChrOfMemberWearItem() { }
}

public class ChrOfMemberconsumesItem
{
	public long character_id;
	public List<MemberConsumeItem> items;
	public ChrOfMemberconsumesItem() { }
}

	public class WearItem
	{
		public long wear_id;
		public string type;  //"WEAR", "ACC1","ACC2","ACC3"
		public string explain; //"WEAR CODE 설명(글로벌:base64)"
		public string sex; //"남성:MAN, 여성:WO_MAN, 남/여 공용:COMMON"
		public long pp_product_id;
		public string display_yn;
		public string basic_yn;
		public long add_max_stamina; 
		public long add_str; 
		public long add_bal; 
		public long add_agi;
		public long add_acc; 
		public long add_flx; 
		public long add_mnd; 
		public string resources; 
		public string recommend_yn;
		public string set_type;   //SET/ ITEM
		public string mesh_resources; 
		public long list_order;
		public WearItemLocal local;

		/// <summary>
		/// local is created up front, so a new WearItem never has a null local object.
		/// </summary>
		public WearItem() 
		{ 
			local = new WearItemLocal();
		}
	}

	public class WearItemLocal
	{
		public long wear_id;
		public string lang;
		public string name;

		public WearItemLocal() { }
	}

public class MemberConsumeItem
{
	public long member_id;
	public long member_consume_id; 
	public long consume_id;
	public string get_type;  //N/PURCHASE/PP/REWARD/QUEST/COUPON
	public long pp_pay_id;
	public long reward_id;
	public long quest_id;
	public long coupon_id;
	public long remain_cnt;
	public ConsumeItem item;
}
public class ConsumeItem
{
	public long consume_id { get; set; }
	public string lang { get; set; }
	public long pp_product_id {get; set;}
	public string name { get; set; }
	public string explain { get; set; } 
	public string type { get; set; } 
	public long exp_cnt { get; set; }
	public string display_yn { get; set; }
	public string recommend_yn { get; set; } 
	public long add_max_stamina { get; set; }
	public string resources { get; set; } 
	public long list_order { get; set; }
	public string target_type { get; set; }
	public string stat_type { get; set; }
	public long add_stat { get; set; }
	public int consume_cnt { get; set; }
	public ConsumeItemLocal local { get; set; }

	/// <summary>
	/// As with WearItem, local is created here, so it is non-null on every new ConsumeItem. Unlike
	/// the other record classes, this one uses auto-properties rather than fields.
	/// </summary>
	public ConsumeItem()
	{
		local = new ConsumeItemLocal();
	}
}

public class ConsumeItemLocal
{
	public long consume_id;
	public string lang;
	public string name;

	public ConsumeItemLocal() { }
}
