// Stand-in for the game engine (UnityEngine): WWW downloads of file:// URLs, plain paths and http(s) via HttpClient.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Fetches the URL at once in the constructor (the game busy-waits on isDone), so it is done
	/// when constructed; error is null on success, else a message (missing file, status not 2xx).
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly byte[] m_Bytes = new byte[0];

		public string url { get; }
		public bool isDone { get; }
		public string error { get; }
		public byte[] bytes => m_Bytes;
		public string text => Encoding.UTF8.GetString(m_Bytes);
		public override bool keepWaiting => !isDone;

		public WWW(string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				{
					using (HttpResponseMessage response = s_Client.GetAsync(url).GetAwaiter().GetResult())
					{
						m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
						if (!response.IsSuccessStatusCode)
						{
							error = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
				else
				{
					string path = url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
					if (File.Exists(path))
					{
						m_Bytes = File.ReadAllBytes(path);
					}
					else
					{
						error = "Couldn't open file " + path;
					}
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is IOException || e is UriFormatException || e is UnauthorizedAccessException || e is InvalidOperationException || e is OperationCanceledException)
			{
				error = e.Message;
			}
			isDone = true;
		}

		public void Dispose()
		{
		}
	}
}
