/*
 * Checks NetManager.Send against a loopback HTTP server that records each request's method, path,
 * body, content type, user agent and cookie. The server replies with an 18-byte header and a
 * session cookie. The first Send must keep PHPSESSID on NetManager and in PlayerPrefs, and the
 * second must send it back as a Cookie header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using UnityEngine;
using Xunit;

public class NetManagerSendTests
{
	[Fact]
	public void SendPostsTheFormAndTakesTheSessionCookie()
	{
		BinaryLoader.Clean();
		List<string> seen = new List<string>();
		string url;
		HttpListener server = Loopback.Serve(c =>
		{
			string body = new StreamReader(c.Request.InputStream).ReadToEnd();
			lock (seen) seen.Add(c.Request.HttpMethod + " " + c.Request.Url.AbsolutePath + " " + body + " | " + c.Request.ContentType + " | " + c.Request.UserAgent + " | " + c.Request.Headers["Cookie"]);
			// The reply header: no maintenance, no error, server time, no presents or requests,
			// no flags, no package update.
			byte[] reply = new byte[18];
			// Only bytes 2 to 5 carry a value, the server time as a 32-bit integer; all other
			// header bytes stay zero.
			BitConverter.GetBytes(1500000000).CopyTo(reply, 2);
			c.Response.Headers.Add("Set-Cookie", "PHPSESSID=abc123; path=/; HttpOnly");
			c.Response.OutputStream.Write(reply, 0, reply.Length);
		}, out url);
		try
		{
			Program.Start(url);
			NetManager net = Singleton<NetManager>.Instance;
			// Program.Start can send requests of its own, so clearing the list here makes seen[0]
			// the form this test sends.
			lock (seen) seen.Clear();

			WWWForm form = new WWWForm();
			form.AddField("name", "Taro");
			net.StartCoroutine(net.Send("app/register", form, string.Empty));
			EngineLoop.Run(2);

			Assert.True(NetManager.success);
			Assert.Equal("abc123", net.PHPSESSID);
			Assert.Equal("abc123", PlayerPrefs.GetString("PHPSESSID"));
			Assert.StartsWith("POST /app/register name=Taro&appver=1.0.0&keychk= | application/x-www-form-urlencoded | ", seen[0]);
			Assert.Contains("Unity (Version:1.0.0", seen[0]);
			// Ending in the separator means the first request carried no cookie.
			Assert.EndsWith(" | ", seen[0]);

			// The next request carries the session.
			net.StartCoroutine(net.Send("app/init", new WWWForm(), string.Empty));
			EngineLoop.Run(2);
			Assert.EndsWith(" | PHPSESSID=abc123", seen[1]);
		}
		finally
		{
			server.Stop();
		}
	}
}
