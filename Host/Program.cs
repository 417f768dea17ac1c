using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

/// <summary>
/// The start: builds the scene, points the game at its server (the stand-in on a free loopback
/// port unless --server URL is given), then runs the engine loop by the commands typed on
/// standard input, one a line: tap NAME, type TEXT, key KEYCODE, wait SECONDS, screen, state, quit.
/// --prefs FILE keeps PlayerPrefs in that file.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		string server = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--server") server = args[i + 1];
			else if (args[i] == "--prefs") PlayerPrefs.filePath = args[i + 1];
			else
			{
				Console.Error.WriteLine("usage: Host [--server URL] [--prefs FILE]");
				return 2;
			}
		}
		GameServer.Server stand = null;
		if (server == null)
		{
			stand = new GameServer.Server();
			server = stand.Start(0);
		}
		Start(server);
		string line;
		while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
		{
			string output = Command(line);
			if (output == null) break;
			Console.Write(output);
		}
		if (stand != null) stand.Stop();
		return 0;
	}

	/// <summary>
	/// A fresh world with the scene built and its first frame run.
	/// </summary>
	public static void Start(string server)
	{
		// The --prefs file outlives the fresh world, as PlayerPrefs outlive a restart.
		string prefs = PlayerPrefs.filePath;
		EngineLoop.Reset();
		PlayerPrefs.filePath = prefs;
		Scene.Build(server.EndsWith("/") ? server : server + "/");
		// As in a new process, the game's statics start again from their first values (some are
		// worked out from the scene).
		foreach (Type t in typeof(Manager).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			DynamicMethod rerun = new DynamicMethod("Initialize", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = rerun.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			rerun.Invoke(null, null);
		}
		EngineLoop.Step();
	}

	/// <summary>
	/// Runs one command; gives what it prints, or null for quit.
	/// </summary>
	public static string Command(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		string verb = space < 0 ? line : line.Substring(0, space), arg = space < 0 ? "" : line.Substring(space + 1).Trim();
		switch (verb)
		{
			case "":
				return "";
			case "tap":
				return EngineLoop.Tap(arg) ? "" : "no active object " + arg + "\n";
			case "type":
				EngineLoop.Type(arg);
				EngineLoop.Step();
				return "";
			case "key":
				EngineLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				EngineLoop.Step();
				return "";
			case "wait":
				EngineLoop.RunFor(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				return "";
			case "screen":
				return EngineLoop.Dump();
			case "state":
				return "Manager " + Singleton<Manager>.Instance.state + ", HudManager " + Singleton<HudManager>.Instance.state + "\n";
			case "quit":
				return null;
		}
		return "unknown command " + verb + " (tap NAME, type TEXT, key KEYCODE, wait SECONDS, screen, state, quit)\n";
	}
}
