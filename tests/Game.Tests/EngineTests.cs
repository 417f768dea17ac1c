using System;
using System.Net;
using System.Net.Sockets;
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
