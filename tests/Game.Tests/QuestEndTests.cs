using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The end of a quest, from its battle by taps, as the Host joins the game: the stage clear and
// its rewards, the defeat, the helper's friend request and what follows the results; then a
// battle that a killed app left, resumed.
public class QuestEndTests : Play
{
	private static Manager M { get { return Singleton<Manager>.Instance; } }
	private static HudManager H { get { return Singleton<HudManager>.Instance; } }

	// From the home map into the battle of a quest of stage 1-1 (the row of the first, at first),
	// with the helper of that row.
	private static void Battle(string helper = "000", string quest = "02")
	{
		Run("tap MapButton1", "wait 2", "tap MapButton1", "wait 3", "tap " + quest + "ListItem(Clone)/Quest", "wait 3",
			"tap " + helper + "QuestFriendPickup(Clone)/Pick", "wait 3", "tap StartQuest", "wait 2", "tap Start", "wait 5");
	}

	// The fight cut short: the enemies left at 1 HP fall to a word, until the waves to go (all:
	// none) are left; then the clear box and the reward screen, its gauge run and chests opened.
	private static string Win(int waves = 0)
	{
		for (int i = 0; i < 6 && M.started && (waves == 0 || Stage.currentEnemy < 2); i++, Run("wait 6"))
		{
			foreach (EnemyController e in M.wave.enemies) if (e != null) e.hpAmount = 1;
			Attack(Word());
		}
		return Run("wait 8", "screen");
	}

	// The party left at 1 HP, turns go by until an enemy strikes; then the game-over window.
	private static string Lose()
	{
		for (int i = 0; i < 6 && M.started; i++)
		{
			Parameters.hpAmount = 1;
			Run("tap Reload", "wait 4");
		}
		return Run("wait 3", "screen");
	}

	[Fact]
	public void AClearedQuestIsReportedAndTheRewardScreenShowsTheExperienceTheLevelUpAndTheChests()
	{
		GameServer.Player p = server.World.NewPlayer("");
		p.Exp = 80;
		Home("Hanako");
		Battle();
		string screen = Win();
		// The stage's id, score, experience and money, in the order quest/clear reads them.
		Assert.Equal(0, p.Playing);
		Assert.Contains(10101001, p.Cleared);
		Assert.Equal(Parameters.scoreAmount, p.Scores[10101001]);
		// The money: 1000, the first clear's 500 and the chests' 100 and 200.
		Assert.Equal(new[] { 2, 30, 1800 }, new[] { p.Level, p.Exp, p.Money });
		Assert.Contains("RewardMenu(Clone)", screen);
		Assert.Contains("Level \"2\"\n      Gauge [exp-gauge 15%]", screen);
		Assert.Contains("Exp \"50\"", screen);
		Assert.Contains("Label \"500銭\"", screen);
		Assert.Equal(H.drops.length, Regex.Matches(screen, "Amount \"[0-9]+銭\"").Count);
		// The quest's ending story, then the quest list with the new totals.
		Assert.Contains("Story 1-1-1 b", Run("tap Skip", "wait 3", "screen"));
		screen = Run("tap SkipButton(Clone)", "wait 6", "screen");
		Assert.Contains("QuestList(Clone)", screen);
		Assert.Contains("Level \"2\"", screen);
		Assert.Contains("Money \"1800\"", screen);
	}

	[Fact]
	public void ALostBattleGoesOnForJewelsThenGivesUpWithTheExperienceOfItsWavesDone()
	{
		GameServer.Player p = Home("Hanako");
		Battle();
		Assert.Contains("Continue\n        Label \"Continue\"", Lose());
		Run("tap Continue", "wait 3");
		Assert.Equal(5, p.Jewel);
		Assert.Equal(5, Singleton<NetManager>.Instance.db.status().jewel);
		Assert.Equal(Parameters.hp, Parameters.hpAmount);
		Assert.Equal(HUD_STATE.INPUT, H.state);
		// The first wave done, the boss wins.
		Win(1);
		Lose();
		Assert.Contains("GameOverMenu(Clone)", Run("tap GiveUp", "wait 3", "screen"));
		Assert.Equal(new[] { 0, 25 }, new[] { p.Playing, p.Exp });
		string screen = Run("tap Skip", "wait 4", "screen");
		Assert.Contains("QuestList(Clone)", screen);
		Assert.Contains("TipBox(Clone)", screen);
		Assert.False(StateRecorder.ReloadNeeded());
	}

