using System;
using UnityEngine;

/// <summary>
/// A test that plays the game as the Host joins it: a game server stand-in of its own, the Host's
/// scene and the Host's commands.
/// </summary>
public abstract class Play : IDisposable
{
	protected GameServer.Server server = new GameServer.Server();

	protected Play()
	{
		server.Start(0);
	}

	public void Dispose()
	{
		server.Stop();
	}

	/// <summary>
	/// Runs the Host's commands; gives what they print.
	/// </summary>
	protected static string Run(params string[] commands)
	{
		string output = "";
		foreach (string c in commands) output += Program.Command(c);
		return output;
	}

	/// <summary>
	/// Starts the game for a registered player who has done the tutorial and brings it from the
	/// title to the home map, the login bonuses and the day's friend mission closed; on that
	/// device, with PlayerPrefs in that file. A player the test has made already is kept.
	/// </summary>
	protected GameServer.Player Home(string name, string device = "", string prefs = null)
	{
		GameServer.Player known = LoginBonuses(name, device, prefs);
		Run("tap Right", "wait 1");
		return known;
	}

	/// <summary>
	/// As Home, up to the day's friend mission, which shows once the day's and the campaign's
	/// login bonuses are closed.
	/// </summary>
	protected GameServer.Player LoginBonuses(string name, string device = "", string prefs = null)
	{
		GameServer.Player known = server.PlayerOf(device) ?? server.World.NewPlayer(device);
		known.Registered = true;
		known.Name = name;
		known.Tutorial = 99;
		Program.Start(server.Url, prefs, device);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5", "tap LoginBonus(Clone)", "wait 4", "tap LoginBonus(Clone)", "wait 1");
		return known;
	}
}
