using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The prologue, the story scripts, the story menu, the tutorial and the help pages, played
// through the Host as a player would.
public class StoryTests : Play
{
	// The text of the message box shown, or null.
	private static string Box()
	{
		// The MsgBox component is looked up by its name string and cast, and the text returned is
		// the label held inside it.
		return MsgBox.lastInstance == null ? null : ((MsgBox)MsgBox.lastInstance.GetComponent("MsgBox")).text.text;
	}

	// Taps each box of the story shown until it ends; gives their texts.
	private static List<string> ReadStory()
	{
		List<string> read = new List<string>();
		// Either condition ends the loop: StoryManager.activated turning false ends the story, and
		// a null box ends it too, so a call made while no box is up returns an empty list.
		while (StoryManager.activated && Box() != null)
		{
			read.Add(Box());
			// The box is tapped by its object name, and the 1.5 second wait gives the next box
			// time to replace it before Box reads again.
			Run("tap " + MsgBox.lastInstance.name, "wait 1.5");
		}
		return read;
	}

	[Fact]
	public void TheProloguePlaysByItsAnimationThenTheFirstStoryStarts()
	{
		Register("Taro");
		Assert.Equal("Taro", server.PlayerOf("").Name);
		Assert.True(server.PlayerOf("").Registered);
		Assert.True(PrologueManager.activated);
		// The clip's events show the texts one after another, then the fight begins (phase 7).
		List<string> shown = new List<string>();
		// The wait runs after each check, so the box is sampled 26 times over 26 seconds. A text
		// seen on several samples is kept once, so the list holds distinct texts in the order they
		// first appeared.
		for (int i = 0; i < 26; i++, Run("wait 1"))
			if (Box() != null && !shown.Contains(Box())) shown.Add(Box());
		Assert.Equal(new[] { "Prologue 0", "Prologue 1", "Prologue 4", "Prologue 5", "Prologue 6", "Prologue 7" }, shown);
		Assert.Equal(7, Singleton<PrologueManager>.Instance.phase);
		Run("wait 70");
		Assert.False(PrologueManager.activated);
		Assert.Equal("story_1_1_1_a", StoryManager.storyName);
		Assert.Equal(Text.Fetch((int)STORY_1_1_1_A.NARRATOR_1), Box());
	}

	[Fact]
	public void TheStoryPlaysLineByLineThenTheTutorialStartsItsQuest()
	{
		Register("Taro");
		Run("tap SkipButton(Clone)", "wait 1", "tap SkipButton(Clone)", "wait 5");
		List<string> lines = new List<string>();
		// This gathers Text.Fetch for every index below STORY_1_1_1_A.END. The two STORY_TEXT taps
		// step past the first two lines, so ReadStory must return the rest, starting at index 2.
		for (int i = 0; i < (int)STORY_1_1_1_A.END; i++) lines.Add(Text.Fetch(i));
		Assert.Contains("Speaker \"Chara 1\"", Run("tap STORY_TEXT(Clone)", "wait 1", "tap STORY_TEXT(Clone)", "wait 2", "screen"));
		Assert.Equal(lines.GetRange(2, lines.Count - 2), ReadStory());
		Assert.True(TutorialManager.activated);
		Assert.Equal(TUTO_PHASE.START, TutorialManager.instance.phase);
		Assert.Equal(10101001, server.PlayerOf("").Playing);
		Assert.Equal(HUD_STATE.LOADING, Singleton<HudManager>.Instance.state);
	}

	[Fact]
	public void TheStoryMenuPlaysAnEpisodePartByPartThenShowsItsListAgain()
	{
		Home("Hanako");
		string screen = Run("tap MenuButton", "wait 1", "tap MenuStory", "wait 2", "tap StoryMain", "wait 1", "screen");
		Assert.Contains("00list\n            Icon [areaicon-1]\n            Name \"第1章\"", screen);
		screen = Run("tap 00list", "wait 2", "screen");
		Assert.Contains("Name \"1話 はじまり\"", screen);
		Assert.DoesNotContain("旅立ち", screen);
		Run("tap 00list", "wait 5");
		Assert.Equal("story_1_1_1_a", StoryManager.storyName);
		Assert.Equal(20, ReadStory().Count);
		Run("wait 8");
		Assert.Equal("story_1_1_1_b", StoryManager.storyName);
		Assert.Equal(5, ReadStory().Count);
		screen = Run("wait 8", "screen");
		Assert.Contains("STORY_EPISODE(Clone)", screen);
		Assert.Contains("Name \"1話 はじまり\"", screen);
		Assert.False(TutorialManager.activated);
		Assert.Equal(0, server.PlayerOf("").Playing);
	}

