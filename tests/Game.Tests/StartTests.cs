using UnityEngine;
using Xunit;

// The start as the Host joins it: the scene, the game server stand-in, the title and the first
// screens, driven by the Host's own commands.
public class StartTests : Play
{
	private void Register(string name)
	{
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 2", "tap Accept", "wait 1", "tap Right", "wait 1", "tap Close", "wait 1",
			"tap NameInput", "type " + name, "tap Ok", "wait 3");
	}

	[Fact]
	public void ANewPlayerAgreesRegistersAndSeesThePrologue()
	{
		Register("Taro");
		Assert.Equal("Taro", server.PlayerOf("").Name);
		Assert.True(server.PlayerOf("").Registered);
		Assert.True(PrologueManager.activated);
	}

	[Fact]
	public void AnEmptyNameIsRefusedWithTheGamesMessage()
	{
		Register("");
		Assert.False(server.PlayerOf("").Registered);
		Assert.Contains("\"" + Text.Get((int)TEXT.LOGIN_NAME_ASK_INVALID) + "\"", Run("screen"));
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
