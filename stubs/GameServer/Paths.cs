// Stand-in for the game's server: the answer to each path NetManager posts to. A handler reads the
// form fields its request method in 001_part/src/NetManager.cs adds, changes the state, and writes
// the records its callback reads, in the callback's order (shared/notes/network.md, section 2).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		static readonly string[] AllTables = { "user", "status", "units", "quests", "matrices", "flow", "items", "mission" };
		const int ContinueCost = 5;

		Dictionary<string, Action<Request, Reply>> Paths()
		{
			return new Dictionary<string, Action<Request, Reply>> {
				{ "app/session", AppSession },
				{ "app/init", AppInit },
				{ "app/register", (q, r) => Rename(q, r, true) },
				{ "app/changename", (q, r) => Rename(q, r, false) },
				{ "app/db", AppDb },
				{ "app/login", AppLogin },
				{ "app/story", AppStory },
				{ "app/encyclopedia", AppEncyclopedia },
				{ "inherit/init", InheritInit },
				{ "inherit/transfer", InheritTransfer },
				{ "notification/", (q, r) => NoticeList(r, true) },
				{ "notification/history", (q, r) => NoticeList(r, false) },
				{ "notification/script", (q, r) => NoticeScript(r, q.Int("nid")) },
				{ "notification/agreement", (q, r) => NoticeScript(r, World.AgreementId) },
				{ "notification/commodity", (q, r) => NoticeScript(r, q.Int("nid")) },
				{ "help/index", (q, r) => r.List(World.Help, h => r.I16(h.Id).W(h.Name)) },
				{ "help/page", HelpPage },
				{ "event/getlist", (q, r) => EventList(r, -1) },
				{ "event/getdaily", (q, r) => EventList(r, (int)DateTimeOffset.FromUnixTimeSeconds(Now).DayOfWeek) },
				{ "quest/highscore", QuestHighscore },
				{ "quest/scores", QuestScores },
				{ "quest/start", QuestStart },
				{ "quest/clear", QuestClear },
				{ "quest/fail", QuestFail },
				{ "quest/use_continue", QuestContinue },
				{ "equip/set", EquipSet },
				{ "equip/wordlist", (q, r) => WordList(r, q.Int("chara")) },
				{ "equip/simulate", (q, r) => Simulate(r, q.Player, q.Player.Units.Find(u => u.Id == q.Int("id")), new List<string>()) },
				{ "equip/levelup", EquipLevelUp },
				{ "present/getlist", PresentList },
				{ "present/accept", (q, r) => AcceptPresents(q, r, q.Player.Presents.FindAll(g => g.Id == q.Int("pid")), false) },
				{ "present/acceptall", (q, r) => AcceptPresents(q, r, q.Player.Presents.ToList(), q.Int("no_units") == 1) },
				{ "serial/getlist", (q, r) => r.List(World.Serials.FindAll(c => !c.Ended), c => r.I16(c.Id).N(c.Banner)) },
				{ "serial/used", SerialUsed },
				{ "friend/pickup", FriendPickup },
				{ "friend/getlist", (q, r) => FriendList(r, q.Player, q.Player.Friends, 0) },
				{ "friend/getrequest", (q, r) => FriendList(r, q.Player, q.Player.Requests, 1) },
				{ "friend/init", FriendSearch },
				{ "friend/search", FriendSearch },
				{ "friend/add", FriendAdd },
				{ "friend/remove", (q, r) => r.U8(q.Player.Friends.Remove(World.Other(q["friend"])) || q.Player.Requests.Remove(World.Other(q["friend"])) ? 1 : 0) },
				{ "friend/send", FriendSend },
				{ "friend/close", (q, r) => q.Player.Keyword = "" },
				{ "friend/invited", FriendInvited },
				{ "shop/products", ShopProducts },
				{ "shop/purchase", (q, r) => Purchased(q, r, Purchase(q.Player, q.Int("id"), q["r"])) },
				{ "shop/buy", ShopBuy },
				{ "lottery/draw", LotteryDraw },
			};
		}

		// ---- session, start-up, account

		void AppSession(Request q, Reply r)
		{
			string device = q["unique_id"] ?? "";
			Player p = PlayerOf(device) ?? World.NewPlayer(device);
			Session s = new Session { Id = Guid.NewGuid().ToString("N"), Key = Guid.NewGuid().ToString("N").Substring(0, 16), Device = device, Player = p };
			sessions[s.Id] = s;
			q.Player = p;
			q.Cookie = s.Id;
			r.N(s.Key);
		}

		void AppInit(Request q, Reply r)
		{
			Player p = q.Player;
			// A purchase the app died before reporting is replayed here.
			if (q["recover"] == "1")
				Purchase(p, q.Int("id"), q["r"]);
			r.W(p.Name).U8(p.Registered ? 1 : 0).N(p.InheritId).U8(p.Tutorial).N(p.PublicId);
		}

		// A name takes 1 to 8 characters, as the name entry allows.
		void Rename(Request q, Reply r, bool register)
		{
			string name = (q["name"] ?? "").Trim();
			bool ok = name.Length >= 1 && name.Length <= 8;
			if (ok) {
				q.Player.Name = name;
				if (register)
					q.Player.Registered = true;
			}
			r.U8(ok ? 1 : 0);
		}

		// The tables named by fields set to 1, in the order sent; "all" is all eight.
		void AppDb(Request q, Reply r)
		{
			Player p = q.Player;
			foreach (KeyValuePair<string, string> f in q.Fields) {
				if (f.Value != "1")
					continue;
				foreach (string table in f.Key == "all" ? AllTables : new[] { f.Key }) {
					switch (table) {
					case "user":
						r.N(p.InheritId).W(p.Name).I16(p.Avatar).U8(1).U8(p.Registered ? 1 : 0).U8(p.Tutorial).U8(p.Invited ? 1 : 0).N(p.InviteId);
						break;
					case "status":
						Status(r, p);
						break;
					case "units":
						Units(r, p);
						break;
					case "quests":
						r.List(p.Cleared, id => r.I32(id));
						break;
					case "matrices":
						r.List(World.HpGrowth, b => r.U8(b)).List(World.OtherGrowth, b => r.U8(b)).List(World.Combo, c => r.U8(c[0]).I16(c[1]));
						break;
					case "flow":
						Flow(r, p);
						break;
					case "items":
						Products(r, World.Items);
						break;
					case "mission":
						Mission(r, p, false);
						break;
					}
				}
			}
		}

		void InheritInit(Request q, Reply r)
		{
			q.Player.InheritPassword = q["password"] ?? "";
			q.Player.InheritExpire = Now + 7 * 86400;
			r.I32(q.Player.InheritExpire);
		}

		// The right code and password move that player to this device; its sessions elsewhere end.
		void InheritTransfer(Request q, Reply r)
		{
			Player from = World.Accounts.Values.FirstOrDefault(a => a.InheritId == q["id"]);
			bool ok = from != null && from != q.Player && from.InheritPassword != "" && from.InheritPassword == q["password"] && from.InheritExpire >= Now;
			if (ok) {
				World.Accounts.Remove(from.Device);
				from.Device = q.Session.Device;
				from.InheritPassword = "";
				World.Accounts[from.Device] = from;
				q.Session.Player = from;
				q.Player = from;
			}
			r.U8(ok ? 1 : 0);
		}

		/// <summary>
		/// The first login of a day gives the day's login bonus and the streak record (a reward
		/// every StreakDays days in a row), and a campaign day while the campaign lasts; the
		/// rewards go to the present box.
		/// </summary>
		void AppLogin(Request q, Reply r)
		{
			Player p = q.Player;
			int today = Now / 86400;
			bool first = p.LastLoginDay != today;
			bool campaign = first && p.CampaignDays < World.CampaignRewards.Count;
			if (first) {
				p.Streak = p.LastLoginDay == today - 1 ? p.Streak + 1 : 1;
				p.LastLoginDay = today;
				p.LoginDays++;
			}
			r.U8(first ? 1 : 0).U8(first ? 1 : 0).U8(campaign ? 1 : 0).W(World.MissionName);
			if (first) {
				Reward login = World.LoginRewards[(p.LoginDays - 1) % World.LoginRewards.Count];
				Reward streak = World.StreakReward;
				// The days left in the streak, today included: its last day gives the streak reward.
				int remaining = World.StreakDays - (p.Streak - 1) % World.StreakDays;
				p.Give(login, "ログインボーナス", Now);
				if (remaining == 1)
					p.Give(streak, "連続ログインボーナス", Now);
				r.W("ログインボーナス").U8(login.Type).I16(login.Id).I32(login.Amount).W(login.Name).N("LoginBonusEffect");
				r.W("連続ログインボーナス").U8(streak.Type).I16(streak.Id).I32(streak.Amount).W(streak.Name).U8(World.StreakDays).U8(remaining);
			}
			if (campaign) {
				int day = p.CampaignDays++;
				p.Give(World.CampaignRewards[day], World.CampaignName, Now);
				r.I16(1).W(World.CampaignName).W("期間中ログインした日にプレゼント").W("ログイン" + World.CampaignRewards.Count + "日間")
					.U8(World.CampaignRewards.Count).U8(day).U8(0).N("LoginBonusEffect");
				r.List(World.CampaignRewards, c => r.U8(c.Type).I16(c.Id).I32(c.Amount).W(c.Name));
			}
			if (q["banner"] == "1")
				r.List(World.LoginBanners, b => r.N(b));
		}

		// The chapter's episodes open so far.
		void AppStory(Request q, Reply r)
		{
			List<Episode> open = World.Story.FindAll(e => e.Chapter == q.Int("chapter") && (e.Quest == 0 || q.Player.Cleared.Contains(e.Quest)));
			r.List(open, e => r.U8(e.Number).W(e.Title).N(e.Story));
		}

		// Every unit the player has met, by kind, as the client's unit rows take it: the index of the
		// player's unit of that master id, or -1 for one no longer owned.
		void AppEncyclopedia(Request q, Reply r)
		{
			for (int type = 1; type <= 3; type++)
				r.List(q.Player.Seen.Where(id => id / 1000 == type).OrderBy(id => id).ToList(), id => r.I16(q.Player.Units.FindIndex(u => u.Master.Id == id)));
		}

		// ---- notices, help, events

		void NoticeList(Reply r, bool index)
		{
			List<Notice> news = World.Notices.Where(n => n.Listed).OrderByDescending(n => n.DisplayedAt).ToList();
			r.List(news, n => r.I32(n.Id).W(n.Title).I32(n.DisplayedAt).U8(n.Type));
			if (index)
				r.List(World.NoticeBanners, b => r.N(b[0]).N(b[1]));
		}

		// A notice as a script: one text run a line, shown in order, the last with the notice's link; an
		// unknown id is empty.
		void NoticeScript(Reply r, int id)
		{
			Notice n = World.Notices.Find(x => x.Id == id) ?? new Notice { Title = "", Lines = new string[0] };
			r.U8(n.Type).W(n.Title);
			r.List(n.Lines, line => r.W(line).U8(0x10).N("000000").N(line == n.Lines[n.Lines.Length - 1] ? n.Link : "#none"));
			r.I16(0);
			r.List(Enumerable.Range(0, n.Lines.Length).ToList(), i => r.U8(0).U8(i));
		}

		void HelpPage(Request q, Reply r)
		{
			HelpTopic t = World.Help.Find(h => h.Id == q.Int("id"));
			string[][] pages = t == null ? new string[0][] : t.Pages;
			r.List(pages, page => r.I16(Array.IndexOf(pages, page) + 1).W(page[0]).W(page[1]));
		}

		void EventList(Reply r, int weekday)
		{
			r.List(World.Events.FindAll(e => e.Weekday == weekday), e => r.I16(e.Id).I16(e.StageId).W(e.StageName).N(e.Load).N(e.Opening));
		}

		// ---- quests

		// The tutorial step the client sends with quest requests is the player's tutorial value.
		void TutorialStep(Request q)
		{
			if (q["tutorial"] != null)
				q.Player.Tutorial = q.Int("tutorial");
		}

		// The best score of each quest id listed, in the order listed.
		void QuestHighscore(Request q, Reply r)
		{
			TutorialStep(q);
			List<string> ids = (q["list"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
			r.List(ids, id => r.I32(q.Player.Scores.GetValueOrDefault(int.TryParse(id, out int v) ? v : 0)));
		}

		// The best score among the player and friends, then each of them that has a score.
		void QuestScores(Request q, Reply r)
		{
			Player p = q.Player;
			int qid = q.Int("quest");
			var all = new List<Tuple<int, string, short>>();
			if (p.Scores.ContainsKey(qid))
				all.Add(Tuple.Create(p.Scores[qid], p.Name, p.Avatar));
			foreach (Other o in p.Friends)
				if (o.Scores.ContainsKey(qid))
					all.Add(Tuple.Create(o.Scores[qid], o.Name, o.Chara.Id));
			all = all.OrderByDescending(e => e.Item1).ToList();
			Tuple<int, string, short> best = all.Count > 0 ? all[0] : Tuple.Create(0, "", (short)0);
			r.I32(best.Item1).W(best.Item2).I16(best.Item3);
			r.List(all, e => r.I32(e.Item1).W(e.Item2).I16(e.Item3));
		}

		/// <summary>
		/// Spends the quest's AP and the money of the items chosen, and returns the status, the
		/// quest's special word, the items bought (QUEST_ITEM_TYPE - 1) and the word list of the
		/// set's chara.
		/// </summary>
		void QuestStart(Request q, Reply r)
		{
			Player p = q.Player;
			TutorialStep(q);
			Quest quest = World.Quest(q.Int("qid"));
			List<byte> bought = new List<byte>();
			foreach (string id in (q["items"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				Product item = World.Items.Find(i => i.Id.ToString() == id);
				if (item != null && p.Money >= item.Price) {
					p.Money -= item.Price;
					bought.Add((byte)(item.ProductId - 1));
				}
			}
			p.SpendAp(quest.Ap, Now);
			p.CurrentSet = q.Int("set");
			p.Playing = quest.Id;
			p.Helper = q["friend"];
			Status(r, p);
			r.W(quest.Special).List(bought, b => r.U8(b));
			WordList(r, p.Avatar);
		}

		/// <summary>
		/// Clears the quest started: adds the experience and money sent, keeps the best score,
		/// marks the quest cleared (10101003 clears its practice quest 10101002 too, as the client
		/// does), gives the first-clear reward and the chests' contents ("type|param", as
		/// TREASURE_TYPE: 1, 3 and 6 money, 7 to 9 crystals, 10 the unit of that id), and counts
		/// the friend mission. A quest not started fails with success 0.
		/// </summary>
		void QuestClear(Request q, Reply r)
		{
			Player p = q.Player;
			TutorialStep(q);
			int qid = q.Int("qid");
			if (p.Playing != qid || qid == 0) {
				r.U8(0);
				return;
			}
			p.Playing = 0;
			Quest quest = World.Quest(qid);
			int[] exp = p.AddExp(q.Int("exp"));
			p.Money += Math.Max(0, q.Int("money"));
			p.Scores[qid] = Math.Max(q.Int("score"), p.Scores.GetValueOrDefault(qid));
			Growth growth = new Growth();
			Reward reward = new Reward(1, 0, 0, "");
			if (!p.Cleared.Contains(qid)) {
				p.Cleared.Add(qid);
				if (quest.Reward != null) {
					reward = quest.Reward;
					p.Grant(reward, World, growth);
				}
			}
			if (qid == 10101003 && !p.Cleared.Contains(qid - 1))
				p.Cleared.Add(qid - 1);
			List<short> drops = new List<short>();
			List<byte> fresh = new List<byte>();
			foreach (string drop in (q["drops"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				string[] part = drop.Split('|');
				int type, param;
				if (part.Length != 2 || !int.TryParse(part[0], out type) || !int.TryParse(part[1], out param))
					continue;
				short id = (short)param;
				if (type == 1 || type == 3 || type == 6)
					p.Money += param;
				else if (type >= 7 && type <= 9)
					p.Crystal += param;
				else if (type == 10 && World.Masters.ContainsKey(id)) {
					int known = growth.New.Count;
					p.AddUnit(World.Masters[id], 1, growth);
					drops.Add(id);
					fresh.Add((byte)(growth.New.Count > known ? 1 : 0));
				}
			}
			p.MissionCount++;
			r.U8(1);
			Flow(r, p);
			Status(r, p);
			Units(r, p);
			r.U8(reward.Type).I16(reward.Id).I32(reward.Amount).W(reward.Name).U8(exp[0]).U8(exp[1]).U8(exp[2]);
			r.List(drops, d => r.I16(d)).List(fresh, f => r.U8(f));
			Overlimit(r, growth);
			Mission(r, p, true);
		}

		// The quest started ends: the experience sent is added.
		void QuestFail(Request q, Reply r)
		{
			Player p = q.Player;
			if (p.Playing != q.Int("qid") || p.Playing == 0) {
				r.U8(0);
				return;
			}
			p.Playing = 0;
			int[] exp = p.AddExp(q.Int("exp"));
			r.U8(1);
			Status(r, p);
			Units(r, p);
			r.U8(exp[0]).U8(exp[1]).U8(exp[2]);
		}

		// A continue of the quest being played costs ContinueCost jewels.
		void QuestContinue(Request q, Reply r)
		{
			Player p = q.Player;
			bool ok = p.Playing == q.Int("qid") && p.Playing != 0 && p.Jewel >= ContinueCost;
			if (ok)
				p.Jewel -= ContinueCost;
			r.U8(ok ? 1 : 0);
		}

		// ---- units

		// Fills a set's slots from the unit record ids sent (anything unknown leaves the slot empty).
		void EquipSet(Request q, Reply r)
		{
			Player p = q.Player;
			int i = q.Int("id");
			if (i >= 0 && i < p.Sets.Count) {
				p.Sets[i].Chara = (short)p.IndexOf(q.Int("chara"));
				p.Sets[i].Weapon = (short)p.IndexOf(q.Int("weapon"));
				p.Sets[i].Spirit = (short)p.IndexOf(q.Int("spirit"));
			}
			Units(r, p);
		}

		// Levels a unit up for crystals; a chara learns the words its new levels open.
		void EquipLevelUp(Request q, Reply r)
		{
			Player p = q.Player;
			Unit u = p.Units.Find(x => x.Id == q.Int("id"));
			int amount = q.Int("amount");
			bool ok = u != null && amount > 0 && u.Level + amount <= u.LevelMax && Unit.Cost(u.Level, amount) <= p.Crystal;
			if (!ok) {
				r.U8(0);
				return;
			}
			p.Crystal -= Unit.Cost(u.Level, amount);
			int old = u.Level;
			u.Level += (byte)amount;
			List<string> learned = u.Master.Type != 1 ? new List<string>() :
				World.Words.Where(w => w.Lv - 1 > old && w.Lv - 1 <= u.Level).Select(w => w.Text).ToList();
			r.U8(1);
			Status(r, p);
			Units(r, p);
			Simulate(r, p, u, learned);
		}

		// ---- presents, serial codes

		void PresentList(Request q, Reply r)
		{
			r.List(q.Player.Presents, g => r.I32(g.Id).I32(0).U8(g.Reward.Type).I16(g.Reward.Id).I32(g.Reward.Amount)
				.I16(g.Reward.Level).W(g.Message).W(g.Reward.Name).I32(g.CreatedAt));
		}

		// Moves the presents into the stock; a new unit past the unit limit, or any unit when
		// no_units is set, stays in the box.
		void AcceptPresents(Request q, Reply r, List<Gift> gifts, bool noUnits)
		{
			Player p = q.Player;
			Growth growth = new Growth();
			List<int> accepted = new List<int>();
			bool limit = false;
			foreach (Gift g in gifts) {
				if (g.Reward.Type == 2 && noUnits)
					continue;
				if (g.Reward.Type == 2 && p.Units.Count >= Player.UnitLimit && !p.Units.Exists(u => u.Master.Id == g.Reward.Id)) {
					limit = true;
					continue;
				}
				p.Grant(g.Reward, World, growth);
				p.Presents.Remove(g);
				accepted.Add(g.Id);
			}
			r.U8(limit ? 1 : 0).U8(0).List(accepted, id => r.I32(id));
			Overlimit(r, growth);
			Status(r, p);
			Units(r, p);
		}

		/// <summary>
		/// Result 0 sends the campaign's rewards to the present box; 1 = not the campaign's number
		/// of digits, 2 = code used, 3 = no such code, 4 = campaign ended, 5 = campaign's reward
		/// already taken.
		/// </summary>
		void SerialUsed(Request q, Reply r)
		{
			Player p = q.Player;
			string code = q["serial"] ?? "";
			SerialCampaign c = World.Serials.Find(x => x.Id == q.Int("campaign"));
			int result;
			if (c == null)
				result = 3;
			else if (code.Length != c.Digits || !code.All(char.IsDigit))
				result = 1;
			else if (!c.Codes.ContainsKey(code))
				result = 3;
			else if (c.Codes[code])
				result = 2;
			else if (c.Ended)
				result = 4;
			else if (p.SerialCampaigns.Contains(c.Id))
				result = 5;
			else
				result = 0;
			List<Reward> rewards = result == 0 ? c.Rewards : new List<Reward>();
			if (result == 0) {
				c.Codes[code] = true;
				p.SerialCampaigns.Add(c.Id);
				foreach (Reward reward in rewards)
					p.Give(reward, "シリアルコード", Now);
			}
			r.U8(result).List(rewards, x => r.U8(x.Type).I16(x.Id).I32(x.Amount).W(x.Name));
		}

		// ---- friends

		// Friends, then up to three other players as candidates, each with their chara's stats and
		// the spirit they lend (its prefab is the friend spirit of the battle).
		void FriendPickup(Request q, Reply r)
		{
			Player p = q.Player;
			List<Other> candidates = World.Others.Where(o => !p.Friends.Contains(o)).Take(3).ToList();
			Action<Other, int> helper = (o, flag) => r.N(o.PublicId).W(o.Name).U8(o.Level).W(Ago(o.LastActive)).I16(o.Chara.Id)
				.N(o.Spirit.Prefab).U8(o.Spirit.Attribute).U8(o.Chara.SkillId).I16(UnitMaster.Grown(o.Chara.Hp, o.Level))
				.I16(UnitMaster.Grown(o.Chara.Attack, o.Level)).I16(UnitMaster.Grown(o.Chara.Defense, o.Level))
				.I16(UnitMaster.Grown(o.Chara.Heal, o.Level)).U8(0).U8(flag).W(o.Spirit.Name).W(o.Spirit.Description);
			r.List(p.Friends, o => helper(o, 1)).List(candidates, o => helper(o, 0));
		}

		void FriendList(Reply r, Player p, List<Other> list, int pending)
		{
			r.List(list, o => r.N(o.PublicId).W(o.Name).U8(o.Level).W(Ago(o.LastActive)).I16(o.Chara.Id)
				.U8(pending == 0 && p.ApSent.GetValueOrDefault(o, -1) != Now / 86400 ? 1 : 0).U8(pending).U8(o.Spirit.Attribute));
		}

		// pending 0: already a friend, so no request can be made (YuGUI.getIsFriendFromPending).
		void SearchResult(Reply r, Player p, Other o)
		{
			if (o == null)
				r.N("").W("").U8(0).W("").I16(0).U8(0).U8(0);
			else
				r.N(o.PublicId).W(o.Name).U8(o.Level).W(Ago(o.LastActive)).I16(o.Chara.Id).U8(p.Friends.Contains(o) ? 0 : 1).U8(o.Spirit.Attribute);
		}

		/// <summary>
		/// With key (the keyword meet-up): the player waits on the keyword until friend/close, and
		/// the reply is the other player waiting on the same one, or an empty record. With friend (a public id):
		/// success 1 and that player, or success 0 when no player has it.
		/// </summary>
		void FriendSearch(Request q, Reply r)
		{
			string key = q["key"];
			if (key != null) {
				q.Player.Keyword = key;
				SearchResult(r, q.Player, key == "" ? null : World.Others.Find(o => o.Keyword == key));
				return;
			}
			Other found = World.Other(q["friend"]);
			r.U8(found != null ? 1 : 0);
			if (found != null)
				SearchResult(r, q.Player, found);
		}

		/// <summary>
		/// With key: the meet-up partner on that keyword becomes a friend, and the reply is their
		/// record. With friend only: a received request is approved, or a request is sent, which
		/// the other player grants at once; success 1, 0 when a friend list is full, 2 when no
		/// player has the id.
		/// </summary>
		void FriendAdd(Request q, Reply r)
		{
			Player p = q.Player;
			Other o = World.Other(q["friend"]);
			if (q["key"] != null) {
				if (o != null && o.Keyword != "" && o.Keyword == q["key"] && !p.Friends.Contains(o)) {
					p.Requests.Remove(o);
					p.Friends.Add(o);
				}
				SearchResult(r, p, o);
				return;
			}
			if (o == null) {
				r.U8(2);
				return;
			}
			if (p.Friends.Contains(o)) {
				r.U8(1);
				return;
			}
			if (p.Friends.Count >= p.FriendSlots || (o.Full && !p.Requests.Contains(o))) {
				r.U8(0);
				return;
			}
			p.Requests.Remove(o);
			p.Friends.Add(o);
			r.U8(1);
		}

		// AP can be sent to each friend once a day.
		void FriendSend(Request q, Reply r)
		{
			Player p = q.Player;
			Other o = World.Other(q["friend"]);
			bool ok = o != null && p.Friends.Contains(o) && p.ApSent.GetValueOrDefault(o, -1) != Now / 86400;
			if (ok)
				p.ApSent[o] = Now / 86400;
			r.U8(ok ? 1 : 0);
		}

		// An inviter's code, once per player, sends the invite reward to the present box.
		void FriendInvited(Request q, Reply r)
		{
			Player p = q.Player;
			bool ok = !p.Invited && World.Others.Exists(o => o.InviteId == q["id"]);
			r.U8(ok ? 1 : 0);
			if (ok) {
				p.Invited = true;
				p.Give(World.InviteReward, "招待ボーナス", Now);
				r.U8(World.InviteReward.Type).I16(World.InviteReward.Id).I32(World.InviteReward.Amount).W(World.InviteReward.Name);
			}
		}

		// ---- shop, gacha

		void ShopProducts(Request q, Reply r)
		{
			int shop = q.Int("shop");
			Products(r, shop == 0 ? World.JewelPacks : shop == 1 ? World.Exchange : shop == 2 ? World.Gacha : new List<Product>());
		}

		// A jewel pack bought in the store: granted only for a receipt the billing stand-in issued.
		bool Purchase(Player p, int id, string receipt)
		{
			Product pack = World.JewelPacks.Find(x => x.Id == id);
			bool ok = pack != null && receipt != null && Receipts.Remove(receipt);
			if (ok)
				p.Jewel += pack.Amount;
			return ok;
		}

		void Purchased(Request q, Reply r, bool ok)
		{
			r.U8(ok ? 1 : 0);
			if (ok)
				Status(r, q.Player);
		}

		// An exchange for jewels: money, or with id 401 a full AP.
		void ShopBuy(Request q, Reply r)
		{
			Player p = q.Player;
			int id = q.Int("id");
			Product product = id == 401 ? new Product { Id = 401, Type = 4, Price = 5 } : World.Exchange.Find(x => x.Id == id);
			bool ok = product != null && p.Jewel >= product.Price;
			if (ok) {
				p.Jewel -= product.Price;
				if (product.Type == 1)
					p.Money += product.Amount;
				if (product.Type == 4) {
					p.Ap = p.ApMax;
					p.LastApUsedAt = -1;
				}
			}
			Purchased(q, r, ok);
		}

		/// <summary>
		/// Draws from the gacha whose product id is lid: spends its price in money and adds a unit
		/// drawn from its pool. Result 1 = not enough money, 2 = no such gacha.
		/// </summary>
		void LotteryDraw(Request q, Reply r)
		{
			Player p = q.Player;
			Product gacha = World.Gacha.Find(g => g.ProductId == q.Int("lid"));
			if (gacha == null || p.Money < gacha.Price) {
				r.U8(gacha == null ? 2 : 1).I16(0).I16(0);
				return;
			}
			p.Money -= gacha.Price;
			UnitMaster m = World.Masters[gacha.Pool[random.Next(gacha.Pool.Length)]];
			Growth growth = new Growth();
			p.AddUnit(m, 1, growth);
			r.U8(0).I16(m.Id).I16(p.Units.FindIndex(u => u.Master == m));
			Overlimit(r, growth);
			Status(r, p);
			Units(r, p);
		}

		// ---- records

		void Status(Reply r, Player p)
		{
			p.SettleAp(Now);
			r.I16(p.Level).I32(p.Exp).I32(p.Target).I16(p.ApMax).I16(p.Ap).I32(p.LastApUsedAt).I32(p.Jewel).I32(p.Crystal)
				.I32(p.Money).I32(p.CurrentSet).I16(p.Friends.Count).I16(p.FriendSlots);
		}

		// Sets (slots index the units; stats are the units' sums, the attribute the spirit's), then units.
		void Units(Reply r, Player p)
		{
			r.List(p.Sets, s => {
				Unit[] slots = new[] { s.Chara, s.Weapon, s.Spirit }.Where(i => i >= 0).Select(i => p.Units[i]).ToArray();
				Func<Func<Unit, short>, int> sum = stat => slots.Sum(u => UnitMaster.Grown(stat(u), u.Level));
				r.I32(p.Sets.IndexOf(s)).U8(p.Sets.IndexOf(s)).U8(s.Spirit >= 0 ? p.Units[s.Spirit].Master.Attribute : 0)
					.I16(sum(u => u.Master.Hp)).I16(sum(u => u.Master.Attack)).I16(sum(u => u.Master.Defense)).I16(sum(u => u.Master.Heal))
					.I16(s.Chara).I16(s.Weapon).I16(s.Spirit);
			});
			r.List(p.Units, u => {
				UnitMaster m = u.Master;
				r.I32(u.Id).I16(m.Id).U8(m.Type).U8(u.Level).U8(u.LevelMax).I32(0).I32(Unit.Cost(u.Level, 1)).W(m.Name).W(m.Description)
					.N(m.Prefab).U8(m.WeaponType).U8(m.Attribute).U8(m.SkillId).I16(UnitMaster.Grown(m.Hp, u.Level))
					.I16(UnitMaster.Grown(m.Attack, u.Level)).I16(UnitMaster.Grown(m.Defense, u.Level)).I16(UnitMaster.Grown(m.Heal, u.Level))
					.U8(u.Overlimit).U8(u.Overlimit).U8(1);
			});
		}

		/// <summary>
		/// The stages of the area being played (quests and quests cleared), every area with its
		/// best player among the player and friends, then the 1-based stage and area to play next:
		/// the first with a quest not cleared.
		/// </summary>
		void Flow(Reply r, Player p)
		{
			Func<IEnumerable<Quest>, int> cleared = qs => qs.Count(x => p.Cleared.Contains(x.Id));
			List<int> areas = World.Quests.Select(x => x.Area).Distinct().OrderBy(a => a).ToList();
			int area = areas.FirstOrDefault(a => World.Quests.Exists(x => x.Area == a && !p.Cleared.Contains(x.Id)), areas.Last());
			List<Quest> inArea = World.Quests.FindAll(x => x.Area == area);
			List<int> stages = inArea.Select(x => x.Stage).Distinct().OrderBy(s => s).ToList();
			int stage = stages.FirstOrDefault(s => inArea.Exists(x => x.Stage == s && !p.Cleared.Contains(x.Id)), stages.Last());
			r.List(stages, s => r.U8(inArea.Count(x => x.Stage == s)).U8(cleared(inArea.Where(x => x.Stage == s))));
			r.List(areas, a => {
				List<Quest> qs = World.Quests.FindAll(x => x.Area == a);
				var best = Tuple.Create(qs.Sum(x => p.Scores.GetValueOrDefault(x.Id)), p.Name, p.Avatar);
				foreach (Other o in p.Friends) {
					int score = qs.Sum(x => o.Scores.GetValueOrDefault(x.Id));
					if (score > best.Item1)
						best = Tuple.Create(score, o.Name, o.Chara.Id);
				}
				r.U8(qs.Count).U8(cleared(qs)).W(best.Item2).I16(best.Item3).I32(best.Item1);
			});
			r.U8(stages.IndexOf(stage) + 1).U8(areas.IndexOf(area) + 1);
		}

		void Products(Reply r, List<Product> products)
		{
			r.List(products, x => r.I32(x.Id).U8(x.Type).I16(x.ProductId).I32(x.Amount).I32(x.Price).W(x.Description).U8(1));
		}

		/// <summary>
		/// The weekly friend mission: quest clears by the player and friends toward a target. The
		/// clear that reaches it sends the reward to the present box and sets clear_flag.
		/// </summary>
		void Mission(Reply r, Player p, bool clearing)
		{
			int current = p.MissionCount + p.Friends.Sum(o => o.MissionCount);
			bool clearedNow = clearing && !p.MissionCleared && current >= World.MissionTarget;
			if (clearedNow) {
				p.MissionCleared = true;
				p.Give(World.MissionReward, World.MissionName, Now);
			}
			Reward m = World.MissionReward;
			int limit = World.Start - World.Start % (7 * 86400) + 7 * 86400;
			r.W(World.MissionName).U8(m.Type).I16(m.Id).I32(m.Amount).I32(World.MissionTarget).I32(current).I32(p.MissionCount)
				.U8(p.MissionCleared ? 1 : 0).W("").U8(clearedNow ? 1 : 0).I32(limit);
		}

		void Overlimit(Reply r, Growth g)
		{
			r.List(g.Broken, b => r.I16(b[0]).I16(b[1]).I16(b[2]).I16(b[3]));
			r.List(g.Converted, id => r.I16(id));
			r.List(g.New, n => r.I16(n[0]).I16(n[1]));
		}

		// The words the unit of that master id learns as it levels, with their explanations: a
		// chara's (as equip/levelup teaches them); weapons and spirits learn none.
		void WordList(Reply r, int unit)
		{
			r.List(unit / 1000 == 1 ? World.Words : new List<Word>(), w => r.U8(w.Lv).W(w.Key).W(w.Text).U8(w.Target).I16(w.Effect).N(w.Param).W(w.Description));
		}

		// Row k: the crystals, level and stats after k + 1 more levels, as far as the level cap
		// and the player's crystals reach; then the words just learned.
		void Simulate(Reply r, Player p, Unit u, List<string> learned)
		{
			List<int> rows = new List<int>();
			for (int k = 1; u != null && u.Level + k <= u.LevelMax && Unit.Cost(u.Level, k) <= p.Crystal; k++)
				rows.Add(k);
			r.List(rows, k => r.I16(Unit.Cost(u.Level, k)).I16(u.Level + k).I16(UnitMaster.Grown(u.Master.Hp, u.Level + k))
				.I16(UnitMaster.Grown(u.Master.Attack, u.Level + k)).I16(UnitMaster.Grown(u.Master.Heal, u.Level + k)));
			r.List(learned, w => r.W(w));
		}

		// How long ago a player was active, as the friend lists show it.
		string Ago(int time)
		{
			int s = Math.Max(0, Now - time);
			return s < 3600 ? s / 60 + "分前" : s < 86400 ? s / 3600 + "時間前" : s / 86400 + "日前";
		}
	}
}
