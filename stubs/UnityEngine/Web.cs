// Stand-in for UnityEngine's WWW and WWWForm: real HTTP requests made with HttpClient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Fields sent urlencoded, in the order they were added.
	/// </summary>
	public sealed class WWWForm
	{
		private StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0) fields.Append('&');
			fields.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
		}

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }
		public Hashtable headers { get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
	}

	/// <summary>
	/// The request runs in the background from the constructor on: a GET, or a POST when data is
	/// given, with the headers passed (Cookie, User-Agent, ...). isDone is false in the frame it
	/// started and true from the next on, the loop waiting there for the request's end, so runs
	/// repeat exactly; error is null on success and a message on failure or a non-2xx status. The
	/// texture is a blank placeholder; the asset bundle opens the bytes (see AssetBundle).
	/// </summary>
	public sealed class WWW : IDisposable
	{
		// Cookies go as the game sets them in its headers, not from a cookie store.
		private static HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });
		private Task request;
		private byte[] body = new byte[0];
		private string failure;
		private Dictionary<string, string> received = new Dictionary<string, string>();
		private int frame = EngineLoop.frameCount;
		private AssetBundle bundle;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			HttpRequestMessage message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				message.Content = new ByteArrayContent(postData);
				message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (DictionaryEntry h in headers)
				{
					if ((string)h.Key != "Content-Type") message.Headers.TryAddWithoutValidation((string)h.Key, h.Value.ToString());
					else if (message.Content != null) message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value.ToString());
				}
			}
			request = Task.Run(() => Send(message));
		}

		public string url { get; private set; }
		public bool isDone { get { if (EngineLoop.frameCount <= frame) return false; request.Wait(); return true; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public Dictionary<string, string> responseHeaders { get { return isDone ? received : new Dictionary<string, string>(); } }
		public AssetBundle assetBundle { get { if (bundle == null && isDone && failure == null) { bundle = new AssetBundle(body); bundle.name = url; } return bundle; } }
		public Texture2D texture { get { Texture2D t = new Texture2D(0, 0); t.name = url; return t; } }
		public Texture2D textureNonReadable { get { return texture; } }

		/// <summary>
		/// The package kept in Caching for that URL and version, else a GET of it, kept there once
		/// it has come.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			byte[] kept = Caching.Kept(url, version);
			if (kept != null) return new WWW(url, kept);
			WWW download = new WWW(url);
			download.request = download.request.ContinueWith(t => { if (download.failure == null) Caching.Keep(url, version, download.body); });
			return download;
		}

		private WWW(string url, byte[] kept)
		{
			this.url = url;
			body = kept;
			request = Task.CompletedTask;
		}

		// Nothing is held once the request has ended.
		public void Dispose() { }

		internal void Wait() { request.Wait(); }

		private async Task Send(HttpRequestMessage message)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(message))
				{
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
						received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
						received[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}
	}
}
