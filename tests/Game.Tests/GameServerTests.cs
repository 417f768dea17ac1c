using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using Xunit;

// The game server stand-in, asked as NetManager.Send asks it (form fields, then appver and keychk,
// and the PHPSESSID cookie), its replies decoded by the game's own BinaryLoader getters in the
// order the path's callback calls them.
public class GameServerTests : IDisposable
{
	static readonly FieldInfo Pointer = typeof(BinaryLoader).GetField("pointer", BindingFlags.NonPublic | BindingFlags.Static);
	readonly GameServer.Server server = new GameServer.Server();
	readonly HttpClient http = new HttpClient(new HttpClientHandler { UseCookies = false });
	readonly string url;
	string cookie = string.Empty;
	string key = string.Empty;
	BinaryLoader.header_data header;

	public GameServerTests()
	{
		url = server.Start(0);
	}

	public void Dispose()
	{
		server.Stop();
		http.Dispose();
	}

	// Decodes the header, then read(reply); the records must end where the reply ends.
	T Ask<T>(string path, Func<byte[], T> read, params string[] fields)
	{
		var form = new List<KeyValuePair<string, string>>();
		for (int i = 0; i < fields.Length; i += 2)
			form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
		form.Add(new KeyValuePair<string, string>("appver", "1.0.0"));
		form.Add(new KeyValuePair<string, string>("keychk", key));
		var request = new HttpRequestMessage(HttpMethod.Post, url + path) { Content = new FormUrlEncodedContent(form) };
		if (cookie != string.Empty)
			request.Headers.Add("Cookie", "PHPSESSID=" + cookie);
		HttpResponseMessage response = http.Send(request);
		IEnumerable<string> set;
		if (response.Headers.TryGetValues("Set-Cookie", out set))
			foreach (string part in set.First().Split(';'))
				if (part.Split('=')[0].Trim() == "PHPSESSID")
					cookie = part.Split('=')[1].Trim();
		byte[] reply = response.Content.ReadAsByteArrayAsync().Result;
		BinaryLoader.Clean();
		header = BinaryLoader.get_header(reply);
		T result = read(reply);
		Assert.Equal(reply.Length, (int)Pointer.GetValue(null));
		return result;
	}

	byte Success(string path, params string[] fields)
	{
		return Ask(path, b => BinaryLoader.get_success(b).success, fields);
	}

	GameServer.Player Login(string device)
	{
		cookie = string.Empty;
		key = string.Empty;
		key = Ask("app/session", b => BinaryLoader.get_session(b).key, "unique_id", device, "os", "1", "model", "test");
		return server.PlayerOf(device);
	}

	[Fact]
	public void SessionInitLoginNoticesHelpStoryAndEvents()
	{
		Ask("app/init", b => 0);
		Assert.Equal(2, header.error);

		GameServer.Player p = Login("phone");
		Assert.NotEqual(string.Empty, cookie);
		BinaryLoader.init_data init = Ask("app/init", BinaryLoader.get_init);
		Assert.Equal(p.PublicId, init.public_id);
		Assert.True(init.public_id.Length >= 8);
		Assert.Equal(0, init.registered);
		Assert.Equal(0, Success("app/register", "name", string.Empty));
		Assert.Equal(1, Success("app/register", "name", "あおい"));
		Assert.Equal(1, Success("app/changename", "name", "みどり"));
		init = Ask("app/init", BinaryLoader.get_init);
		Assert.Equal("みどり", init.name);
		Assert.Equal(1, init.registered);

		var bonus = Ask("app/login", b => Tuple.Create(BinaryLoader.get_bonus_result(b), BinaryLoader.get_bonus_login(b),
			BinaryLoader.get_bonus_renzoku(b), BinaryLoader.get_bonus_campaign(b), BinaryLoader.get_banner(b)), "banner", "1");
		Assert.Equal(1, bonus.Item1.campaign_bonus_flag);
		Assert.Equal(p.Presents.Last().Reward.Amount, bonus.Item4.reward_list[bonus.Item4.campaign_bonus[0].pointer].amount);
		// The first day of a streak: all its days are still to come.
		Assert.Equal(GameServer.World.StreakDays, bonus.Item3.renzoku_bonus.days);
		Assert.Equal(GameServer.World.StreakDays, bonus.Item3.renzoku_bonus.remaining);
		Assert.Equal(p.Presents.Count, header.present_count);
		var again = Ask("app/login", BinaryLoader.get_bonus_result, "banner", "0");
		Assert.Equal(0, again.login_bonus_flag + again.renzoku_bonus_flag + again.campaign_bonus_flag);

		var index = Ask("notification/", BinaryLoader.get_notification_index);
		Assert.Equal(3, Ask("notification/history", BinaryLoader.get_notification_history).news.Length);
		var script = Ask("notification/script", BinaryLoader.get_notification_script, "nid", index.news[0].id.ToString());
		Assert.Equal(index.news[0].title, script.notification.title);
		Assert.Equal(script.string_list.Length, script.script.Length);
		Assert.Equal("利用規約", Ask("notification/agreement", BinaryLoader.get_notification_script).notification.title);
		Assert.Single(Ask("notification/commodity", BinaryLoader.get_notification_script, "nid", "6").string_list);

		var help = Ask("help/index", BinaryLoader.get_help_index);
		Assert.Equal(2, Ask("help/page", BinaryLoader.get_help_page, "id", help.titles[0].id.ToString()).contents.Length);
		Assert.Single(Ask("app/story", BinaryLoader.get_story, "chapter", "1").episodes);
		Assert.Single(Ask("event/getlist", BinaryLoader.get_event_getlist).events);
		Assert.Equal(2, header.flags & 2);
		Assert.Single(Ask("event/getdaily", BinaryLoader.get_event_getlist).events);
	}

