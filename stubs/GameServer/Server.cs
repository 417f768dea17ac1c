// Stand-in for the game's server: an HTTP server on 127.0.0.1 answering every path that
// 001_part/src/NetManager.cs posts to (form-urlencoded, with appver and keychk on each request),
// in the binary layout 002_part/src/BinaryLoader.cs reads: the 18-byte header, then the records
// the path's callback reads. Run alone: dotnet run --project stubs/GameServer -- --port 8080
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>
	/// One app/session: the key echoed as keychk, the PHPSESSID cookie, the device and its player.
	/// </summary>
	class Session
	{
		public string Id, Key, Device;
		public Player Player;
	}

	/// <summary>
	/// A request's form fields in the order sent, with its session and player.
	/// </summary>
	class Request
	{
		public List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();
		public Session Session;
		public Player Player;
		// A header error code (2 = unauthorized); nothing after the header is sent.
		public byte Error;
		// The PHPSESSID to set with the reply (app/session makes one).
		public string Cookie;

		public string this[string name]
		{
			get { return Fields.FindLast(f => f.Key == name).Value; }
		}

		public int Int(string name)
		{
			int v;
			return int.TryParse(this[name], out v) ? v : 0;
		}
	}

	public partial class Server
	{
		public readonly World World = new World();
		// Receipts the billing stand-in issued: shop/purchase grants jewels only for one of these,
		// once. None exist unless a test adds one.
		public readonly HashSet<string> Receipts = new HashSet<string>();
		public string Url { get; private set; }
		// What every reply says until told otherwise (by a test, or --maintenance, --error and
		// --flags when run alone): a maintenance window (start and end, Unix seconds; none while
		// the end is 0), a header error code (8: the account is stopped), flags added to the
		// header's (bit 2: the app's version is too old).
		public int MaintenanceStart, MaintenanceEnd, ExtraFlags;
		// The time the packages were last updated (Unix seconds; --package-time), announced in
		// every reply's header: a game that got its package list before it updates its data.
		// None while 0.
		public int PackageTime;
		public byte ErrorCode;

		readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
		readonly Dictionary<string, Action<Request, Reply>> paths;
		readonly Random random = new Random(1);
		HttpListener listener;

		public Server()
		{
			paths = Paths();
		}

		int Now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

		/// <summary>
		/// Listens on 127.0.0.1 at the port, or at a free one for 0, and returns the base URL,
		/// ending in "/" as NetManager.rootUrl needs.
		/// </summary>
		public string Start(int port)
		{
			if (port == 0) {
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			Task.Run(Serve);
			return Url;
		}

		public void Stop()
		{
			listener.Close();
		}

		/// <summary>
		/// The player a device's sessions log in to, or null before its first app/session.
		/// </summary>
		public Player PlayerOf(string device)
		{
			Player p;
			return World.Accounts.TryGetValue(device, out p) ? p : null;
		}

		async Task Serve()
		{
			while (true) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync();
				} catch (Exception) {
					return; // stopped
				}
				try {
					Answer(context);
				} catch (Exception e) {
					Console.Error.WriteLine(e);
					context.Response.StatusCode = 500;
				}
				context.Response.Close();
			}
		}

		void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.TrimStart('/');
			if (context.Request.HttpMethod == "GET" && Package(path, context.Response))
				return;
			Action<Request, Reply> handler;
			if (context.Request.HttpMethod != "POST" || !paths.TryGetValue(path, out handler)) {
				context.Response.StatusCode = 404;
				return;
			}
			Request q = new Request();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				q.Fields.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(key), WebUtility.UrlDecode(value)));
			}

			// Every path but app/session needs the session's cookie and key, and the session's
			// player still on its device (an inherit transfer moves the player away).
			Cookie cookie = context.Request.Cookies["PHPSESSID"];
			Session s;
			if (path != "app/session") {
				if (cookie != null && sessions.TryGetValue(cookie.Value, out s) && s.Key == q["keychk"] && s.Player.Device == s.Device) {
					q.Session = s;
					q.Player = s.Player;
				} else {
					q.Error = 2;
				}
			}

			bool down = MaintenanceEnd != 0;
			if (q.Error == 0 && !down)
				q.Error = ErrorCode;
			Reply records = new Reply();
			if (down)
				records.I32(MaintenanceStart).I32(MaintenanceEnd);
			else if (q.Error == 0)
				handler(q, records);

			Player p = q.Player;
			Reply reply = new Reply().U8(down ? 1 : 0).U8(down ? 0 : q.Error).I32(Now)
				.I16(p == null ? 0 : p.Presents.Count).I16(p == null ? 0 : p.Requests.Count)
				.I32(Flags() | ExtraFlags).I32(PackageTime);
			byte[] head = reply.ToArray();
			byte[] rest = down || q.Error == 0 ? records.ToArray() : new byte[0];
			if (q.Cookie != null)
				context.Response.Headers.Add("Set-Cookie", "PHPSESSID=" + q.Cookie);
			context.Response.ContentType = "application/octet-stream";
			context.Response.ContentLength64 = head.Length + rest.Length;
			context.Response.OutputStream.Write(head, 0, head.Length);
			context.Response.OutputStream.Write(rest, 0, rest.Length);
		}

		// Header flags: bit 0 shows the event button, bit 1 the daily-quest button.
		int Flags()
		{
			int weekday = (int)DateTimeOffset.FromUnixTimeSeconds(Now).DayOfWeek;
			return (World.Events.Exists(e => e.Weekday < 0) ? 1 : 0) | (World.Events.Exists(e => e.Weekday == weekday) ? 2 : 0);
		}

		public static void Main(string[] args)
		{
			int port = 0;
			Server server = new Server();
			// Each option takes a value; an unknown one, or one without its value, gets the usage.
			for (int i = 0; i < args.Length; i += 2) {
				if (i + 1 == args.Length)
					Usage();
				else if (args[i] == "--port")
					port = int.Parse(args[i + 1]);
				else if (args[i] == "--maintenance") {
					// A window of that many minutes, from now.
					server.MaintenanceStart = server.Now;
					server.MaintenanceEnd = server.Now + 60 * int.Parse(args[i + 1]);
				} else if (args[i] == "--error")
					server.ErrorCode = byte.Parse(args[i + 1]);
				else if (args[i] == "--flags")
					server.ExtraFlags = int.Parse(args[i + 1]);
				else if (args[i] == "--package-time")
					server.PackageTime = int.Parse(args[i + 1]);
				else if (args[i] == "--player") {
					// DEVICE=NAME: a registered player past the tutorial on that device.
					string[] known = args[i + 1].Split('=');
					Player p = server.World.NewPlayer(known[0]);
					p.Registered = true;
					p.Name = known[1];
					p.Tutorial = 99;
				} else
					Usage();
			}
			Console.WriteLine(server.Start(port));
			Thread.Sleep(Timeout.Infinite);
		}

		static void Usage()
		{
			Console.Error.WriteLine("usage: GameServer [--port N] [--maintenance MINUTES] [--error CODE] [--flags N] [--package-time T] [--player DEVICE=NAME]...");
			Environment.Exit(2);
		}
	}
}