	[Fact]
	public void WithTooFewJewelsToGoOnTheGameOverOffersTheShop()
	{
		GameServer.Player p = server.World.NewPlayer("");
		p.Jewel = 4;
		Home("Hanako");
		Battle();
		string screen = Lose();
		Assert.DoesNotContain("Label \"Continue\"", screen);
		Assert.Contains("Buy\n        Label \"Buy jewels\"", screen);
		Assert.Contains("SHOP(Clone)", Run("tap Buy", "wait 3", "screen"));
		Assert.Equal(new[] { 4, 10101001 }, new[] { p.Jewel, p.Playing });
		// The store's purchase fails unpaid: back from it, the window's buttons keep their labels.
		Run("tap Balls/Table/0List", "wait 1", "tap Yes", "wait 2", "tap MenuClose", "wait 2");
		screen = Run("screen");
		Assert.Contains("Buy\n        Label \"Buy jewels\"", screen);
		Assert.Single(Regex.Matches(screen, "N_GameOver"));
		Assert.Contains("GameOverMenu(Clone)", Run("tap GiveUp", "wait 3", "screen"));
	}

	[Fact]
	public void AGiveUpThatTheServerRefusesStillRunsTheResults()
	{
		GameServer.Player p = Home("Hanako");
		Battle();
		Lose();
		// The server no longer knows the quest: quest/fail answers failure, with no growth.
		p.Playing = 0;
		string screen = Run("tap GiveUp", "wait 3", "screen");
		Assert.Contains("GameOverMenu(Clone)", screen);
		Assert.Contains("Level \"1\"", screen);
	}

	[Fact]
	public void TheContinueItemBoughtForTheQuestGoesOnByItselfAtTheDefeat()
	{
		GameServer.Player p = Home("Hanako");
		// Slot 7 of the item window holds the continue item.
		Run("tap MapButton1", "wait 2", "tap MapButton1", "wait 3", "tap 02ListItem(Clone)/Quest", "wait 3",
			"tap 000QuestFriendPickup(Clone)/Pick", "wait 3", "tap StartQuest", "wait 2", "tap Slot7/Button", "tap Start", "wait 5");
		Parameters.hpAmount = 1;
		for (int i = 0; i < 6 && Parameters.hpAmount == 1; i++) Run("tap Reload", "wait 4");
		Assert.DoesNotContain("N_GameOver", Run("wait 3", "screen"));
		Assert.Equal(Parameters.hp, Parameters.hpAmount);
		Assert.Equal(10, p.Jewel);
	}

	[Fact]
	public void AHelperWhoIsNoFriendIsAskedAfterTheResultsAndGetsTheRequest()
	{
		GameServer.Player p = Home("Hanako");
		Battle("003");
		Win();
		Assert.Contains("Message \"さくらさんにフレンド申請をしますか？\"", Run("tap Skip", "wait 1", "screen"));
		string screen = Run("tap Yes", "wait 4", "tap SkipButton(Clone)", "wait 6", "screen");
		Assert.Contains(p.Friends, o => o.Name == "さくら");
		Assert.Contains("QuestList(Clone)", screen);
	}

	[Fact]
	public void AHelperWhoseFriendListIsFullGetsNoRequest()
	{
		GameServer.Player p = Home("Hanako");
		Battle("002");
		Win();
		string screen = Run("tap Skip", "wait 1", "tap Yes", "wait 2", "screen");
		Assert.Contains("Message \"さんのフレンドが上限のため申請を送れません。\"", screen);
		Assert.DoesNotContain(p.Friends, o => o.Name == "じろう");
		Assert.Contains("QuestList(Clone)", Run("tap Ok", "wait 4", "tap SkipButton(Clone)", "wait 6", "screen"));
	}

