// Stand-in for the game server that Network_Mgmt talks to, and for the host the asset bundle is
// downloaded from. It listens on 127.0.0.1 only (a port given by the caller, or a free one) and
// answers each request from what was sent to it: the members that logged in (a platform id gets a
// member and a token on its first login), the gifts put in through AddGift (the stand-in-only
// call of a test or the example; each member is handed each gift once) and the game logs members
// sent, from which the weekly boards are counted, and the storage each member saved (the
// competitors of a game are the other members with a saved character and a log of it). Replies are
// JSON the way NWParser reads them: "value" first, then "result_msg". GET /bundle hands out the
// bundle's bytes.
//
// A request is a form POST to /<name>; each name has its own method below (Login, GiftList,
// GameLogAdd, WeekNation, WeekChrNation, StorageSave, CompetitorsGet).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public sealed class GameServer : IDisposable
{
	sealed class Member { public long member_id; public long pp_id; public string token; public HashSet<long> handed = new HashSet<long>(); }
	sealed class Gift { public long reward_id; public string name; public long gold; }
	/// <summary>One game's result as a member sent it.</summary>
	public sealed class GameLog { public long member_id; public long game_id; public int record; public int rank; public string name; public string local_cd; public string log_data; public DateTime time; }

	readonly HttpListener m_listener = new HttpListener();
	readonly Dictionary<long, Member> m_members = new Dictionary<long, Member>();
	readonly List<Gift> m_gifts = new List<Gift>();
	/// <summary>Every game log sent, in order.</summary>
	public readonly List<GameLog> Logs = new List<GameLog>();

	public string Url { get; }
	/// <summary>The bundle GET /bundle hands out; the engine stand-in makes blank assets of any bytes.</summary>
	public byte[] Bundle = Encoding.UTF8.GetBytes("asset bundle stand-in");

	/// <summary>Starts listening on 127.0.0.1:port (0: a free port).</summary>
	public GameServer(int port = 0)
	{
		if (port == 0)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Url = "http://127.0.0.1:" + port;
		m_listener.Prefixes.Add(Url + "/");
		m_listener.Start();
		Task.Run(Serve);
	}

	/// <summary>Stand-in only: a gift (stars) that every member is handed on his next gift-list request.</summary>
	public void AddGift(string name, long gold)
	{
		lock (m_members) m_gifts.Add(new Gift { reward_id = m_gifts.Count + 1, name = name, gold = gold });
	}

	public void Dispose() { m_listener.Close(); }

	async Task Serve()
	{
		while (m_listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = await m_listener.GetContextAsync(); }
			catch (Exception) { return; }
			byte[] body;
			lock (m_members) body = Answer(ctx.Request);
			string path = ctx.Request.Url.AbsolutePath;
			Console.WriteLine("[game server] " + path + ": " + (body == null ? "404" : path == "/bundle" ? body.Length + " bytes" : Encoding.UTF8.GetString(body)));
			if (body == null) ctx.Response.StatusCode = 404;
			else ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}

	byte[] Answer(HttpListenerRequest request)
	{
		string path = request.Url.AbsolutePath;
		if (request.HttpMethod == "GET")
			return path == "/bundle" ? Bundle : null;
		var form = new Dictionary<string, string>();
		using (var reader = new StreamReader(request.InputStream))
			foreach (string pair in reader.ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				form[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
			}
		switch (path)
		{
		case "/login": return Login(form);
		case "/giftlist": return GiftList(form);
		case "/gamelog_add": return GameLogAdd(form);
		case "/week_nation_get": return WeekNation(form);
		case "/week_chrnation_get": return WeekChrNation(form);
		case "/storage_save": return StorageSave(form);
		case "/competitors_get": return CompetitorsGet(form);
		}
		return null;
	}

	static byte[] Reply(object value, string result)
	{
		return JsonSerializer.SerializeToUtf8Bytes(new { value, result_msg = result });
	}

	static long Field(Dictionary<string, string> form, string key)
	{
		long n;
		return form.TryGetValue(key, out string s) && long.TryParse(s, out n) ? n : 0L;
	}

	/// <summary>The member signed in with the request's member_id and token, or null.</summary>
	Member Session(Dictionary<string, string> form)
	{
		foreach (Member m in m_members.Values)
			if (m.member_id == Field(form, "member_id") && form.TryGetValue("token", out string t) && t == m.token)
				return m;
		return null;
	}

	// login: pp_id (the platform account) → the member, made on its first login, with a new token.
	byte[] Login(Dictionary<string, string> form)
	{
		long ppId = Field(form, "pp_id");
		if (ppId == 0)
			return Reply(null, "INVALID_LOGIN_INFO");
		if (!m_members.TryGetValue(ppId, out Member m))
			m_members[ppId] = m = new Member { member_id = m_members.Count + 1, pp_id = ppId };
		m.token = Guid.NewGuid().ToString("N");
		return Reply(new { m.member_id, m.pp_id, m.token, check_yn = "N" }, "API_OK");
	}

	// giftlist: member_id, token → the gifts not yet handed to that member, now handed.
	byte[] GiftList(Dictionary<string, string> form)
	{
		Member m = Session(form);
		if (m == null)
			return Reply(null, "INVALID_AUTH_TOKEN");
		var list = new List<object>();
		string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		foreach (Gift g in m_gifts)
			if (m.handed.Add(g.reward_id))
				list.Add(new { g.reward_id, reward_type = "GOLD", m.member_id, status = "Y", give_dt = now, g.gold, local = new { g.reward_id, g.name } });
		return Reply(list, "API_OK");
	}

	// gamelog_add: member_id, token, game_id, record, rank, log_data, name, local_cd → kept.
	byte[] GameLogAdd(Dictionary<string, string> form)
	{
		Member m = Session(form);
		if (m == null)
			return Reply(null, "INVALID_AUTH_TOKEN");
		Logs.Add(new GameLog
		{
			member_id = m.member_id, game_id = Field(form, "game_id"), record = (int)Field(form, "record"), rank = (int)Field(form, "rank"),
			name = form.GetValueOrDefault("name"), local_cd = form.GetValueOrDefault("local_cd"), log_data = form.GetValueOrDefault("log_data"), time = DateTime.Now,
		});
		return Reply(true, "API_OK");
	}

	// The weekly boards count this week's logs (from Monday on) by their places: a log's rank 1, 2
	// or 3 is a gold, silver or bronze medal. A board ranks by golds, then silvers, then bronzes;
	// entries that tie keep the order they first played in. The week's id is its Monday's year and
	// month and the week of that month ("yyyyMMww").
	List<IGrouping<string, GameLog>> WeekBoard(Func<GameLog, string> key, Func<GameLog, bool> filter, out string weekId)
	{
		DateTime monday = DateTime.Now.Date.AddDays(-(((int)DateTime.Now.DayOfWeek + 6) % 7));
		weekId = monday.ToString("yyyyMM") + ((monday.Day - 1) / 7 + 1).ToString("00");
		return Logs.Where(l => l.time >= monday && filter(l)).GroupBy(key)
			.OrderByDescending(g => Medals(g, 1)).ThenByDescending(g => Medals(g, 2)).ThenByDescending(g => Medals(g, 3)).ToList();
	}

	static int Medals(IEnumerable<GameLog> logs, int rank) { return logs.Count(l => l.rank == rank); }

	/// <summary>A board entry as NWParser reads it (WeeklyLbNew).</summary>
	static Dictionary<string, object> Entry(IEnumerable<GameLog> logs, int rank, string weekId)
	{
		int first = Medals(logs, 1), second = Medals(logs, 2), third = Medals(logs, 3);
		return new Dictionary<string, object> { { "rank", rank }, { "local_cd", logs.First().local_cd }, { "first_cnt", first }, { "second_cnt", second },
			{ "third_cnt", third }, { "total_cnt", first + second + third }, { "weekly_lb_id", weekId } };
	}

	// week_nation_get: member_id, token → this week's nations by their medals.
	byte[] WeekNation(Dictionary<string, string> form)
	{
		if (Session(form) == null)
			return Reply(null, "INVALID_AUTH_TOKEN");
		var board = WeekBoard(l => l.local_cd, l => true, out string weekId);
		return Reply(board.Select((g, i) => Entry(g, i + 1, weekId)), "API_OK");
	}

	// week_chrnation_get: member_id, token, local_cd → this week's players (a member's character,
	// by its name) of that nation by their medals, and as rank the member's own best entry, if any.
	byte[] WeekChrNation(Dictionary<string, string> form)
	{
		Member m = Session(form);
		if (m == null)
			return Reply(null, "INVALID_AUTH_TOKEN");
		var board = WeekBoard(l => l.member_id + "/" + l.name, l => l.local_cd == form.GetValueOrDefault("local_cd"), out string weekId);
		var ranks = new List<Dictionary<string, object>>();
		Dictionary<string, object> own = null;
		foreach (var g in board)
		{
			var entry = Entry(g, ranks.Count + 1, weekId);
			entry["member_id"] = g.First().member_id;
			entry["character_name"] = g.First().name;
			ranks.Add(entry);
			if (own == null && g.First().member_id == m.member_id)
				own = entry;
		}
		return Reply(new { rank = own, ranks }, "API_OK");
	}

	/// <summary>What each member (by member_id) last kept in the storage.</summary>
	public readonly Dictionary<long, string> Storage = new Dictionary<long, string>();

	// storage_save: member_id, token, data → kept as the member's storage.
	byte[] StorageSave(Dictionary<string, string> form)
	{
		Member m = Session(form);
		if (m == null)
			return Reply(null, "INVALID_AUTH_TOKEN");
		Storage[m.member_id] = form.GetValueOrDefault("data");
		return Reply(true, "API_OK");
	}

	// competitors_get: member_id, token, game_id → the other members who saved a character and
	// sent a log of that game: each one's character (its storage) and the record of its latest log.
	byte[] CompetitorsGet(Dictionary<string, string> form)
	{
		Member m = Session(form);
		if (m == null)
			return Reply(null, "INVALID_AUTH_TOKEN");
		long gameId = Field(form, "game_id");
		var list = new List<object>();
		foreach (Member other in m_members.Values)
		{
			GameLog last = Logs.LastOrDefault(l => l.member_id == other.member_id && l.game_id == gameId);
			if (other != m && last != null && Storage.TryGetValue(other.member_id, out string character))
				list.Add(new { other.member_id, other.pp_id, game_id = gameId.ToString(), last.record, character_str = character });
		}
		return Reply(list, "API_OK");
	}
}
