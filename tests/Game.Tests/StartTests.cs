using System;
using UnityEngine;
using Xunit;

// The start as the Host joins it: the scene, the game server stand-in, the title and the first
// screens, driven by the Host's own commands.
public class StartTests : IDisposable
{
	private GameServer.Server server = new GameServer.Server();

	public StartTests()
	{
		server.Start(0);
	}

	public void Dispose()
	{
		server.Stop();
	}

	private static string Run(params string[] commands)
	{
		string output = "";
		foreach (string c in commands) output += Program.Command(c);
		return output;
	}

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
		GameServer.Player known = server.World.NewPlayer("");
		known.Registered = true;
		known.Name = "Hanako";
		known.Tutorial = 99;
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5");
		Assert.Contains("LoginBonus", Run("screen"));
		Run("tap LoginBonus(Clone)", "wait 1");
		string screen = Run("screen");
		Assert.True(screen.Contains("\"Hanako\"") && !screen.Contains("LoginBonus"), screen);
		Assert.Equal(HUD_STATE.MENU, Singleton<HudManager>.Instance.state);
	}
}
