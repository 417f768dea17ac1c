// Stand-in for the package host that a release build downloads its data from
// (NetManager.packageUrl, 003_part/src/DataLoader.cs): data/pkg.dat is the package list
// (Resources/packages.bytes), data/<id>.a.dat the package <id>, a zip archive of the assets the
// list puts in it, read from Resources/, that the engine stand-in's AssetBundle opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace GameServer
{
	public partial class Server
	{
		// The package host's paths served, in order ("data/pkg.dat", "data/0.a.dat", ...).
		public readonly List<string> Fetched = new List<string>();
		// Resources/ beside Game.csproj, from the current directory or the program's upwards.
		readonly string ResourcesFolder = Path.Combine(Root(Directory.GetCurrentDirectory()) ?? Root(AppContext.BaseDirectory) ?? ".", "Resources");

		// Where each ASSET_TYPE lies under Resources/Data, as DataLoader.LoadData finds it when
		// RELEASE is false (2, a prefab, in a folder named after itself).
		static readonly string[] Folders = { "", "", null, "jp/", "story/", "avatars/", "enemies/", "quests/", "effects/",
			"characters/", "spirits/", "backgrounds/", "weapons/", "maps/" };

		static string Root(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
			return null;
		}

		/// <summary>
		/// Answers a GET of the package list or of a package (a package the list lacks is not
		/// found); false for other paths.
		/// </summary>
		bool Package(string path, HttpListenerResponse response)
		{
			int id;
			byte[] list = File.ReadAllBytes(Path.Combine(ResourcesFolder, "packages.bytes")), body;
			if (path == "data/pkg.dat")
				body = list;
			else if (path.StartsWith("data/") && path.EndsWith(".a.dat") && int.TryParse(path.Substring(5, path.Length - 11), out id))
				body = Zip(list, id);
			else
				return false;
			lock (Fetched)
				Fetched.Add(path);
			Console.Error.WriteLine("package host: " + path + (body == null ? " not found" : ""));
			if (body == null) {
				response.StatusCode = 404;
				return true;
			}
			response.ContentType = "application/octet-stream";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			return true;
		}

		// The list: u16 packages; each u16 assets, u16 version, u8 build, then per asset u8 type
		// and its name (one length byte, then the name).
		byte[] Zip(byte[] list, int id)
		{
			int packages = list[0] | list[1] << 8, at = 2;
			if (id >= packages)
				return null;
			MemoryStream zip = new MemoryStream();
			using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true)) {
				for (int p = 0; p <= id; p++) {
					int assets = list[at] | list[at + 1] << 8;
					at += 5;
					for (int a = 0; a < assets; a++) {
						int type = list[at], length = list[at + 1];
						if (p == id)
							Add(archive, type, Encoding.Latin1.GetString(list, at + 2, length));
						at += 2 + length;
					}
				}
			}
			return zip.ToArray();
		}

		// The asset under the name DataLoader.GetFullName gives it: its file, or an empty entry
		// without extension for art that Resources/ doesn't hold.
		void Add(ZipArchive archive, int type, string name)
		{
			string full = type == 12 ? "Weapon" + name : type == 11 ? "Background" + name : type == 8 ? "Effect" + name : type == 5 ? name + "_Avatar" : name;
			string file = Path.Combine(ResourcesFolder, "Data", (type == 2 ? full + "/" : Folders[type]) + full);
			string extension = Array.Find(new[] { ".bytes", ".txt", ".json", ".prefab" }, e => File.Exists(file + e)) ?? "";
			ZipArchiveEntry entry = archive.CreateEntry(full + extension);
			if (extension != "") {
				using (Stream s = entry.Open()) {
					byte[] b = File.ReadAllBytes(file + extension);
					s.Write(b, 0, b.Length);
				}
			}
		}
	}
}