	[Fact]
	public void AfterTheResultsComeTheNewUnitTheBrokenLimitTheMissionClearedAndTheMap()
	{
		// The practice quest: its first clear gives a spirit the player has not met, its boss a
		// chest with one the player has.
		GameServer.Player p = server.World.NewPlayer("");
		p.Cleared.Add(10101001);
		p.MissionCount = 6;
		server.World.Quest(10101002).Reward = new GameServer.Reward(2, 3003, 1, "風の精");
		Home("Hanako");
		Battle("000", "01");
		Assert.Contains("Icon [3001]", Win());
		string screen = Run("tap Skip", "wait 3", "screen");
		Assert.Contains("Title \"風の精\"", screen);
		Assert.Contains("New unit!", screen);
		Assert.Contains("Level \"1/20\"", screen);
		screen = Run("tap MenuClose", "wait 3", "screen");
		Assert.Contains("Title \"火の精\"", screen);
		Assert.Contains("Limit broken!", screen);
		Assert.Contains("Level \"1/25\"", screen);
		Assert.Contains("Title \"今日の課題クリア！\"", Run("tap MenuClose", "wait 3", "screen"));
		screen = Run("tap Right", "wait 3", "screen");
		Assert.DoesNotContain("N_Generic", screen);
		Assert.Contains("QuestList(Clone)", screen);
		Assert.True(p.MissionCleared);
		Assert.Equal(1, p.Units.Find(u => u.Master.Id == 3001).Overlimit);
	}

	[Fact]
	public void ABattleGivenUpFromThePauseMenuIsNotResumed()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		try
		{
			Home("Hanako", "", prefs);
			Battle();
			Attack(Word());
			Run("wait 6");
			int[,] grid = (int[,])H.grid.content.Clone();
			Assert.True(Parameters.scoreAmount > 0);
			Run("tap PauseButton", "wait 1", "tap Retire", "wait 1", "tap Right", "wait 8");
			// The Host's quit; the next start is not the battle given up, nor the same quest started again.
			Application.Quit();
			Program.Start(server.Url, prefs);
			Run("wait 10");
			Assert.False(M.started);
			Home("Hanako", "", prefs);
			Battle();
			Assert.Equal(0, Parameters.scoreAmount);
			Assert.NotEqual(grid, H.grid.content);
		}
		finally
		{
			File.Delete(prefs);
		}
	}

	[Fact]
	public void ABattleAKilledAppLeftIsResumedAtTheNextStartWithTheSamePrefs()
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		try
		{
			Home("Hanako", "", prefs);
			Battle();
			Attack(Word());
			// The app goes to the background, which records the battle, and is killed there.
			Run("wait 6", "pause true");
			int[,] grid = (int[,])H.grid.content.Clone();
			float[] hp = M.wave.enemies.Select(e => e.hpAmount).ToArray();
			int score = Parameters.scoreAmount;
			Program.Start(server.Url, prefs);
			Run("wait 10");
			Assert.Equal(grid, H.grid.content);
			Assert.Equal(hp, M.wave.enemies.Select(e => e.hpAmount));
			Assert.Equal(score, Parameters.scoreAmount);
			Assert.Equal(GAME_STATE.GAME, M.state);
			// The battle goes on: a word hits, and the enemy's bar shows what it has left.
			EnemyController target = M.enemy;
			float left = target.hpAmount;
			Attack(Word());
			string screen = Run("wait 6", "screen");
			Assert.True(target.hpAmount < left);
			Assert.Contains("Hp [enemy-hp " + Mathf.Round(target.hpAmount / target.hp * 100) + "%]", screen);
		}
		finally
		{
			File.Delete(prefs);
		}
	}
}