	[Fact]
	public void AnEpisodeOfOneStoryEndsBackInItsListAndAQuestStartsAfterIt()
	{
		// The player record exists before Home logs in, and the cleared quest is set on it first,
		// so the episode list has a 01list entry to tap.
		GameServer.Player p = server.World.NewPlayer("");
		p.Cleared.Add(10101003);
		Home("Hanako");
		Run("tap MenuButton", "wait 1", "tap MenuStory", "wait 2", "tap StoryMain", "wait 1", "tap 00list", "wait 2", "tap 01list", "wait 5");
		Assert.Equal("story_1_1_1_b", StoryManager.storyName);
		Assert.Contains("STORY_EPISODE(Clone)", Run("tap SkipButton(Clone)", "wait 8", "screen"));
		Run("tap MenuClose", "wait 2", "tap MapButton1", "wait 2", "tap MapButton1", "wait 3", "tap 02ListItem(Clone)/Quest", "wait 3",
			"tap 000QuestFriendPickup(Clone)/Pick", "wait 3", "tap StartQuest", "wait 2", "tap Start", "wait 3");
		Assert.Equal(10101001, p.Playing);
	}

	[Fact]
	public void TheProloguePlaysAgainFromTheStoryMenuAndGoesBackThere()
	{
		Home("Hanako");
		Assert.Contains("\"Prologue 0\"", Run("tap MenuButton", "wait 1", "tap MenuStory", "wait 2", "tap StoryPrologue", "wait 4", "screen"));
		string screen = Run("tap SkipButton(Clone)", "wait 1", "tap SkipButton(Clone)", "wait 8", "screen");
		Assert.Contains("STORY(Clone)", screen);
		Assert.Contains("Name \"Hanako\"", screen);
		Assert.False(PrologueManager.activated);
		Assert.False(StoryManager.activated);
	}

	[Fact]
	public void ATutorialValueBelowTenFromTheServerResumesTheTutorialOnTheMap()
	{
		// With Registered set and a name given, the start skips registration, and Tutorial 1 leads
		// to the map lesson instead of the prologue.
		GameServer.Player known = server.World.NewPlayer("");
		known.Registered = true;
		known.Name = "Jiro";
		known.Tutorial = 1;
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5");
		Assert.Equal(TUTO_PHASE.MAINMAP, TutorialManager.instance.phase);
		Assert.Equal("Menu 157", Box());
		Run("tap BLACKBOARD_BOX(Clone)", "wait 1");
		Assert.Equal("Menu 158", Box());
		Run("tap BLACKBOARD_BOX(Clone)", "wait 1", "tap BLACKBOARD_BOX(Clone)", "wait 1");
		Assert.Null(Box());
		Assert.NotNull(GameObject.Find("HintTap(Clone)"));
	}

	[Fact]
	public void TheHelpMenuOpensAPageAndTheInfoMenuTheInquiry()
	{
		Home("Hanako");
		string screen = Run("tap MenuButton", "wait 1", "tap MenuHelp", "wait 2", "screen");
		Assert.Contains("000list\n              Name \"あそびかた\"", screen);
		Assert.Contains("001list\n              Name \"フレンド\"", screen);
		screen = Run("tap 000list", "wait 2", "screen");
		Assert.Contains("Title \"あそびかた\"", screen);
		Assert.Contains("Name \"バトル\"\n                Content \"ことばをなぞって敵を攻撃します。\"", screen);
		Assert.Contains("Name \"ユニット\"", screen);
		Run("tap HelpScroll", "wait 2");
		// Compares the scroll's y position to 203 rounded to one decimal place.
		Assert.Equal(203f, GameObject.Find("HELP_L2(Clone)").transform.Find("Page/Scroll").localPosition.y, 1);
		StringWriter log = new StringWriter();
		TextWriter error = System.Console.Error;
		System.Console.SetError(log);
		Run("tap MenuClose", "wait 1", "tap MenuButton", "wait 1", "tap MenuInfo", "wait 1", "tap RemindInquiry", "wait 1");
		string inquiry = log.ToString();
		Run("tap RemindRemind", "wait 1");
		System.Console.SetError(error);
		Assert.Contains("OpenURL: " + Singleton<NetManager>.Instance.inquiryWebsite + "\n", inquiry);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(log.ToString(), "OpenURL"));
	}
}