	[Fact]
	public void DbTablesInOrderSentAndUnitEditing()
	{
		GameServer.Player p = Login("phone");
		var db = Ask("app/db", b => Tuple.Create(BinaryLoader.get_db_user(b), BinaryLoader.get_db_status(b), BinaryLoader.get_db_units(b),
			BinaryLoader.get_db_quests(b), BinaryLoader.get_db_matrices(b), BinaryLoader.get_db_flow(b), BinaryLoader.get_shop_list(b),
			BinaryLoader.get_friend_mission(b)), "all", "1");
		Assert.Equal(p.InheritId, db.Item1.user.inherit_id);
		Assert.Equal(p.Jewel, db.Item2.status.jewel);
		Assert.Equal(-1, db.Item2.status.last_ap_used_at);
		Assert.Equal(1001, db.Item3.units[db.Item3.sets[0].chara_unit_id].unit_id);
		Assert.Empty(db.Item4.quest_cleared);
		Assert.Equal(0, db.Item5.combo[0].level);
		Assert.Equal(1, db.Item6.next.area);
		Assert.Equal(11, db.Item7.products.Length);
		Assert.Equal(p.Friends[0].MissionCount, db.Rest.Item1.current);

		// Tables come in the order sent; a name the server doesn't know sends nothing.
		var some = Ask("app/db", b => Tuple.Create(BinaryLoader.get_db_units(b), BinaryLoader.get_db_status(b)), "units", "1", "story", "1", "status", "1");
		Assert.Equal(p.Units.Count, some.Item1.units.Length);

		var units = Ask("equip/set", BinaryLoader.get_db_units, "id", "2", "chara", p.Units[3].Id.ToString(), "weapon", "0", "spirit", p.Units[2].Id.ToString());
		Assert.Equal(new short[] { 3, -1, 2 }, new[] { units.sets[2].chara_unit_id, units.sets[2].weapon_unit_id, units.sets[2].spirit_unit_id });
		int chara = p.Units[0].Id;
		var simulation = Ask("equip/simulate", BinaryLoader.get_equip_simulate, "id", chara.ToString());
		var levelup = Ask("equip/levelup", b => BinaryLoader.get_success(b).success == 1 ? Tuple.Create(BinaryLoader.get_db_status(b),
			BinaryLoader.get_db_units(b), BinaryLoader.get_equip_simulate(b)) : null, "id", chara.ToString(), "amount", "2");
		Assert.Equal(100 - simulation.simulation[1].cost, levelup.Item1.status.crystal);
		Assert.Equal(simulation.simulation[1].next, levelup.Item2.units[0].level);
		Assert.Equal(new[] { "桜" }, levelup.Item3.learned);
		Assert.Equal(0, Success("equip/levelup", "id", chara.ToString(), "amount", "50"));
		Assert.Equal(server.World.Words.Count, Ask("equip/wordlist", BinaryLoader.get_equip_wordlist, "chara", "1001").wordlist.Length);
		var seen = Ask("app/encyclopedia", BinaryLoader.get_encyclopedia);
		Assert.Equal(new short[] { 0, 3 }, seen.characters);
		Assert.Equal(new short[] { 2 }, seen.spirits);
	}

