// Stand-in for the game's server: the state it keeps in memory. Each device gets one player account,
// made from the same small seed when the device first asks for a session; beside the accounts live
// the other players (friends, requests and candidates) and the catalogues: units, quests, quest
// items, shop and gacha products, serial codes, login bonuses, the friend mission, notices, help
// pages, story episodes and events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	/// <summary>
	/// A unit of the catalogue. The thousands of the id give its kind: 1 chara, 2 weapon, 3 spirit.
	/// </summary>
	public class UnitMaster
	{
		public short Id;
		public string Name;
		public string Description;
		public byte WeaponType;
		public byte Attribute;
		public byte LevelMax = 20;
		public short Hp, Attack, Defense, Heal;

		public UnitMaster(int id, string name, string description, int weaponType, int attribute, int hp, int attack, int defense, int heal)
		{
			Id = (short)id;
			Name = name;
			Description = description;
			WeaponType = (byte)weaponType;
			Attribute = (byte)attribute;
			Hp = (short)hp;
			Attack = (short)attack;
			Defense = (short)defense;
			Heal = (short)heal;
		}

		public byte Type { get { return (byte)(Id / 1000); } }

		// The skill of Resources/Data/SkillsData.json (1-based): 1 for charas and weapons, 2 for spirits.
		public byte SkillId { get { return (byte)(Type == 3 ? 2 : 1); } }

		// The client's own default name: Chara7 for 1007, Weapon15 for 2015, Spirit3 for 3003.
		public string Prefab { get { return (Type == 1 ? "Chara" : Type == 2 ? "Weapon" : "Spirit") + (Id % 1000); } }

		// A stat grows by a tenth of its base each level.
		public static short Grown(short stat, int level)
		{
			return (short)(stat + stat * (level - 1) / 10);
		}
	}

	public class Unit
	{
		public int Id;
		public UnitMaster Master;
		public byte Level = 1;
		public byte Overlimit;

		// Each limit break raises the level cap by 5.
		public byte LevelMax { get { return (byte)(Master.LevelMax + 5 * Overlimit); } }

		// Crystals that the given number of levels costs from the given level: 10 × level a step.
		public static int Cost(int level, int levels)
		{
			int cost = 0;
			for (int i = 0; i < levels; i++)
				cost += 10 * (level + i);
			return cost;
		}
	}

	/// <summary>
	/// A set of three slots, each an index into the player's unit list (-1 = empty).
	/// </summary>
	public class UnitSet
	{
		public short Chara, Weapon, Spirit;
	}

	/// <summary>
	/// A reward, present content, bonus or serial item. Type 0 = item (id 1 jewels, id 3
	/// crystals), 1 = money, 2 = the unit Id at Level.
	/// </summary>
	public class Reward
	{
		public byte Type;
		public short Id;
		public int Amount;
		public string Name;
		public short Level = 1;

		public Reward(int type, int id, int amount, string name)
		{
			Type = (byte)type;
			Id = (short)id;
			Amount = amount;
			Name = name;
		}
	}

	/// <summary>
	/// A present waiting in the player's present box.
	/// </summary>
	public class Gift
	{
		public int Id;
		public Reward Reward;
		public string Message;
		public int CreatedAt;
	}

	/// <summary>
	/// What putting units into the stock did: limit breaks (master id, level cap before and after,
	/// limit breaks now), units already at the limit (converted), and new units (master id, level
	/// cap), as the pages that show them read them.
	/// </summary>
	public class Growth
	{
		public List<short[]> Broken = new List<short[]>();
		public List<short> Converted = new List<short>();
		public List<short[]> New = new List<short[]>();
	}

	/// <summary>
	/// Another player: a friend, a friend request or a helper candidate. They answer a friend
	/// request at once: yes, unless their list is full.
	/// </summary>
	public class Other
	{
		public string PublicId;
		public string Name;
		public byte Level;
		public UnitMaster Chara, Spirit;
		public int LastActive;
		public string Keyword = "";
		public string InviteId;
		public bool Full;
		public int MissionCount;
		public Dictionary<int, int> Scores = new Dictionary<int, int>();
	}

	public class Quest
	{
		public int Id;
		public int Ap;
		public string Special;
		public Reward Reward;

		// Quest ids read 1 AA SS NNN: area, stage within the area, quest within the stage.
		public int Area { get { return Id / 100000 % 100; } }
		public int Stage { get { return Id / 1000 % 100; } }
	}

	/// <summary>
	/// A shop product: quest items (bought with money), jewel packs (store price), exchanges (bought
	/// with jewels) and gacha (bought with money, drawing from Pool). Type is what it gives: 0
	/// jewels, 1 money, 4 a full AP; for a quest item the item kind is ProductId.
	/// </summary>
	public class Product
	{
		public int Id;
		public byte Type;
		public short ProductId;
		public int Amount;
		public int Price;
		public string Description;
		public short[] Pool;
	}

	public class SerialCampaign
	{
		public short Id;
		public string Banner;
		public int Digits;
		public bool Ended;
		public List<Reward> Rewards;
		// Each code of the campaign, and whether it has been used.
		public Dictionary<string, bool> Codes;
	}

	public class Notice
	{
		public int Id;
		public string Title;
		public int DisplayedAt;
		public byte Type;
		public bool Listed = true;
		public string[] Lines;
		// Where a tap on the last line leads (an in-game "#..." link or a web address).
		public string Link = "#none";
	}

	public class HelpTopic
	{
		public short Id;
		public string Name;
		public string[][] Pages;
	}

	public class Episode
	{
		public int Chapter;
		public byte Number;
		public string Title;
		public string Story;
		// The quest whose clear opens the episode (0 = open from the start).
		public int Quest;
	}

	public class GameEvent
	{
		public short Id, StageId;
		public string StageName, Load, Opening = "";
		// The day of the week of a daily quest (0 = Sunday), -1 for an event.
		public int Weekday = -1;
	}

	/// <summary>
	/// A special word: its level, reading and writing, and the effect it plays in battle (target,
	/// effect and its parameters, as WORDEFFECT_TARGET, WORDEFFECT_TYPE and the effect's config),
	/// with the explanation the skill popup shows.
	/// </summary>
	public class Word
	{
		public byte Lv;
		public string Key, Text;
		public byte Target = 8;
		public short Effect = 4;
		public string Param = "1,4";
		public string Description = "敵全員にことばの力の効果を与える。";
	}

	/// <summary>
	/// One account. Ids for units and presents come from NextId.
	/// </summary>
	public class Player
	{
		public string Device;
		public string PublicId;
		public string InheritId;
		public string InheritPassword = "";
		public int InheritExpire;
		public string InviteId;
		public string Name = "";
		public bool Registered;
		public int Tutorial;
		public bool Invited;
		public short Level = 1;
		public int Exp;
		public short ApMax = 20;
		public short Ap = 20;
		public int LastApUsedAt = -1;
		public int Jewel = 10;
		public int Crystal = 100;
		public int Money = 1000;
		public int CurrentSet;
		public short FriendSlots = 20;
		public List<Unit> Units = new List<Unit>();
		public List<UnitSet> Sets = new List<UnitSet>();
		public HashSet<short> Seen = new HashSet<short>();
		public List<int> Cleared = new List<int>();
		public Dictionary<int, int> Scores = new Dictionary<int, int>();
		public List<Other> Friends = new List<Other>();
		public List<Other> Requests = new List<Other>();
		// The day AP was last sent to each friend.
		public Dictionary<Other, int> ApSent = new Dictionary<Other, int>();
		public string Keyword = "";
		public List<Gift> Presents = new List<Gift>();
		public HashSet<short> SerialCampaigns = new HashSet<short>();
		public int LoginDays, Streak, LastLoginDay = -1, CampaignDays;
		public int MissionCount;
		public bool MissionCleared;
		// The quest started and not yet cleared or failed, and its helper's public id.
		public int Playing;
		public string Helper;
		public int NextId = 1;

		public const int UnitLimit = 50;
		public const int ApRecoveryTime = 300;

		// Experience a level takes: 100 × level.
		public int Target { get { return Level * 100; } }

		public short Avatar
		{
			get { return CurrentSet < Sets.Count && Sets[CurrentSet].Chara >= 0 ? Units[Sets[CurrentSet].Chara].Master.Id : (short)0; }
		}

		public int IndexOf(int unitRecordId)
		{
			return Units.FindIndex(u => u.Id == unitRecordId);
		}

		/// <summary>
		/// A unit not yet owned is added; one owned breaks its limit, up to 5 times, after which it
		/// is converted.
		/// </summary>
		public void AddUnit(UnitMaster m, int level, Growth growth)
		{
			Unit own = Units.Find(u => u.Master == m);
			if (own == null) {
				Units.Add(new Unit { Id = NextId++, Master = m, Level = (byte)level });
				Seen.Add(m.Id);
				growth.New.Add(new short[] { m.Id, m.LevelMax });
			} else if (own.Overlimit < 5) {
				short before = own.LevelMax;
				own.Overlimit++;
				growth.Broken.Add(new short[] { m.Id, before, own.LevelMax, own.Overlimit });
			} else {
				growth.Converted.Add(m.Id);
			}
		}

		public void Grant(Reward r, World world, Growth growth)
		{
			if (r.Type == 0 && r.Id == 1)
				Jewel += r.Amount;
			else if (r.Type == 0 && r.Id == 3)
				Crystal += r.Amount;
			else if (r.Type == 1)
				Money += r.Amount;
			else if (r.Type == 2)
				AddUnit(world.Masters[r.Id], r.Level, growth);
		}

		public void Give(Reward r, string message, int now)
		{
			Presents.Add(new Gift { Id = NextId++, Reward = r, Message = message, CreatedAt = now });
		}

		/// <summary>
		/// Adds experience and returns the bar before and after in percent and the levels gained.
		/// A new level raises the AP cap by one and fills AP.
		/// </summary>
		public int[] AddExp(int exp)
		{
			int before = Exp * 100 / Target;
			int levels = 0;
			Exp += Math.Max(0, exp);
			while (Exp >= Target) {
				Exp -= Target;
				Level++;
				levels++;
				ApMax++;
				Ap = ApMax;
				LastApUsedAt = -1;
			}
			return new int[] { before, Exp * 100 / Target, levels };
		}

		/// <summary>
		/// Brings AP up to date: one point back every ApRecoveryTime seconds since it was spent.
		/// </summary>
		public void SettleAp(int now)
		{
			if (LastApUsedAt < 0)
				return;
			int back = (now - LastApUsedAt) / ApRecoveryTime;
			if (Ap + back >= ApMax) {
				Ap = ApMax;
				LastApUsedAt = -1;
			} else {
				Ap += (short)back;
				LastApUsedAt += back * ApRecoveryTime;
			}
		}

		public void SpendAp(int ap, int now)
		{
			SettleAp(now);
			Ap = (short)Math.Max(0, Ap - ap);
			if (LastApUsedAt < 0 && Ap < ApMax)
				LastApUsedAt = now;
		}
	}

	public class World
	{
		public readonly int Start = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		public readonly Dictionary<string, Player> Accounts = new Dictionary<string, Player>();
		int accountsMade;
		public readonly Dictionary<short, UnitMaster> Masters = new Dictionary<short, UnitMaster>();
		public readonly List<Other> Others;
		public readonly List<Quest> Quests;
		public readonly List<Word> Words;
		public readonly List<Product> Items, JewelPacks, Exchange, Gacha;
		public readonly List<SerialCampaign> Serials;
		public readonly List<Reward> LoginRewards;
		public readonly Reward StreakReward = new Reward(0, 1, 5, "勾玉");
		public const int StreakDays = 5;
		public readonly string CampaignName = "はじめての週末キャンペーン";
		public readonly List<Reward> CampaignRewards;
		public readonly Reward InviteReward = new Reward(0, 1, 5, "勾玉");
		public readonly string MissionName = "みんなでクエストを10回クリアしよう";
		public readonly Reward MissionReward = new Reward(0, 1, 5, "勾玉");
		public const int MissionTarget = 10;
		public readonly List<Notice> Notices;
		public readonly int AgreementId = 5;
		public readonly List<string[]> NoticeBanners = new List<string[]> { new[] { "static/banner_event_1.png", "#event" }, new[] { "static/banner_notice_1.png", "#gacha" } };
		public readonly List<string> LoginBanners = new List<string> { "static/banner_login_1.png" };
		public readonly List<HelpTopic> Help;
		public readonly List<Episode> Story;
		public readonly List<GameEvent> Events;
		public readonly byte[] HpGrowth = Enumerable.Repeat((byte)10, 100).ToArray();
		public readonly byte[] OtherGrowth = Enumerable.Repeat((byte)5, 100).ToArray();
		// Combo multipliers (×100) by combo count, sorted, the first at 0.
		public readonly int[][] Combo = { new[] { 0, 100 }, new[] { 5, 110 }, new[] { 10, 120 }, new[] { 20, 150 } };

		public World()
		{
			foreach (UnitMaster m in new[] {
				new UnitMaster(1001, "見習い剣士", "剣をふるう旅の若者。", 0, 1, 120, 30, 10, 10),
				new UnitMaster(1002, "弓使い", "遠くの敵を射ぬく狩人。", 2, 2, 100, 35, 8, 12),
				new UnitMaster(1003, "魔法使い", "ことばの力をあやつる。", 3, 3, 90, 40, 6, 15),
				new UnitMaster(2001, "木の剣", "攻撃$の練習用の剣。", 0, 1, 10, 15, 5, 0),
				new UnitMaster(2002, "木の弓", "軽い練習用の弓。", 2, 2, 8, 18, 3, 0),
				new UnitMaster(2003, "鉄の剣", "よく切れる剣。", 0, 1, 15, 25, 8, 0),
				new UnitMaster(3001, "火の精", "炎をまとう精霊。", 0, 1, 20, 10, 5, 5),
				new UnitMaster(3002, "水の精", "水をまとう精霊。", 0, 2, 25, 6, 6, 10),
				new UnitMaster(3003, "風の精", "風をまとう精霊。", 0, 3, 18, 12, 4, 8) })
				Masters[m.Id] = m;

			Others = new List<Other> {
				NewOther("100000000002", "たろう", 12, 1002, 3002, 600, "INV10000002", 800),
				NewOther("100000000003", "はなこ", 8, 1003, 3003, 7200, "INV10000003", 1200),
				NewOther("100000000004", "じろう", 20, 1001, 3001, 172800, "INV10000004", 0),
				NewOther("100000000005", "さくら", 5, 1002, 3003, 60, "INV10000005", 300),
			};
			Others[1].Keyword = "やまびこさん";
			Others[2].Full = true;
			Others[0].MissionCount = 3;

			Words = new List<Word> {
				new Word { Lv = 1, Key = "いぬ", Text = "犬" },
				new Word { Lv = 1, Key = "ねこ", Text = "猫" },
				new Word { Lv = 1, Key = "うみ", Text = "海" },
				new Word { Lv = 2, Key = "やま", Text = "山" },
				new Word { Lv = 3, Key = "さくら", Text = "桜" },
				new Word { Lv = 5, Key = "たいよう", Text = "太陽" },
			};

			Quests = new List<Quest> {
				new Quest { Id = 10101001, Ap = 3, Special = "いぬ", Reward = new Reward(1, 0, 500, "銭") },
				new Quest { Id = 10101002, Ap = 3, Special = "ねこ", Reward = new Reward(0, 1, 1, "勾玉") },
				new Quest { Id = 10101003, Ap = 3, Special = "うみ", Reward = new Reward(2, 3002, 1, "水の精") },
				new Quest { Id = 10102001, Ap = 5, Special = "やま", Reward = new Reward(1, 0, 1000, "銭") },
				new Quest { Id = 10102002, Ap = 5, Special = "さくら", Reward = new Reward(0, 3, 30, "水晶") },
				new Quest { Id = 10201001, Ap = 8, Special = "たいよう", Reward = new Reward(1, 0, 2000, "銭") },
			};

			string[] items = { "チェイン", "HP回復", "コンティニュー", "召喚フル", "カラーアップ", "攻撃アップ", "HPアップ", "回復アップ", "召喚アップ", "宝箱アップ", "ターンアップ" };
			Items = items.Select((d, i) => new Product { Id = i + 1, ProductId = (short)(i + 1), Amount = 1, Price = 100 * (i % 3 + 1), Description = d }).ToList();
			JewelPacks = new List<Product> {
				new Product { Id = 1, Type = 0, ProductId = 1, Amount = 5, Price = 120, Description = "勾玉5個" },
				new Product { Id = 2, Type = 0, ProductId = 1, Amount = 30, Price = 600, Description = "勾玉30個" },
				new Product { Id = 3, Type = 0, ProductId = 1, Amount = 65, Price = 1200, Description = "勾玉65個" },
			};
			Exchange = new List<Product> {
				new Product { Id = 301, Type = 1, Amount = 10000, Price = 10, Description = "10,000銭" },
				new Product { Id = 302, Type = 1, Amount = 50000, Price = 45, Description = "50,000銭" },
			};
			Gacha = new List<Product> {
				new Product { Id = 201, ProductId = 1, Amount = 1, Price = 1000, Description = "ノーマルガチャ", Pool = new short[] { 1003, 2003, 3002, 3003 } },
				new Product { Id = 202, ProductId = 2, Amount = 1, Price = 5000, Description = "プレミアムガチャ", Pool = new short[] { 1002, 1003, 2003 } },
			};

			Serials = new List<SerialCampaign> {
				new SerialCampaign { Id = 1, Banner = "static/banner_serial_1.png", Digits = 8,
					Rewards = new List<Reward> { new Reward(0, 1, 10, "勾玉"), new Reward(1, 0, 5000, "銭") },
					Codes = new Dictionary<string, bool> { { "12345678", false }, { "87654321", false } } },
				new SerialCampaign { Id = 2, Banner = "static/banner_serial_2.png", Digits = 8, Ended = true,
					Rewards = new List<Reward> { new Reward(0, 1, 3, "勾玉") },
					Codes = new Dictionary<string, bool> { { "11112222", false } } },
			};

			LoginRewards = new List<Reward> {
				new Reward(1, 0, 500, "銭"), new Reward(1, 0, 1000, "銭"), new Reward(0, 1, 1, "勾玉"), new Reward(1, 0, 1500, "銭"),
				new Reward(0, 3, 50, "水晶"), new Reward(1, 0, 2000, "銭"), new Reward(0, 1, 3, "勾玉"),
			};
			CampaignRewards = new List<Reward> { new Reward(0, 1, 1, "勾玉"), new Reward(1, 0, 3000, "銭"), new Reward(0, 1, 2, "勾玉") };

			Notices = new List<Notice> {
				new Notice { Id = 1, Title = "ようこそ", DisplayedAt = Start - 3 * 86400, Type = 0, Lines = new[] { "ことばで戦う冒険へようこそ。", "まずはクエストに挑戦しよう。" } },
				new Notice { Id = 2, Title = "新しいガチャ", DisplayedAt = Start - 86400, Type = 1, Lines = new[] { "プレミアムガチャが登場しました。" } },
				new Notice { Id = 3, Title = "週末キャンペーン", DisplayedAt = Start - 3600, Type = 1, Lines = new[] { "ログインするとプレゼントがもらえます。", "イベントはこちら" }, Link = "#event" },
				new Notice { Id = 5, Title = "利用規約", Listed = false, Lines = new[] { "本サービスをご利用の前にお読みください。", "ご利用をもって同意したものとします。" } },
				new Notice { Id = 6, Title = "特定商取引法に基づく表記", Listed = false, Lines = new[] { "販売価格は各商品に表示しています。" } },
			};

			Help = new List<HelpTopic> {
				new HelpTopic { Id = 1, Name = "あそびかた", Pages = new[] {
					new[] { "バトル", "ことばをなぞって敵を攻撃します。" },
					new[] { "ユニット", "キャラ、武器、精霊をセットにして戦います。" } } },
				new HelpTopic { Id = 2, Name = "フレンド", Pages = new[] {
					new[] { "フレンド申請", "IDで検索して申請できます。" } } },
			};

			Story = new List<Episode> {
				new Episode { Chapter = 1, Number = 1, Title = "はじまり", Story = "story_1_1_1_a|story_1_1_1_b" },
				new Episode { Chapter = 1, Number = 2, Title = "旅立ち", Story = "story_1_1_1_b", Quest = 10101003 },
			};

			string[] days = { "日", "月", "火", "水", "木", "金", "土" };
			Events = new List<GameEvent> { new GameEvent { Id = 1, StageId = 101, StageName = "春のイベント", Load = "event1" } };
			for (int d = 0; d < 7; d++)
				Events.Add(new GameEvent { Id = (short)(10 + d), StageId = (short)(200 + d), StageName = days[d] + "曜日クエスト", Load = "daily" + d, Weekday = d });
		}

		Other NewOther(string id, string name, int level, int chara, int spirit, int idle, string invite, int score)
		{
			return new Other { PublicId = id, Name = name, Level = (byte)level, Chara = Masters[(short)chara], Spirit = Masters[(short)spirit],
				LastActive = Start - idle, InviteId = invite, Scores = new Dictionary<int, int> { { 10101001, score } } };
		}

		public Other Other(string publicId)
		{
			return Others.Find(o => o.PublicId == publicId);
		}

		public Quest Quest(int id)
		{
			// A quest the catalogue doesn't hold (the client's quest files decide) costs 3 AP and
			// gives no first-clear reward.
			return Quests.Find(q => q.Id == id) ?? new Quest { Id = id, Ap = 3, Special = "" };
		}

		/// <summary>
		/// A new account: unregistered, before the tutorial, with three units in a set, two spare
		/// units, one friend, one friend request and two presents.
		/// </summary>
		public Player NewPlayer(string device)
		{
			// Public ids are 12 digits, as the title lays them out, and none is given twice.
			long n = 200000000000 + ++accountsMade;
			Player p = new Player { Device = device, PublicId = n.ToString(), InviteId = "INV" + n,
				InheritId = Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant() };
			Growth ignored = new Growth();
			foreach (short id in new short[] { 1001, 2001, 3001, 1002, 2002 })
				p.AddUnit(Masters[id], 1, ignored);
			p.Sets.Add(new UnitSet { Chara = 0, Weapon = 1, Spirit = 2 });
			p.Sets.Add(new UnitSet { Chara = 3, Weapon = 4, Spirit = 2 });
			p.Sets.Add(new UnitSet { Chara = -1, Weapon = -1, Spirit = -1 });
			p.Friends.Add(Others[0]);
			p.Requests.Add(Others[1]);
			p.Give(new Reward(0, 1, 5, "勾玉"), "ようこそ！", Start);
			p.Give(new Reward(2, 3003, 1, "風の精"), "はじめての精霊です。", Start);
			Accounts[device] = p;
			return p;
		}
	}
}
