/*
 * Plays the home map's reward and notice screens through commands and checks the server's Player
 * and the footer badge after each step. The present box test receives three times in a row,
 * reopening the box after each result, so the badge count falls in steps. Other tests cover serial
 * codes, the day's login bonuses against a streak set up on the Player, the notice windows, the
 * terms detail, and the event and day-of-week stage pickers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The home map's rewards and news, as the Host's commands play them: the present box, serial
// codes, the login bonus, the notices and the terms' detail, the event and day-of-week quests.
public class RewardsTests : Play
{
	private static Footer Footer() { return (Footer)Object.FindObjectOfType(typeof(Footer)); }

	[Fact]
	public void ThePresentBoxGivesOneThenAllButUnitsThenAllAndTheBadgeFollows()
	{
		GameServer.Player p = Home("Hanako");
		int jewel = p.Jewel, money = p.Money;
		Run("tap Present", "wait 2");
		Assert.Contains("\"ようこそ！\"", Run("screen"));
		// Receiving the first row gives 5 jewels and leaves 3 presents on the badge.
		Run("tap 0_Row(Clone)/Receive", "wait 1", "tap Right", "wait 2");
		Assert.Equal(jewel + 5, p.Jewel);
		Assert.Equal("3", Footer().presentNumber.text);

		// NoUnit takes every present except units: 500 money arrive, and the one present left has
		// reward type 2, so the badge shows 1.
		Run("tap Result/Ok", "wait 2", "tap Present", "wait 2", "tap NoUnit", "wait 1", "tap Right", "wait 2");
		Assert.Contains("上記プレゼントを受け取りました。", Run("screen"));
		Assert.Equal(money + 500, p.Money);
		Assert.Equal(2, p.Presents.Single().Reward.Type);
		Assert.Equal("1", Footer().presentNumber.text);

		// All then takes the last present, which gives unit 3003, and the badge's parent is
		// hidden.
		Run("tap Result/Ok", "wait 2", "tap Present", "wait 2", "tap All", "wait 1", "tap Right", "wait 2");
		Assert.Empty(p.Presents);
		Assert.Contains(p.Units, u => u.Master.Id == 3003);
		Assert.False(Footer().presentNumber.transform.parent.gameObject.activeSelf);
	}

	private string Serial(string code)
	{
		// Opens the serial screen and its first entry, types the code into the field and confirms.
		Run("tap Serial", "wait 2", "tap 0list/Button", "wait 1", "tap SerialCode", "type " + code, "tap Ok", "wait 2");
		return Run("screen");
	}

	[Fact]
	public void ASerialCodeSendsItsRewardsToThePresentBox()
	{
		GameServer.Player p = Home("Hanako");
		Assert.Contains("をプレゼントボックスに送りました。", Serial("12345678"));
		// The code's entry in the first serial set turns true once used, and its rewards bring the
		// presents to 6.
		Assert.True(server.World.Serials[0].Codes["12345678"]);
		Assert.Equal(6, p.Presents.Count);
	}

	[Fact]
	public void AUsedCodeGetsTheGamesAnswerAndAnEmptyOneIsNotSent()
	{
		Home("Hanako");
		// The code is marked used beforehand, so the server answers with the used-code message; a
		// second try with no code typed stays on the serial input and opens no generic dialog.
		server.World.Serials[0].Codes["87654321"] = true;
		Assert.Contains("入力されたシリアルコードは既に使用されています。", Serial("87654321"));
		Run("tap Right", "wait 1", "tap 0list/Button", "wait 1", "tap Ok", "wait 2");
		string screen = Run("screen");
		Assert.Contains("SERIAL_INPUT(Clone)", screen);
		Assert.DoesNotContain("N_Generic", screen);
	}

	[Fact]
	public void TheFirstStartOfADayShowsTheLoginAndCampaignBonusesThenTheDaysMission()
	{
		GameServer.Player p = server.World.NewPlayer("");
		p.Registered = true;
		p.Tutorial = 99;
		// The third day in a row: the two days before it stamped, the days after it not.
		p.Streak = 2;
		// LastLoginDay counts whole UTC days since the Unix epoch, so seconds divided by 86400,
		// minus one, is yesterday: 172800 seconds give day 2 and yesterday day 1. With a streak of
		// 2, today is the third day in a row.
		p.LastLoginDay = (int)(System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 86400) - 1;
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5");
		string screen = Run("screen");
		Assert.Contains("500銭[-]プレゼントしたよ！", screen);
		Assert.Contains("Day2\n          Day \"2\"\n          Stamped", screen);
		Assert.DoesNotContain("Day4\n          Day \"4\"\n          Stamped", screen);
		Run("tap LoginBonus(Clone)", "wait 2");
		Assert.Contains("\"3回目\"", Run("screen"));
		Run("tap LoginBonus(Clone)", "wait 2");
		Assert.Contains(server.World.MissionName, Run("screen"));
		Assert.Equal(4, p.Presents.Count);

		// A second start on the same day shows no login bonus and leaves the present count at 4.
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5");
		Assert.DoesNotContain("LoginBonus", Run("screen"));
		Assert.Equal(4, p.Presents.Count);
	}

	[Fact]
	public void ANoticeOpensFromTheListAndTheHistoryAndItsLinkLeadsToTheEvents()
	{
		Home("Hanako");
		Run("tap Notice", "wait 2", "tap 02", "wait 2");
		Assert.Contains("\"[000000]プレミアムガチャが登場しました。\"", Run("screen"));
		Run("tap Close", "wait 2", "tap History", "wait 2", "tap 03", "wait 2");
		Assert.Contains("\"[000000]まずはクエストに挑戦しよう。\"", Run("screen"));
		// The link inside notice 01 opens the event list and closes the notice windows.
		Run("tap Close", "wait 2", "tap Notice", "wait 2", "tap 01", "wait 2", "tap NotificationScripted(Clone)/Scroll/Content/02", "wait 2");
		string screen = Run("screen");
		Assert.Contains("EVENT_LIST(Clone)", screen);
		Assert.DoesNotContain("Notification", screen);
	}

	[Fact]
	public void TheTermsDetailShowsTheTermsOverTheAgreement()
	{
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 2", "tap Detail", "wait 2");
		Assert.Contains("\"[000000]本サービスをご利用の前にお読みください。\"", Run("screen"));
		Run("tap Close", "wait 2");
		Assert.Contains("NotificationAgreement(Clone)", Run("screen"));
	}

	[Fact]
	public void TheEventListAndTheDayOfWeekButtonPickTheirStagesWhoseQuestStarts()
	{
		// The stage's quest list, its quest and helper, the set selection and the item window's start.
		string[] start = { "wait 2", "tap 00ListItem(Clone)/Quest", "wait 3", "tap 000QuestFriendPickup(Clone)/Pick", "wait 3", "tap StartQuest", "wait 2",
			"tap Start", "wait 3" };
		GameServer.Player p = Home("Hanako");
		Run("tap Event", "wait 2", "tap Banner1", "wait 1");
		Assert.True(MapHandler.isEvent);
		Assert.Equal("event1", MapHandler.selectedStage);
		Run(start);
		Assert.Equal(101001, p.Playing);

		Home("Hanako");
		Run("tap Daily", "wait 2");
		// The day-of-week button picks the stage by the current UTC weekday, so the test looks up
		// the event with the same weekday. The first quest of a stage is its id times 1000 plus 1,
		// as with event stage 101 and quest 101001.
		GameServer.GameEvent daily = server.World.Events.Find(e => e.Weekday == (int)System.DateTimeOffset.UtcNow.DayOfWeek);
		Assert.Equal(daily.Load, MapHandler.selectedStage);
		Assert.Equal(daily.StageId, MapHandler.selectedStageId);
		Run(start);
		Assert.Equal(daily.StageId * 1000 + 1, p.Playing);
	}
}
