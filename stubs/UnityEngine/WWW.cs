// Stand-in for Unity's WWW and WWWForm: a real HTTP request through one shared HttpClient, run in the background; asking isDone waits at most a frame's real time.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly object s_lock = new object();
		private static HttpClient s_client;

		private Task m_task;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			m_task = Task.Run(() => Send(url, form));
		}

		/// <summary>
		/// Blocks the caller for up to 33 ms while the request runs, where Unity's isDone returns
		/// at once.
		/// </summary>
		public bool isDone { get { return m_task.Wait(33); } }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		private static HttpClient Client
		{
			get
			{
				lock (s_lock)
				{
					if (s_client == null)
						s_client = new HttpClient();
					return s_client;
				}
			}
		}

		private async Task Send(string url, WWWForm form)
		{
			try
			{
				HttpClient client = Client;
				using (HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, form.content))
				{
					bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		internal static void Reset()
		{
			lock (s_lock)
				s_client = null;
		}
	}

	public class WWWForm
	{
		internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

		public void AddField(string fieldName, string value)
		{
			Add(new StringContent(value ?? string.Empty), fieldName, null);
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			ByteArrayContent part = new ByteArrayContent(contents);
			part.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
			Add(part, fieldName, fileName);
		}

		private void Add(HttpContent part, string fieldName, string fileName)
		{
			ContentDispositionHeaderValue disposition = new ContentDispositionHeaderValue("form-data");
			disposition.Name = "\"" + fieldName + "\"";
			if (fileName != null)
				disposition.FileName = "\"" + fileName + "\"";
			part.Headers.ContentDisposition = disposition;
			content.Add(part);
		}
	}
}
