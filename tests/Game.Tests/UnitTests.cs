using UnityEngine;
using Xunit;

// The units, from the home map by taps: equipping and editing sets, the detail view with pinch
// zoom, the skill and word popup, levelling up with crystals, the library.
public class UnitTests : Play
{
	[Fact]
	public void ChangingTheFirstSetsCharacterIsWhatTheNextSyncShows()
	{
		GameServer.Player p = Home("Hanako");
		Run("tap Units", "wait 3", "tap Set1/Chara/Select", "wait 2", "tap 0_03_List/Select", "wait 1", "tap Ok", "wait 3");
		// The bowman takes the bow: a new character of another weapon type resets the weapon.
		Assert.Equal(new[] { 3, 4, 2 }, new int[] { p.Sets[0].Chara, p.Sets[0].Weapon, p.Sets[0].Spirit });
		Assert.DoesNotContain("EQUIP_MENU", Run("tap MenuClose", "wait 2", "screen"));
		Run("tap Units", "wait 3");
		Assert.Equal("1002", ((UISprite)GameObject.Find("Set1/Chara/Image").GetComponent(typeof(UISprite))).spriteName);
	}

	[Fact]
	public void WithNoSetsTheEquipMenuOpensAndClosesWithoutAnError()
	{
		server.World.NewPlayer("").Sets.Clear();
		Home("Hanako");
		// The engine stand-in writes an exception thrown in Start or a coroutine to stderr.
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter errors = new System.IO.StringWriter();
		System.Console.SetError(errors);
		try { Run("tap Units", "wait 3", "tap MenuClose", "wait 2"); }
		finally { System.Console.SetError(stderr); }
		Assert.DoesNotContain("Exception", errors.ToString());
	}

	[Fact]
	public void TheDetailViewShowsTheSkillAndZoomsByPinch()
	{
		Home("Hanako");
		Run("tap Units", "wait 3", "tap Set1/Weapon/Detail/Info", "wait 2");
		// The weapon's skill value is SkillsData's, at the unit's skill level.
		Assert.Contains("Skill \"攻撃1.2倍の練習用の剣。\"", Run("screen"));
		Transform model = Singleton<HudManager>.Instance.unitVisual;
		Assert.Equal("Weapon1(Clone)", model.name);
		Run("pinch 200", "wait 1");
		float zoomed = model.localScale.x;
		Run("pinch -80", "wait 1");
		Assert.True(zoomed > 1.2f && model.localScale.x < zoomed, model.localScale + " after " + zoomed);
	}

	[Fact]
	public void TheSkillPopupListsTheCharactersWordsByLevel()
	{
		Home("Hanako");
		Run("tap Units", "wait 3", "tap Set1/Chara/Detail/Info", "wait 2", "tap Menus/SkillDetail", "wait 2");
		string screen = Run("screen");
		Assert.Matches(@"N_Skill_explain\(Clone\)\n\s+Chara \[1001\]\n\s+Name ""見習い剣士""", screen);
		// Words up to the character's level show plain, the later ones greyed.
		Assert.Contains("Name \"[000000]犬[000000]\"", screen);
		Assert.Contains("Name \"[666666]太陽[666666]\"", screen);
		// Each with its explanation.
		Assert.DoesNotContain("??????", screen);
	}

	[Fact]
	public void LevellingUpShowsTheCostThenSpendsTheCrystals()
	{
		GameServer.Player p = Home("Hanako");
		Run("tap Levelup", "wait 2", "tap 000List/Select", "wait 1", "tap Ok", "wait 2", "tap ArrowPlus", "wait 1");
		Assert.Contains("Consume \"100 ⇒ [ff0066]70[-] (次:3)\"", Run("screen"));
		Run("tap Menus/LevelupFooter/Levelup", "wait 1", "tap Right", "wait 6");
		Assert.Equal(3, p.Units[0].Level);
		Assert.Equal(70, p.Crystal);
		string screen = Run("screen");
		Assert.Contains("Level \"[ff0066]3[-]/20\"", screen);
		Assert.Contains("Skill \"奥義ことば「桜」を覚えた！\"", screen);
		Assert.Contains("Number \"70\"", screen);
	}

	[Fact]
	public void TooFewCrystalsForALevelAreRefused()
	{
		GameServer.Player p = Home("Hanako");
		p.Crystal = 5;
		Run("tap Levelup", "wait 2", "tap 000List/Select", "wait 1", "tap Ok", "wait 2");
		Assert.Contains("Profile \"" + Text.Get((int)TEXT.CANT_LEVELUP_REASON) + "\"", Run("screen"));
		Run("tap Menus/LevelupFooter/Levelup", "wait 2");
		Assert.Equal(1, p.Units[0].Level);
		Assert.Equal(5, p.Crystal);
	}

	[Fact]
	public void TheLibraryListsTheUnitsMetAndOpensTheirDetail()
	{
		Home("Hanako");
		string screen = Run("tap Library", "wait 2", "screen");
		Assert.Matches(@"000List\n\s+Image \[1001\]", screen);
		Assert.Matches(@"001List\n\s+Image \[1002\]", screen);
		// A spirit's cost is SkillsData's cost less its skill level.
		Assert.Contains("Cost \"9\"", Run("tap TabPet", "wait 1", "tap Pet/Table/000List/Select", "wait 2", "screen"));
		Assert.Matches(@"Pet\n\s+Table\n\s+000List\n\s+Image \[3001\]", Run("tap Menus/Footer/Back", "wait 2", "screen"));
	}
}
