using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// Kept out of the test build (see Game.Tests.csproj) until the enum names and the engine
// stand-in's behaviour are merged: HudManager and StateRecorder need both.
public class WordsAndRecorderTests
{
	// A manager on a blank placeholder, as the scene would hold it: its component fields come
	// filled with placeholders.
	static T On<T>(string name) where T : Component
	{
		GameObject go = Resources.Load(name, typeof(GameObject)) as GameObject;
		return (T)go.AddComponent(typeof(T));
	}

	static HudManager Battle()
	{
		PlayerPrefs.DeleteAll();
		Manager manager = On<Manager>("Manager");
		manager.attackBuffer = new Array();
		SoundManager sound = On<SoundManager>("SoundManager");
		for (int i = 0; i < 4; i++) sound.gameObject.AddComponent(typeof(AudioSource));
		sound.btnList = new SoundInfo[8];
		sound.soundList = new SoundInfo[8];
		for (int i = 0; i < 8; i++)
		{
			sound.btnList[i] = new SoundInfo();
			sound.btnList[i].name = "button" + i;
			sound.soundList[i] = new SoundInfo();
			sound.soundList[i].name = "sound" + i;
		}
		sound.Start();
		PrefabPool pool = On<PrefabPool>("PrefabPool");
		pool.Preload("TiledBG", (Resources.Load("TiledBG", typeof(GameObject)) as GameObject).transform);
		pool.Preload("GridItem", (Resources.Load("GridItem", typeof(GameObject)) as GameObject).transform);
		new GameObject("GridPanel");
		On<TimeManager>("TimeManager");
		On<WordEffect>("WordEffect").Init();
		On<NetManager>("NetManager").questItemFlags = new bool[11];
		HudManager hud = On<HudManager>("HudManager");
		hud.Start();
		// The grid as HudManager.CreateHUD makes it, its columns filled as their Start does.
		hud.grid = (Grid)hud.gameObject.AddComponent(typeof(Grid));
		hud.grid.Init(hud.gridRows, hud.gridCols, hud);
		hud.grid.Start();
		foreach (GridStack stack in hud.grid.stackList) stack.Start();
		return hud;
	}

	// The letters picked on the grid, left to right on the bottom row.
	static void Spell(HudManager hud, string word)
	{
		hud.grid.buffer.Clear();
		for (int i = 0; i < word.Length; i++)
		{
			hud.grid.content[i, 0] = word[i];
			hud.grid.buffer.Add(new GridContent(word[i], i, 0));
		}
	}

	[Fact]
	public void SubmitTakesAWordOfTheDictionaryAndRefusesOtherLetters()
	{
		HudManager hud = Battle();
		Dictionary.Init();

		Spell(hud, "ねこ");
		hud.Submit();
		Assert.Equal(1, hud.statSuccessCount);
		Assert.Equal(0, hud.statMissCount);
		Assert.Equal(new object[] { (int)'ね', (int)'こ' }, hud.lastConverted.ToBuiltin(typeof(object)));

		Spell(hud, "こね");
		hud.Submit();
		Assert.Equal(1, hud.statSuccessCount);
		Assert.Equal(1, hud.statMissCount);
	}

	[Fact]
	public void ASpecialWordIsTakenInItsOwnWritingAndBringsItsEffect()
	{
		HudManager hud = Battle();
		Dictionary.Init();
		BinaryLoader.equip_wordlist_struct0 special = new BinaryLoader.equip_wordlist_struct0();
		special.lv = 1;
		special.key = "ほのお";
		special.word = "炎";
		special.param = "30";
		Dictionary.wordlist.Clear();
		Dictionary.wordlist.Add(special.key, special);

		Spell(hud, "ほのお");
		hud.Submit();
		Assert.Equal(1, hud.statSpecialCount);
		Assert.Equal(new object[] { (int)'炎' }, hud.lastConverted.ToBuiltin(typeof(object)));
		Assert.True(Singleton<WordEffect>.Instance.IsAvailable());
	}

	[Fact]
	public void RecordThenReloadBringsTheBattleBack()
	{
		HudManager hud = Battle();
		Manager manager = Singleton<Manager>.Instance;
		MapHandler.selectedStage = "quest_1_1_2";
		MapHandler.selectedStageName = "はじまりの森";
		Stage.currentQuest = 2;
		hud.selectedSet = 1;
		hud.grid.content[3, 2] = 'か';
		hud.grid.bonus = new Array[] { new Array(new object[] { 5 }), new Array(), new Array(), new Array() };
		manager.wave.enemies = new EnemyController[] { null };
		manager.wave.enemyKilled = 3;
		Parameters.scoreAmount = 1200;
		Singleton<NetManager>.Instance.friendData = new UnitDescriptor();
		Singleton<NetManager>.Instance.friendData.name = "Ann";
		hud.dropCount = new int[] { 1, 0, 2 };
		hud.statSuccessWords = new Array(new object[] { "ねこ", "いぬ" });
		hud.statMissWords = new Array();
		hud.statWordLength = new Array(new object[] { 2, 2 });
		hud.drops = new Array();
		Dictionary.wordlist.Clear();
		Dictionary.wordkeys.Clear();

		StateRecorder.Init(true);
		StateRecorder.Record();
		Assert.True(StateRecorder.ReloadNeeded());

		MapHandler.selectedStageName = string.Empty;
		hud.grid.content = new int[6, 4];
		hud.grid.bonus = null;
		manager.wave.enemyKilled = 0;
		Parameters.scoreAmount = 0;
		Singleton<NetManager>.Instance.friendData = null;
		hud.dropCount = null;
		hud.statSuccessWords = new Array();

		StateRecorder.Reload();
		Assert.Equal("はじまりの森", MapHandler.selectedStageName);
		Assert.Equal('か', hud.grid.content[3, 2]);
		Assert.Equal(5, hud.grid.bonus[0][0]);
		Assert.Equal(3, manager.wave.enemyKilled);
		Assert.False(manager.wave.rt_data[0].active);
		Assert.Equal(1200, Parameters.scoreAmount);
		Assert.Equal("Ann", Singleton<NetManager>.Instance.friendData.name);
		Assert.Equal(new[] { 1, 0, 2 }, hud.dropCount);
		Assert.Equal(new object[] { "ねこ", "いぬ" }, hud.statSuccessWords.ToBuiltin(typeof(object)));
		Assert.True(StateRecorder.ReloadNeeded());
	}
}