	[Fact]
	public void QuestStartClearScoresContinueAndFail()
	{
		GameServer.Player p = Login("phone");
		Assert.Equal(0, Success("quest/clear", "qid", "10101001", "score", "900", "exp", "150", "money", "300"));
		var start = Ask("quest/start", b => Tuple.Create(BinaryLoader.get_db_status(b), BinaryLoader.get_quest_start(b), BinaryLoader.get_equip_wordlist(b)),
			"qid", "10101001", "items", "1,2", "set", "0", "friend", "100000000002");
		Assert.Equal(17, start.Item1.status.ap);
		Assert.Equal(700, start.Item1.status.money);
		Assert.Equal(new byte[] { 0, 1 }, start.Item2.items);
		Assert.Equal(server.World.Quest(10101001).Special, start.Item2.special);

		var clear = Ask("quest/clear", b => BinaryLoader.get_success(b).success == 1 ? Tuple.Create(BinaryLoader.get_db_flow(b), BinaryLoader.get_db_status(b),
			BinaryLoader.get_db_units(b), BinaryLoader.get_quest_clear(b), BinaryLoader.get_overlimit(b), BinaryLoader.get_friend_mission(b)) : null,
			"qid", "10101001", "score", "900", "exp", "150", "money", "300", "drops", "10|3002,1|50", "mw", "", "sw", "");
		Assert.Equal(1550, clear.Item2.status.money);
		Assert.Equal(p.Money, clear.Item2.status.money);
		Assert.Equal(2, clear.Item2.status.level);
		Assert.Equal(new byte[] { 0, 25, 1 }, new[] { clear.Item4.user_growth.before, clear.Item4.user_growth.after, clear.Item4.user_growth.levelup });
		Assert.Equal(500, clear.Item4.reward.reward_amount);
		Assert.Equal(new short[] { 3002 }, clear.Item4.drops);
		Assert.Equal(3002, clear.Item5.newunit[0].id);
		Assert.Equal(1, clear.Item1.stages[0].count);
		Assert.Contains(10101001, p.Cleared);
		Assert.Equal(4, clear.Item6.current);

		Assert.Equal(new[] { 900, 0 }, Ask("quest/highscore", BinaryLoader.get_quest_score, "list", "10101001,10101002", "tutorial", "99").scores);
		var scores = Ask("quest/scores", BinaryLoader.get_quest_scores, "quest", "10101001");
		Assert.Equal(900, scores.best.highscore);
		Assert.Equal(new[] { 900, 800 }, scores.friends.Select(f => f.highscore));

		Assert.Equal(0, Success("quest/use_continue", "qid", "10101002"));
		Ask("quest/start", b => Tuple.Create(BinaryLoader.get_db_status(b), BinaryLoader.get_quest_start(b), BinaryLoader.get_equip_wordlist(b)),
			"qid", "10101002", "items", "", "set", "0", "friend", "");
		Assert.Equal(1, Success("quest/use_continue", "qid", "10101002"));
		Assert.Equal(1, Success("quest/use_continue", "qid", "10101002"));
		// Not enough jewels.
		Assert.Equal(0, Success("quest/use_continue", "qid", "10101002"));
		var fail = Ask("quest/fail", b => BinaryLoader.get_success(b).success == 1 ? Tuple.Create(BinaryLoader.get_db_status(b),
			BinaryLoader.get_db_units(b), BinaryLoader.get_quest_fail(b)) : null, "qid", "10101002", "exp", "20");
		Assert.Equal(35, fail.Item3.user_growth.after);
		Assert.Equal(0, fail.Item1.status.jewel);
	}

