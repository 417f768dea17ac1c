using System;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;

/// <summary>
/// The start: builds the scene, points the game at its server (the stand-in on a free loopback
/// port unless --server URL is given), then runs the engine loop by the commands typed on
/// standard input, one a line: tap NAME, type TEXT, key KEYCODE, pinch PIXELS, wait SECONDS,
/// pause true|false, screen, state, quit. --prefs FILE keeps PlayerPrefs in that file, --device ID
/// is the device's id, --sdk turns the ad SDK on, --release makes it a release build (its data
/// downloaded in packages from the server).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		string server = null, prefs = null, device = "";
		bool sdk = false, release = false;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--sdk") sdk = true;
			else if (args[i] == "--release") release = true;
			else if (args[i] == "--server" && i + 1 < args.Length) server = args[++i];
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--device" && i + 1 < args.Length) device = args[++i];
			else
			{
				Console.Error.WriteLine("usage: Host [--server URL] [--prefs FILE] [--device ID] [--sdk] [--release]");
				return 2;
			}
		}
		GameServer.Server stand = null;
		if (server == null)
		{
			stand = new GameServer.Server();
			server = stand.Start(0);
		}
		Start(server, prefs, device, sdk, release);
		string line;
		while (!EngineLoop.quitRequested && (line = Console.ReadLine()) != null)
		{
			string output = Command(line);
			if (output == null) break;
			Console.Write(output);
		}
		// quit, or the end of the input: the app quits as Unity's does (OnApplicationQuit, PlayerPrefs saved).
		if (!EngineLoop.quitRequested) Application.Quit();
		if (stand != null) stand.Stop();
		return 0;
	}

	/// <summary>
	/// A fresh world with the scene built and its first frame run; PlayerPrefs kept in the prefs
	/// file (null: in memory), the device's id, the ad SDK on or off, a release build or not.
	/// </summary>
	public static void Start(string server, string prefs = null, string device = "", bool sdk = false, bool release = false)
	{
		EngineLoop.Reset();
		PlayerPrefs.filePath = prefs;
		SystemInfo.deviceUniqueIdentifier = device;
		Scene.Build(server.EndsWith("/") ? server : server + "/", sdk, release);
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
				KeyCode key;
				if (!Enum.TryParse(arg, true, out key) || !Enum.IsDefined(typeof(KeyCode), key)) break;
				EngineLoop.PressKey(key);
				EngineLoop.Step();
				return "";
			case "pinch":
				EngineLoop.Pinch(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				return "";
			case "wait":
				EngineLoop.RunFor(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				return "";
			case "pause":
				EngineLoop.Pause(bool.Parse(arg));
				EngineLoop.Step();
				return "";
			case "screen":
				return EngineLoop.Dump();
			case "state":
				return "Manager " + Singleton<Manager>.Instance.state + ", HudManager " + Singleton<HudManager>.Instance.state + "\n";
			case "quit":
				return null;
		}
		return "unknown command " + verb + " (tap NAME, type TEXT, key KEYCODE, pinch PIXELS, wait SECONDS, pause true|false, screen, state, quit)\n";
	}
}
