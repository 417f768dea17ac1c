using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// Playing a quest's battle from the home map by taps, as the Host joins the game; then the rules
// the battle rests on.
public class BattleTests : Play
{
	private static Manager M { get { return Singleton<Manager>.Instance; } }
	private static HudManager H { get { return Singleton<HudManager>.Instance; } }

	// From the home map to the item window of the first quest of stage 1-1, the first helper.
	private GameServer.Player ToStart()
	{
		GameServer.Player p = Home("Hanako");
		Run("tap MapButton1", "wait 2", "tap MapButton1", "wait 3", "tap 02ListItem(Clone)/Quest", "wait 3",
			"tap 000QuestFriendPickup(Clone)/Pick", "wait 3", "tap StartQuest", "wait 2");
		return p;
	}

	// On into the battle, the items of those slots bought, past its ready and go.
	private GameServer.Player Battle(params string[] slots)
	{
		GameServer.Player p = ToStart();
		foreach (string slot in slots) Run("tap " + slot + "/Button", "wait 1");
		Run("tap Start", "wait 5");
		return p;
	}

	private static string Hp(EnemyController e)
	{
		return "Hp [enemy-hp " + Mathf.Round(e.hpDisplay * 100) + "%]";
	}

	[Fact]
	public void TheBattleLoadsItsPartyWalksInAndReadyAndGoStartTheTimer()
	{
		ToStart();
		Assert.Contains("ReadyBox(Clone)\n        Label \"Ready\"", Run("tap Start", "wait 2", "screen"));
		Assert.Contains("GoBox(Clone)", Run("wait 1", "screen"));
		string screen = Run("wait 1", "screen");
		Assert.Equal(HUD_STATE.INPUT, H.state);
		Assert.True(TimeManager.started);
		Assert.Equal(2f, M.chara.transform.position.x);
		Assert.True(M.friendSpirit.friend);
		Assert.All(Letters(), c => Assert.InRange(c, Hiragana.HIRAGANA_START, Hiragana.HIRAGANA_END));
		Assert.Equal(24, Regex.Matches(screen, "GridItem").Count);
		Assert.Equal(2, Regex.Matches(screen, "Hp \\[enemy-hp 100%\\]\n      Counter \"3\"").Count);
		Assert.Contains("WaveLabel \"1/[ffd236]2\"", screen);
	}

	[Fact]
	public void TappedLettersSpellAWordAndEraseOrASecondTapTakesOneBack()
	{
		Battle();
		string three = new string(Letters().Distinct().Take(3).ToArray());
		foreach (char c in three) Run("tap " + c);
		Assert.Equal(three, H.grid.GetBufferString());
		Assert.Equal(three, Regex.Replace(H.drawWord.display_box.text, "\\[[0-9A-F-]*\\]", ""));
		Run("tap Erase");
		Assert.Equal(three.Substring(0, 2), H.grid.GetBufferString());
		Run("tap " + three[0]);
		Assert.Equal(three.Substring(1, 1), H.grid.GetBufferString());
	}

	[Fact]
	public void AKnownWordHitsTheTappedEnemyForTheDamageTheGameComputes()
	{
		Battle();
		EnemyController first = M.wave.enemies[0], other = M.wave.enemies[1];
		Assert.Same(other, M.enemy);
		Run("tap Trigger(Clone)");
		Assert.Same(first, M.enemy);
		string word = Word(true);
		int damage = (int)M.CalculatePlayerDamage(first, word.Length);
		Attack(word);
		Run("wait 1.5");
		// The hits of the word's letters add up to its damage; the other enemy is spared.
		Assert.Equal(damage, M.lastPlayerDamage);
		Assert.Equal(300 - M.lastPlayerDamage, first.hpAmount);
		Assert.Equal(300, other.hpAmount);
		string screen = Run("wait 0.5", "screen");
		Assert.Contains("label \"" + M.lastPlayerDamage + "\"", screen);
		Assert.Contains(Hp(first), screen);
	}

	[Fact]
	public void SubmitTakesAWordOfTheDictionaryAndRefusesOtherLetters()
	{
		Battle();
		string word = Word();
		Attack(word);
		Run("wait 6");
		Assert.Equal(1, H.statSuccessCount);
		Assert.Equal(word.Select(c => (object)(int)c), H.lastConverted.ToBuiltin(typeof(object)) as object[]);
		// Two letters that are no word: a miss, which deals nothing and costs a turn.
		string g = Letters();
		string miss = g.SelectMany(a => g.Where(b => b != a).Select(b => "" + a + b)).First(w => !Dictionary.index.ContainsKey(w) && !Dictionary.wordlist.ContainsKey(w));
		float[] hp = M.wave.enemies.Select(e => e.hpAmount).ToArray();
		int turns = M.wave.enemies[0].atkCount;
		Attack(miss);
		// The Miss box shows, then hides.
		UILabel box = (UILabel)H.missBox.GetComponent(typeof(UILabel));
		Run("wait 0.5");
		Assert.Equal(1f, box.color.a);
		Run("wait 1.5");
		Assert.Equal(0f, box.color.a);
		Assert.Equal(1, H.statMissCount);
		Assert.Equal(1, H.statSuccessCount);
		Assert.Equal(hp, M.wave.enemies.Select(e => e.hpAmount).ToArray());
		Assert.Equal(turns - 1, M.wave.enemies[0].atkCount);
	}