	[Fact]
	public void FriendsListsRequestsSearchAddRemoveSendPickupAndInvite()
	{
		GameServer.Player p = Login("phone");
		Assert.Equal(new[] { "100000000002" }, Ask("friend/getlist", BinaryLoader.get_friend_getlist).friends.Select(f => f.public_id));
		Assert.Equal(1, header.request_count);
		Assert.Equal(1, Ask("friend/getrequest", BinaryLoader.get_friend_getlist).friends[0].pending);

		// Unknown friend id.
		Assert.Equal(0, Success("friend/search", "friend", "99999999"));
		Assert.Equal(2, Success("friend/add", "friend", "99999999"));
		Assert.Equal(0, Success("friend/remove", "friend", "99999999"));

		var found = Ask("friend/search", b => BinaryLoader.get_success(b).success == 1 ? BinaryLoader.get_friend_search(b).result.name : null, "friend", "100000000005");
		Assert.Equal("さくら", found);
		Assert.Equal(1, Success("friend/add", "friend", "100000000005"));
		Assert.Equal(1, Success("friend/add", "friend", "100000000003"));
		Assert.Equal(0, header.request_count);
		Assert.Equal(0, Success("friend/add", "friend", "100000000004"));
		Assert.Equal(1, Success("friend/remove", "friend", "100000000005"));
		Assert.Equal(1, Success("friend/send", "friend", "100000000002"));
		Assert.Equal(0, Success("friend/send", "friend", "100000000002"));
		var list = Ask("friend/getlist", BinaryLoader.get_friend_getlist).friends;
		Assert.Equal(new[] { "100000000002", "100000000003" }, list.Select(f => f.public_id));
		Assert.Equal(0, list[0].ticket_available);

		var pickup = Ask("friend/pickup", BinaryLoader.get_friend_pickup);
		Assert.Equal(2, pickup.friends.Length);
		Assert.Equal(new[] { "100000000004", "100000000005" }, pickup.candidates.Select(c => c.public_id));

		// The keyword meet-up: no partner waits on this one; one waits on the other.
		Assert.Equal(string.Empty, Ask("friend/init", BinaryLoader.get_friend_search, "key", "なし").result.public_id);
		Assert.Equal("100000000003", Ask("friend/search", BinaryLoader.get_friend_search, "key", "やまびこさん").result.public_id);
		Assert.Equal(0, Ask("friend/add", BinaryLoader.get_friend_search, "friend", "100000000003", "key", "やまびこさん").result.pending);
		Ask("friend/close", b => 0);
		Assert.Equal(string.Empty, p.Keyword);

		var invited = Ask("friend/invited", b => BinaryLoader.get_success(b).success == 1 ? BinaryLoader.get_friend_invited(b).reward.amount : -1, "id", "INV10000002");
		Assert.Equal(5, invited);
		Assert.Equal(0, Success("friend/invited", "id", "INV10000002"));
	}

	[Fact]
	public void PresentsAcceptAndSerialCodes()
	{
		GameServer.Player p = Login("phone");
		var presents = Ask("present/getlist", BinaryLoader.get_present_getlist).presents;
		Assert.Equal(2, header.present_count);
		Func<byte[], Tuple<BinaryLoader.present_accept_data, BinaryLoader.overlimit_data, BinaryLoader.db_status_data, BinaryLoader.db_units_data>> accept =
			b => Tuple.Create(BinaryLoader.get_present_accept(b), BinaryLoader.get_overlimit(b), BinaryLoader.get_db_status(b), BinaryLoader.get_db_units(b));
		var one = Ask("present/accept", accept, "pid", presents[0].id.ToString());
		Assert.Equal(new[] { presents[0].id }, one.Item1.accepted_ids);
		Assert.Equal(15, one.Item3.status.jewel);
		Assert.Empty(Ask("present/acceptall", accept, "no_units", "1").Item1.accepted_ids);
		var all = Ask("present/acceptall", accept, "no_units", "0");
		Assert.Equal(presents[1].content_id, all.Item2.newunit[0].id);
		Assert.Equal(p.Units.Count, all.Item4.units.Length);
		Assert.Equal(0, header.present_count);

		Assert.Equal(new short[] { 1 }, Ask("serial/getlist", BinaryLoader.get_serial_getlist).campaigns.Select(c => c.id));
		Func<string, string, BinaryLoader.serial_used_data> use = (campaign, serial) => Ask("serial/used", BinaryLoader.get_serial_used, "campaign", campaign, "serial", serial);
		Assert.Equal(1, use("1", "1234").result);
		var used = use("1", "12345678");
		Assert.Equal(0, used.result);
		Assert.Equal(2, used.presents.Length);
		Assert.Equal(2, header.present_count);
		// A used serial code.
		Assert.Equal(2, use("1", "12345678").result);
		Assert.Equal(3, use("1", "99999999").result);
		Assert.Equal(5, use("1", "87654321").result);
		Assert.Equal(4, use("2", "11112222").result);
	}

