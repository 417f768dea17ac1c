/*
 * Walks the quest flow from the home map by taps: area map, the stage's quest list, quest and
 * helper choice, set selection, the AP check and item window, then the start that sends the quest
 * and loads the battle. Tests shape the server's Player before Home, then compare screen dumps and
 * UI labels with server fields such as Playing, Ap, Money and CurrentSet. ToQuests, ToSets and
 * Start each return the screen after their step and have to be called in that order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Choosing and starting a quest, from the home map by taps, as the Host joins the game.
public class QuestTests : Play
{
	// From the home map to the quest list of a stage.
	private static string ToQuests(int area, int stage)
	{
		// The first MapButton tap opens the area's stage map and the second picks a stage on it,
		// so the same name prefix is used on two different maps.
		return Run("tap MapButton" + area, "wait 2", "tap MapButton" + stage, "wait 3", "screen");
	}

	// On from the quest list: the quest of that row, the helper of that row, then the set selection.
	private static string ToSets(string row, string helper)
	{
		// Rows are named by their prefixes, for example "02" for a quest row and "000" for the
		// first helper row.
		return Run("tap " + row + "ListItem(Clone)/Quest", "wait 3", "tap " + helper + "QuestFriendPickup(Clone)/Pick", "wait 3", "screen");
	}

	// The set selection's start: the AP check, then the item window.
	private static string Start()
	{
		// The result is either the item window or, with too little AP, the AP window; the quest is
		// only sent by a later Start tap.
		return Run("tap StartQuest", "wait 2", "screen");
	}

	[Fact]
	public void AnAreaOfTheMainMapOpensItsStageMap()
	{
		Home("Hanako");
		string screen = Run("tap MapButton2", "wait 2", "screen");
		Assert.Contains("SubMap(Clone)\n        Title \"Dark Woods\"", screen);
		Assert.Contains("Label \"Stage 2-1\"", screen);
		Assert.DoesNotContain("MainMap1", screen);
		Assert.Equal(HUD_CALLBACK.NONE, Singleton<HudManager>.Instance.callbackOnFocus);
	}

	[Fact]
	public void AStageListsTheQuestsItsClearsOpenWithTheServersScores()
	{
		GameServer.Player p = server.World.NewPlayer("");
		// Clearing quest 10101001 opens the practice row but not the later quest; row 02 shows the
		// server's 900 and the practice row, never played, shows dashes.
		p.Cleared.Add(10101001);
		p.Scores[10101001] = 900;
		Home("Hanako");
		string screen = ToQuests(1, 1);
		Assert.Contains("QuestList(Clone)\n        Title \"Stage 1-1\"", screen);
		Assert.Contains("02_lbl_Stage \"｢First steps｣\"", screen);
		Assert.Contains("02_lbl_Stage \"｢Practice｣\"", screen);
		Assert.DoesNotContain("The river", screen);
		Assert.Equal("900", Label("02ListItem(Clone)/11_lbl_score"));
		Assert.Equal("-----", Label("01ListItem(Clone)/11_lbl_score"));
	}

	[Fact]
	public void TheRankingOfAQuestShowsTheBestAndTheFriendsAndCloses()
	{
		server.World.NewPlayer("").Scores[10101001] = 900;
		Home("Hanako");
		ToQuests(1, 1);
		string screen = Run("tap Hiscore", "wait 2", "screen");
		Assert.Contains("Yours\n        Name \"Hanako\"\n        Score \"900pt\"\n        Avatar [1001]", screen);
		Assert.Contains("Best\n        Name \"Hanakoさん\"\n        Score \"900pt\"", screen);
		Assert.Contains("Name \"たろうさん\"\n          Score \"800pt\"", screen);
		Assert.DoesNotContain("N_Quest_Hiscore", Run("tap Close", "wait 2", "screen"));
	}

	[Fact]
	public void TheHelperChosenIsTheOneTheQuestStartsWith()
	{
		GameServer.Player p = Home("Hanako");
		ToQuests(1, 1);
		string screen = Run("tap 02ListItem(Clone)/Quest", "wait 3", "screen");
		Assert.Contains("Name \"たろう\"", screen);
		Assert.Contains("Name \"じろう\"", screen);
		screen = Run("tap 001QuestFriendPickup(Clone)/Pick", "wait 3", "screen");
		// Picking the second helper row leaves recommendedFriend unset, yet the server's Helper
		// gets that player's id once the quest starts.
		Assert.NotEqual("100000000003", Singleton<NetManager>.Instance.recommendedFriend);
		Assert.Contains("HelperTitle \"はなこの式神\"", screen);
		Start();
		Run("tap Start", "wait 3");
		Assert.Equal("100000000003", p.Helper);
	}

	[Fact]
	public void TheSetSelectionShowsThePlayersSetAndTheFriendMissionAndStartsWithIt()
	{
		GameServer.Player p = server.World.NewPlayer("");
		// Set index 1 is the second set, so its title ends in 2; the mission panel shows the
		// target 10 and value 3 from the server world.
		p.CurrentSet = 1;
		Home("Hanako");
		ToQuests(1, 1);
		string screen = ToSets("02", "000");
		Assert.Contains("Set1\n            Title \"" + Text.Get((int)TEXT.CHARASET) + "2\"\n            Hp \"128\"", screen);
		Assert.Contains("Name \"" + server.World.MissionName + "\"\n          Target \"10\"\n          Value \"3\"", screen);
		Start();
		Run("tap Start", "wait 3");
		Assert.Equal(1, p.CurrentSet);
		Assert.Equal(10101001, p.Playing);
	}

	[Fact]
	public void TheNextSetChosenIsTheOneTheQuestStartsWith()
	{
		GameServer.Player p = Home("Hanako");
		ToQuests(1, 1);
		ToSets("02", "000");
		// ArrowRight moves from set 0 to set 1, and the start sends that choice, so CurrentSet
		// becomes 1.
		Assert.Contains("Set1\n            Title \"" + Text.Get((int)TEXT.CHARASET) + "2\"", Run("tap ArrowRight", "wait 1", "screen"));
		Start();
		Run("tap Start", "wait 3");
		Assert.Equal(1, p.CurrentSet);
	}

	[Fact]
	public void TheBackKeyGoesFromTheSetsToTheQuestsTheStagesAndTheAreas()
	{
		Home("Hanako");
		ToQuests(1, 1);
		ToSets("02", "000");
		// Each Escape goes back one level, so three presses lead from the set selection to the
		// main map.
		Assert.Contains("QuestList(Clone)", Run("key Escape", "wait 3", "screen"));
		Assert.Contains("SubMap(Clone)", Run("key Escape", "wait 3", "screen"));
		Assert.Contains("MainMap1(Clone)", Run("key Escape", "wait 3", "screen"));
	}

	[Fact]
	public void TheItemsChosenAreBoughtWithTheQuest()
	{
		GameServer.Player p = Home("Hanako");
		ToQuests(1, 1);
		ToSets("02", "000");
		Start();
		// Back from the items, the set selection takes taps again.
		Run("tap Back", "wait 2");
		Assert.Contains("N_Quest_ItemSet(Clone)", Start());
		// Slot2 is tapped twice, which turns it off again; the cost of the slots still chosen is
		// shown and taken, leaving 800.
		string screen = Run("tap Slot1/Button", "tap Slot2/Button", "wait 1", "tap Slot2/Button", "tap Slot3/Button", "wait 1", "screen");
		Assert.Contains("Money \"800\"", screen);
		Run("tap Start", "wait 3");
		Assert.Equal(800, p.Money);
		// itemSlot counts from zero, so itemSlot[2] is Slot3, chosen, and itemSlot[1] is Slot2,
		// turned off.
		Assert.True(Singleton<NetManager>.Instance.CheckFlag((int)Settings.itemSlot[2]));
		Assert.False(Singleton<NetManager>.Instance.CheckFlag((int)Settings.itemSlot[1]));
	}

	[Fact]
	public void TooLittleApShowsTheApWindowAndJewelsRefillIt()
	{
		GameServer.Player p = server.World.NewPlayer("");
		// After spending 19 AP the quest cannot start, so the AP window opens instead of the item
		// window, showing 10 jewels held.
		p.SpendAp(19, server.World.Start);
		Home("Hanako");
		ToQuests(1, 1);
		ToSets("02", "000");
		string screen = Start();
		Assert.Contains("Held \"(所持数:10個)\"", screen);
		Assert.DoesNotContain("N_Quest_ItemSet", screen);
		// Using jewels costs 5 of the 10 and fills AP up to ApMax; after Ok the start reaches the
		// item window.
		screen = Run("tap UseJewels", "wait 3", "screen");
		Assert.Contains("N_Quest_recoveredAP(Clone)", screen);
		Assert.Contains("Jewel \"5\"", screen);
		Assert.Equal(5, p.Jewel);
		Assert.Equal(p.ApMax, p.Ap);
		Run("tap Ok", "wait 2");
		Assert.Contains("N_Quest_ItemSet(Clone)", Start());
	}

	[Fact]
	public void TooFewJewelsOffersOnlyToBuyThem()
	{
		GameServer.Player p = server.World.NewPlayer("");
		p.SpendAp(19, server.World.Start);
		// With only 2 jewels the AP window offers to buy jewels but not to use them.
		p.Jewel = 2;
		Home("Hanako");
		ToQuests(1, 1);
		ToSets("02", "000");
		string screen = Start();
		Assert.Contains("Held \"(所持数:2個)\"", screen);
		Assert.Contains("BuyJewels", screen);
		Assert.DoesNotContain("UseJewels", screen);
	}

	[Theory]
	[InlineData(1, 0)]
	[InlineData(3, 10102001)]
	public void ARestrictedQuestStartsOnlyWhenThePartyMeetsItsRule(int level, int playing)
	{
		GameServer.Player p = server.World.NewPlayer("");
		p.Level = (short)level;
		Home("Hanako");
		// The quest's opening story seen, the start goes straight on.
		PlayerPrefs.SetInt("story_1_1_2_a", 1);
		ToQuests(1, 2);
		ToSets("01", "000");
		Start();
		string screen = Run("tap Start", "wait 2", "screen");
		Assert.Contains("Rule \"Player level 3 or higher\\n\"", screen);
		// At level 1 the Unclear label is on and the start leaves Playing at 0; at level 3 the
		// rule is met and quest 10102001 starts.
		Assert.Equal(level < 3, ((UILabel)GameObject.Find("N_Handicap(Clone)/Unclear").GetComponent(typeof(UILabel))).enabled);
		Run("tap N_Handicap(Clone)/Start", "wait 3");
		Assert.Equal(playing, p.Playing);
	}

	[Fact]
	public void AQuestsFirstStartPlaysItsOpeningStoryThenShowsItsHintInTheBattle()
	{
		server.World.NewPlayer("").Level = 3;
		Home("Hanako");
		ToQuests(1, 2);
		ToSets("01", "000");
		Start();
		Assert.Contains("Text \"Story 1-1-2 a Serif 1\"", Run("tap Start", "wait 2", "tap N_Handicap(Clone)/Start", "wait 6", "screen"));
		Assert.Contains("INGAME_BLACKBOARD_BOX(Clone)\n      text \"Tutorial 150\"", Run("tap SkipButton(Clone)", "wait 12", "screen"));
	}

	[Fact]
	public void StartingAQuestSendsItAndLoadsTheBattle()
	{
		GameServer.Player p = Home("Hanako");
		ToQuests(1, 1);
		ToSets("02", "000");
		Start();
		// The HUD stays hidden until the quest starts; the start leaves 17 AP and sets the
		// battle's word hint.
		Assert.False(Singleton<HudManager>.Instance.hudParent.gameObject.activeSelf);
		Run("tap Start", "wait 3");
		Assert.Equal(10101001, p.Playing);
		Assert.Equal(17, p.Ap);
		Assert.Equal("いぬ", Singleton<WordEffect>.Instance.hint);
		// The battle scene loads.
		Assert.True(Singleton<Manager>.Instance.started);
		Assert.True(Singleton<HudManager>.Instance.hudParent.gameObject.activeSelf);
	}

	private static string Label(string path)
	{
		// Returns the text of the UILabel on the object found at that path.
		return ((UILabel)GameObject.Find(path).GetComponent(typeof(UILabel))).text;
	}
}
