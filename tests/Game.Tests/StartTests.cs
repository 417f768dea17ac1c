using UnityEngine;
using Xunit;

// The start as the Host joins it: the scene, the game server stand-in, the title and the first
// screens, driven by the Host's own commands.
public class StartTests : Play
{
	[Fact]
	public void ANewPlayerPlaysTheTutorialToItsEnd()
	{
		Register("Taro");
		// The prologue and the first quest's story skipped; the tutorial's battle: its boxes, the
		// guided words いか, the word it shows erased, あかるい, then うま until the end.
		Run("tap SkipButton(Clone)", "wait 1", "tap SkipButton(Clone)", "wait 5", "tap STORY_TEXT(Clone)", "wait 1", "tap SkipButton(Clone)", "wait 11");
		Assert.True(StoryManager.AlreadySeen("story_1_1_1_a"));
		Assert.True(TutorialManager.activated);
		Assert.Equal(10101001, server.PlayerOf("").Playing);
		Assert.Equal(0, server.PlayerOf("").Tutorial);
		Assert.Equal(TUTO_PHASE.START, TutorialManager.instance.phase);
		Assert.Equal(Text.Fetch(0), Letters());
		// Its boxes read, the guided word いか (cells 23 and 21) hits for the tutorial's fixed 30%.
		Run("tap HINT_BOX(Clone)", "wait 2", "tap HINT_BOX(Clone)", "wait 3", "tap HINT_BOX(Clone)", "wait 1", "tap い", "tap か", "tap Attack", "wait 3");
		Assert.Equal(TUTO_PHASE.PANEL, TutorialManager.instance.phase);
		Assert.Equal(210, Singleton<Manager>.Instance.wave.enemies[1].hpAmount);
		for (int i = 0; i < 5; i++) Run("tap HINT_BOX(Clone)", "wait 2");
		for (int i = 0; i < 6; i++) Run("tap Erase");
		Run("wait 2", "tap HINT_BOX(Clone)", "wait 2", "tap HINT_BOX(Clone)", "wait 4", "tap HINT_BOX(Clone)", "wait 1",
			"tap あ", "tap か", "tap る", "tap い", "tap Attack", "wait 8", "tap HINT_BOX(Clone)", "wait 2", "tap HINT_BOX(Clone)", "wait 6");
		foreach (int boxes in new[] { 2, 0, 1, 0 })
		{
			for (int i = 0; i < boxes; i++) Run("tap HINT_BOX(Clone)", "wait 2");
			Assert.Equal("", Run("tap う", "tap ま", "tap Attack", "wait 4"));
		}
		Assert.Equal(HUD_STATE.VICTORY, Singleton<HudManager>.Instance.state);
		// The results, the quest's ending story, and the home map, where the tutorial goes on.
		string screen = Run("wait 8", "tap Skip", "wait 3", "tap SkipButton(Clone)", "wait 8", "screen");
		Assert.Contains("MainMap1(Clone)", screen);
		Assert.Contains("BLACKBOARD_BOX(Clone)", screen);
		Assert.Contains("HintSaki(Clone) [hint-saki]", screen);
		// The lesson locks the buttons it does not point at.
		Assert.DoesNotContain("MenuPage(Clone)", Run("tap GachaButton", "wait 2", "screen"));
		Assert.Equal(TUTO_PHASE.MAINMAP, TutorialManager.instance.phase);
		Assert.Contains(10101001, server.PlayerOf("").Cleared);
		Assert.Equal(1, server.PlayerOf("").Tutorial);
		// The map's lessons (StartQuest locked until the carousel moves), the second battle: two
		// misses, the enemy's strike (box 23), then the quest again as the third battle.
		Run("tap BLACKBOARD_BOX(Clone)", "wait 2", "tap BLACKBOARD_BOX(Clone)", "wait 2", "tap BLACKBOARD_BOX(Clone)", "wait 2", "tap Units", "wait 3",
			"tap BLACKBOARD_BOX(Clone)", "wait 2", "tap Set1/Chara/Select", "wait 3", "tap 0_00_List/Select", "wait 2", "tap Ok", "wait 3",
			"tap BLACKBOARD_BOX(Clone)", "wait 2", "tap BLACKBOARD_BOX(Clone)", "wait 2", "tap MenuClose", "wait 3", "tap MapButton1", "wait 3",
			"tap MapButton1", "wait 3", "tap 01ListItem(Clone)/Quest", "wait 3", "tap BLACKBOARD_BOX(Clone)", "wait 2",
			"tap 000QuestFriendPickup(Clone)/Pick", "wait 4", "tap StartQuest", "wait 3");
		Assert.Equal(TUTO_PHASE.NEXT_QUEST, TutorialManager.instance.phase);
		Run("tap BLACKBOARD_BOX(Clone)", "wait 2", "tap ArrowRight", "wait 2", "tap BLACKBOARD_BOX(Clone)", "wait 2", "tap StartQuest", "wait 8",
			"tap HINT_BOX(Clone)", "wait 3", "tap HINT_BOX(Clone)", "wait 3", "tap ひ", "tap ゅ", "tap Attack", "wait 4", "tap ぽ", "tap や", "tap Attack", "wait 4",
			"tap HINT_BOX(Clone)", "wait 3", "tap HINT_BOX(Clone)", "wait 3", "tap ひ", "tap ゅ", "tap Attack", "wait 6", "tap HINT_BOX(Clone)", "wait 10");
		// Its shown word hits, the enemy strikes; the special word on the cells unlocked one by one,
		// and the summon, which brings the enemy down and ends the battle.
		Assert.Contains("Text \"Tutorial 25\"", Run("screen"));
		Run("tap HINT_BOX(Clone)", "wait 6");
		Assert.Equal(TUTO_PHASE.SPECIAL_WORD, TutorialManager.instance.phase);
		for (int i = 0; i < 7; i++) Run("tap HINT_BOX(Clone)", "wait 2");
		Assert.Equal("no active object こ", Run("tap こ").Trim());
		Run("tap ね", "wait 1", "tap こ", "wait 1", "tap Attack", "wait 5");
		for (int i = 0; i < 6; i++) Run("tap HINT_BOX(Clone)", "wait 2");
		Run("tap SummonGroup/Summon", "wait 9");
		for (int i = 0; i < 3; i++) Run("tap HINT_BOX(Clone)", "wait 2");
		Assert.Equal(HUD_STATE.VICTORY, Singleton<HudManager>.Instance.state);
		// The results, then the gacha lesson: its button, a draw, the card closed, and the end.
		Run("wait 5", "tap Skip", "wait 6", "tap MenuClose", "wait 3", "tap BLACKBOARD_BOX(Clone)", "wait 2", "tap BLACKBOARD_BOX(Clone)", "wait 2");
		Assert.DoesNotContain("GashaponMenuContent(Clone)", Run("tap GachaButton", "wait 3", "screen"));
		Run("tap TutorialButton", "wait 5", "tap 000List/Go", "wait 2", "tap Right", "wait 8",
			"tap RopeLeft", "tap RopeRight", "tap RopeLeft", "wait 4", "tap RopeLeft", "wait 4", "tap MenuClose", "wait 4");
		Assert.Contains("HintNext(Clone)", Run("screen"));
		string end = Run("tap HintNext(Clone)", "wait 5", "screen");
		Assert.Contains("QuestList(Clone)", end);
		Assert.DoesNotContain("BLACKBOARD_BOX(Clone)", end);
		Assert.False(TutorialManager.activated);
		Assert.Equal(99, server.PlayerOf("").Tutorial);
		// The next start is the home map's.
		Application.Quit();
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5");
		Assert.False(TutorialManager.activated);
		Assert.Contains("LoginBonus(Clone)", Run("screen"));
	}

	[Fact]
	public void AnEmptyNameIsNotSentAndATooLongOneIsRefusedWithTheGamesMessage()
	{
		Register("");
		string refused = "\"" + Text.Get((int)TEXT.LOGIN_NAME_ASK_INVALID) + "\"";
		Assert.DoesNotContain(refused, Run("screen"));
		Run("tap NameInput", "type Taro Yamada", "tap Ok", "wait 3");
		Assert.False(server.PlayerOf("").Registered);
		Assert.Contains(refused, Run("screen"));
	}

	[Fact]
	public void AKnownPlayerGoesFromTheTitleToTheHomeMap()
	{
		Home("Hanako");
		string screen = Run("screen");
		Assert.Contains("Name \"Hanako\"", screen);
		Assert.Contains("Ap [gauge_ap]", screen);
		Assert.DoesNotContain("LoginBonus", screen);
		Assert.Equal(HUD_STATE.MENU, Singleton<HudManager>.Instance.state);
	}
}