	[Fact]
	public void ASpecialWordIsTakenInItsOwnWritingAndPlaysItsEffectOnTheEnemies()
	{
		Battle();
		// The server's special word いぬ (犬, an effect that hits every enemy), read off letters the grid holds.
		string key = new string(Letters().Distinct().Take(2).ToArray());
		Dictionary.wordlist[key] = Dictionary.wordlist["いぬ"];
		Attack(key);
		Assert.Equal(1, H.statSpecialCount);
		Assert.Equal(new object[] { (int)'犬' }, H.lastConverted.ToBuiltin(typeof(object)));
		Assert.Contains("BigWord(Clone) \"犬\"", Run("wait 0.5", "screen"));
		Run("wait 2");
		Assert.Equal(1.2f, CameraFocus.currentZoom, 3);
		Run("wait 4");
		Assert.All(M.wave.enemies, e => Assert.True(e.hpAmount < 300));
		Assert.Equal(1f, CameraFocus.currentZoom);
		Assert.Equal(HUD_STATE.INPUT, H.state);
		Assert.True(TimeManager.started);
	}

	[Fact]
	public void ShufflingGivesNewLettersForATurn()
	{
		Battle();
		string before = Letters();
		Assert.Contains("Counter \"2\"", Run("tap Reload", "wait 3", "screen"));
		Assert.NotEqual(before, Letters());
		Assert.All(M.wave.enemies, e => Assert.Equal(2, e.atkCount));
	}

	[Fact]
	public void AFullGaugeSummonsTheSpiritWhoseSkillHitsEveryEnemy()
	{
		// The item of slot 3 fills the gauge of the helper's spirit, which the battle brings.
		Battle("Slot3");
		EnemyController[] wave = M.wave.enemies;
		Assert.Equal(1f, M.friendSpirit.summonDisplay);
		Run("tap SummonGroup/FriendSummon", "wait 3");
		Assert.True(M.friendSpirit.summonExec);
		Assert.Equal(1f, H.openFactor);
		Run("wait 6");
		Assert.Equal(1, H.statFriendSummonCount);
		Assert.False(M.friendSpirit.summonExec);
		Assert.Equal(0f, M.friendSpirit.summonDisplay);
		// Its skill's five hits on each enemy take the first wave away.
		Assert.All(wave, e => Assert.True(e == null));
		Assert.Equal(0f, H.openFactor, 3);
		Assert.True(TimeManager.started);
	}

	[Fact]
	public void TheHpItemBoughtForTheQuestHealsInBattle()
	{
		// Slot 2 holds the HP recovery.
		Battle("Slot2");
		Assert.Contains("Item1 [button-item2]", Run("screen"));
		Run("tap Reload", "wait 3", "tap Reload", "wait 3", "tap Reload", "wait 8");
		Assert.True(Parameters.hpAmount < Parameters.hp);
		string screen = Run("tap Item1", "wait 2", "screen");
		Assert.Equal(Parameters.hp, Parameters.hpAmount);
		Assert.DoesNotContain("button-item", screen);
	}

	[Fact]
	public void EnemiesStrikeBackWhenTheirTurnsRunOutAndTheIceBarrierBreaksAfterThirtyThreeTaps()
	{
		Battle();
		// An enemy at half its HP or less breathes ice when its turn comes.
		for (int i = 0; i < 6 && M.enemy.hpAmount > 150; i++, Run("wait 6")) Attack(Word());
		float hp = Parameters.hpAmount;
		// The screen each second: the skill's name shows on the gauge, then hides.
		string seen = "";
		for (int i = 0; i < 10 && GameObject.Find("IceBarrier(Clone)") == null; i++) seen += Run("tap Reload", "wait 1", "screen", "wait 1", "screen", "wait 1", "screen", "wait 1", "screen");
		Assert.True(Parameters.hpAmount < hp);
		Assert.Contains("Label \"Ice breath\"", seen);
		string screen = Run("screen");
		Assert.DoesNotContain("Ice breath", screen);
		Assert.Contains("EffectIcon(Clone)\n      Bg [effect-ice-pop]", screen);
		for (int i = 0; i < 32; i++) Run("tap IceBarrier(Clone)");
		Assert.NotNull(GameObject.Find("IceBarrier(Clone)"));
		Run("tap IceBarrier(Clone)", "wait 1");
		Assert.Null(GameObject.Find("IceBarrier(Clone)"));
		Assert.True(M.chara.icon == null);
	}

