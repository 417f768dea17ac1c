using System;
using System.Linq;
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
	/// device, with PlayerPrefs in that file, as a release build or not. A player the test has
	/// made already is kept.
	/// </summary>
	protected GameServer.Player Home(string name, string device = "", string prefs = null, bool release = false)
	{
		GameServer.Player known = LoginBonuses(name, device, prefs, release);
		Run("tap Right", "wait 1");
		return known;
	}

	/// <summary>
	/// As Home, up to the day's friend mission, which shows once the day's and the campaign's
	/// login bonuses are closed.
	/// </summary>
	protected GameServer.Player LoginBonuses(string name, string device = "", string prefs = null, bool release = false)
	{
		GameServer.Player known = server.PlayerOf(device) ?? server.World.NewPlayer(device);
		known.Registered = true;
		known.Name = name;
		known.Tutorial = 99;
		Program.Start(server.Url, prefs, device, release: release);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 5", "tap LoginBonus(Clone)", "wait 4", "tap LoginBonus(Clone)", "wait 1");
		return known;
	}

	/// <summary>
	/// Starts the game for a new player, who agrees to the terms, registers under that name and
	/// is in the prologue.
	/// </summary>
	protected void Register(string name)
	{
		Program.Start(server.Url);
		Run("wait 3", "tap TapToStart", "tap TapToStart", "wait 2", "tap Accept", "wait 1", "tap Right", "wait 1", "tap Close", "wait 1",
			"tap NameInput", "type " + name, "tap Ok", "wait 3");
	}

	private static Grid G { get { return Singleton<HudManager>.Instance.grid; } }

	// The grid's letters, row by row from the bottom.
	protected static string Letters()
	{
		string s = "";
		for (int y = 0; y < G.rows; y++) for (int x = 0; x < G.cols; x++) s += (char)G.content[x, y];
		return s;
	}

	// A word of the dictionary, not a special one, that the battle's grid holds, its letters all
	// different (plain: of at most four letters, the tiles the taps take without colours); else a
	// shuffle.
	protected static string Word(bool plain = false)
	{
		for (int i = 0; i < 8; i++, Run("tap Reload", "wait 3"))
			foreach (string w in Dictionary.words)
				if (w.Length >= 2 && w.Distinct().Count() == w.Length && !Dictionary.wordlist.ContainsKey(w) && w.All(c => Tile(c) >= 0)
					&& (!plain || w.Length <= 4 && w.All(c => G.GetBonus(Tile(c) / 4, Tile(c) % 4) < 0))) return w;
		return null;
	}

	// The tile a tap on the letter takes (the first made: column by column), as column * 4 + row.
	protected static int Tile(char c)
	{
		for (int x = 0; x < G.cols; x++) for (int y = 0; y < G.rows; y++) if (G.content[x, y] == c) return x * 4 + y;
		return -1;
	}

	// Taps the word's letters on the grid, then the attack button.
	protected static void Attack(string word)
	{
		foreach (char c in word) Run("tap " + c);
		Run("tap Attack");
	}
}
