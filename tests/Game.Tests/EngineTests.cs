using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The game's own scripts run in the engine stand-in's loop.
public class EngineTests
{
	[Fact]
	public void WindReceiverSwaysOutOnItsTweenAndBackAgain()
	{
		EngineLoop.Reset();
		GameObject leaf = new GameObject("Leaf");
		leaf.AddComponent(typeof(TweenRotation));
		WindReceiver wind = (WindReceiver)leaf.AddComponent(typeof(WindReceiver));
		wind.minStrength = wind.maxStrength = 30f;

		// The tween takes a second to lean to -30 degrees; when it ends, OnAnimOver plays it
		// back to rest, and the next end re-rolls it and plays it out again.
		EngineLoop.Run(15);
		Assert.Equal(345f, leaf.transform.eulerAngles.z, 0.5f);
		EngineLoop.Run(25);
		Assert.Equal(340f, leaf.transform.eulerAngles.z, 1.5f);
		EngineLoop.Run(35);
		Assert.Equal(345f, leaf.transform.eulerAngles.z, 1.5f);
	}

	[Fact]
	public void DataLoaderDownloadsThePackageListRetriesAFailedPackageAndOpensIt()
	{
		EngineLoop.Reset();
		string resources = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(resources, "text.txt"), "hello");
		Resources.folder = resources;
		// One package (version 3) holding the text asset "text".
		byte[] list = { 1, 0, 1, 0, 3, 0, 0, 1, 4, (byte)'t', (byte)'e', (byte)'x', (byte)'t' };
		List<string> served = new List<string>();
		string url;
		HttpListener server = Loopback.Serve(c =>
		{
			string path = c.Request.Url.AbsolutePath;
			lock (served) served.Add(path);
			// The first download of the package fails.
			c.Response.StatusCode = path == "/data/0.a.dat" && served.Count == 2 ? 500 : 200;
			byte[] body = path == "/data/pkg.dat" ? list : new byte[] { 42 };
			c.Response.OutputStream.Write(body, 0, body.Length);
		}, out url);
		try
		{
			DataLoader loader = (DataLoader)new GameObject("LoadingManager").AddComponent(typeof(DataLoader));
			loader.RELEASE = true;
			loader.Init(url);
			loader.StartCoroutine(loader.LoadPackages(true));
			RunUntil(() => served.Count == 3);
			EngineLoop.Run(2);
			loader.StartCoroutine(loader.RetrieveData("text"));
			RunUntil(() => !loader.securityLock);

			Assert.Equal(new[] { "/data/pkg.dat", "/data/0.a.dat", "/data/0.a.dat", "/data/0.a.dat" }, served);
			Assert.Equal(-1f, loader.downloadingProgress);
			Assert.Equal("hello", ((TextAsset)loader.LoadData("text")).text);
		}
		finally
		{
			server.Stop();
			Resources.folder = null;
		}
	}

	// Frames go on while the requests travel; a few seconds at most.
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 5000 && !done(); i++)
		{
			EngineLoop.Step();
			Thread.Sleep(1);
		}
	}
}

// A server on a free loopback port; answer replies to each request.
public static class Loopback
{
	public static HttpListener Serve(Action<HttpListenerContext> answer, out string url)
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		Task.Run(() =>
		{
			while (server.IsListening)
			{
				HttpListenerContext c = server.GetContext();
				answer(c);
				c.Response.Close();
			}
		});
		return server;
	}
}