	[Fact]
	public void ClearingTheFirstWaveCountsItsTreasureAndBringsTheBossWave()
	{
		Battle();
		for (int i = 0; i < 16 && Stage.currentEnemy < 2; i++, Run("wait 6")) Attack(Word());
		string screen = Run("wait 6", "screen");
		Assert.Equal(1, H.dropCount.Sum());
		Assert.Contains("Count \"1\"", screen);
		Assert.Contains("Boss [boss-window-on]", screen);
		Assert.True(M.wave.enemies[0].boss);
		Assert.Contains("Hp [enemy-hp 100%]\n      Counter \"3\"\n      Boss [boss]", screen);
		Assert.Equal(HUD_STATE.INPUT, H.state);
		Assert.True(TimeManager.started);
	}

	[Fact]
	public void PauseStopsTimeResumeGoesOnAndRetireLeavesForTheQuestList()
	{
		GameServer.Player p = Battle();
		Assert.Contains("MenuPause(Clone)", Run("tap PauseButton", "wait 1", "screen"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(TimeManager.paused);
		Assert.DoesNotContain("MenuPause(Clone)", Run("tap Resume", "wait 1", "screen"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(TimeManager.paused);
		string screen = Run("tap PauseButton", "wait 1", "tap Retire", "wait 1", "tap Right", "wait 8", "screen");
		Assert.False(M.started);
		Assert.Contains("QuestList(Clone)", screen);
		Assert.Equal(10101001, p.Playing);
	}

	[Fact]
	public void DamageIsTheAttackLessTheDefenceButAtLeastOne()
	{
		Battle();
		EnemyController e = M.wave.enemies[0];
		e.defense = 0;
		float bare = M.CalculatePlayerDamage(e, 3);
		e.defense = 20;
		Assert.Equal(bare - 20, M.CalculatePlayerDamage(e, 3));
		e.defense = 100000;
		Assert.Equal(1f, M.CalculatePlayerDamage(e, 3));
	}

	[Fact]
	public void ALongChainSplitsItsDamageOverTheOtherEnemies()
	{
		Battle();
		EnemyController e = M.wave.enemies[0];
		e.hp = e.hpAmount = 10000;
		M.SplitCollateralDamage(e, 4);
		Assert.Equal(0, e.damageSplit.length);
		// Nothing for the first letters, then the damage over the letters past four and the other enemies alive.
		float each = M.CalculatePlayerDamage(e, 6) / 2 / (M.wave.enemyAlive - 1);
		M.SplitCollateralDamage(e, 6);
		Assert.Equal(new[] { 0f, 0f, 0f, each, each }, e.damageSplit.Cast<object>().Select(System.Convert.ToSingle));
		Assert.Equal(10000 - 2 * (int)System.Math.Round(each), e.hpAmount);
	}

	[Fact]
	public void RecordThenReloadBringsTheBattleBack()
	{
		Battle();
		string word = Word();
		Attack(word);
		Run("wait 6");
		// The battle's start recorded it; now again, as the app's pause or a summon does.
		Assert.True(StateRecorder.ReloadNeeded());
		StateRecorder.Record();
		int[,] grid = (int[,])H.grid.content.Clone();
		float[] hp = M.wave.enemies.Select(e => e == null ? 0 : e.hpAmount).ToArray();
		int score = Parameters.scoreAmount;
		string stage = MapHandler.selectedStageName, friend = Singleton<NetManager>.Instance.friendData.name;
		H.grid.content = new int[6, 4];
		M.wave.rt_data = null;
		Parameters.scoreAmount = 0;
		MapHandler.selectedStageName = string.Empty;
		Singleton<NetManager>.Instance.friendData = null;
		H.statSuccessWords = new Array();
		StateRecorder.Reload();
		Assert.Equal(grid, H.grid.content);
		Assert.Equal(hp, M.wave.rt_data.Select(r => r.hpAmount).ToArray());
		Assert.Equal(score, Parameters.scoreAmount);
		Assert.Equal(stage, MapHandler.selectedStageName);
		Assert.Equal(friend, Singleton<NetManager>.Instance.friendData.name);
		Assert.Equal(new object[] { word }, H.statSuccessWords.ToBuiltin(typeof(object)));
		Assert.True(StateRecorder.ReloadNeeded());
	}
}