	[Fact]
	public void ShopProductsPurchaseExchangeAndGacha()
	{
		GameServer.Player p = Login("phone");
		Assert.Equal(3, Ask("shop/products", BinaryLoader.get_shop_list, "shop", "0").products.Length);
		Assert.Equal(2, Ask("shop/products", BinaryLoader.get_shop_list, "shop", "1").products.Length);
		var gacha = Ask("shop/products", BinaryLoader.get_shop_list, "shop", "2").products;
		Func<byte[], BinaryLoader.db_status_data?> status = b => BinaryLoader.get_success(b).success == 1 ? BinaryLoader.get_db_status(b) : null;

		// Jewels only for a receipt the billing stand-in issued, once.
		Assert.Null(Ask("shop/purchase", status, "id", "1", "p", "1", "r", "receipt-1"));
		server.Receipts.Add("receipt-1");
		Assert.Equal(15, Ask("shop/purchase", status, "id", "1", "p", "1", "r", "receipt-1").Value.status.jewel);
		Assert.Null(Ask("shop/purchase", status, "id", "1", "p", "1", "r", "receipt-1"));

		// Not enough jewels.
		Assert.Null(Ask("shop/buy", status, "id", "302"));
		Assert.Equal(11000, Ask("shop/buy", status, "id", "301").Value.status.money);
		Assert.Equal(0, Ask("shop/buy", status, "id", "401").Value.status.jewel);

		Func<byte[], Tuple<BinaryLoader.lottery_result_data, BinaryLoader.overlimit_data, BinaryLoader.db_status_data, BinaryLoader.db_units_data>> drawn = b => {
			var result = BinaryLoader.get_lottery_result(b);
			return result.result != 0 ? Tuple.Create(result, default(BinaryLoader.overlimit_data), default(BinaryLoader.db_status_data), default(BinaryLoader.db_units_data))
				: Tuple.Create(result, BinaryLoader.get_overlimit(b), BinaryLoader.get_db_status(b), BinaryLoader.get_db_units(b));
		};
		var draw = Ask("lottery/draw", drawn, "lid", gacha[1].product_id.ToString());
		Assert.Equal(0, draw.Item1.result);
		Assert.Equal(draw.Item1.unit, draw.Item4.units[draw.Item1.unit_id].unit_id);
		Assert.Equal(11000 - gacha[1].price, draw.Item3.status.money);
		Assert.Equal(p.Units.Count, draw.Item4.units.Length);
		Ask("lottery/draw", drawn, "lid", gacha[1].product_id.ToString());
		// Not enough money; no such gacha.
		Assert.Equal(1, Ask("lottery/draw", drawn, "lid", gacha[1].product_id.ToString()).Item1.result);
		Assert.Equal(2, Ask("lottery/draw", drawn, "lid", "99").Item1.result);

		// A purchase the app died before reporting is replayed by app/init.
		server.Receipts.Add("receipt-2");
		Ask("app/init", BinaryLoader.get_init, "recover", "1", "id", "2", "p", "1", "r", "receipt-2");
		Assert.Equal(30, p.Jewel);
	}

	[Fact]
	public void InheritMovesThePlayerToTheNewDevice()
	{
		GameServer.Player old = Login("old phone");
		string oldCookie = cookie, oldKey = key;
		Assert.True(Ask("inherit/init", BinaryLoader.get_inherit_init, "password", "secret").expire_at > DateTimeOffset.UtcNow.ToUnixTimeSeconds());

		Assert.NotSame(old, Login("new phone"));
		// Wrong inherit password.
		Assert.Equal(0, Success("inherit/transfer", "id", old.InheritId, "password", "guess"));
		Assert.Equal(1, Success("inherit/transfer", "id", old.InheritId, "password", "secret"));
		Assert.Same(old, server.PlayerOf("new phone"));
		Assert.Null(server.PlayerOf("old phone"));
		Login("new phone");
		Assert.Equal(old.PublicId, Ask("app/init", BinaryLoader.get_init).public_id);
		Assert.Equal(0, Success("inherit/transfer", "id", old.InheritId, "password", "secret"));

		cookie = oldCookie;
		key = oldKey;
		Ask("app/db", b => 0, "all", "1");
		Assert.Equal(2, header.error);
	}
}
