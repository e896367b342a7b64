// Stand-in for Unity 4's WWW and WWWForm: an HTTP request on a background thread to the host GameHosts allows.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		volatile bool _done;
		string _error;
		byte[] _bytes = new byte[0];

		public string url { get; private set; }

		public WWW(string url) : this(url, (WWWForm)null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string real = GameHosts.MapUrl(url);
			// Only URLs that GameHosts.MapUrl maps are fetched, and any other URL fails at once
			// with a resolve error; progress jumps from 0 straight to 1.
			if (real == null)
			{
				_error = "Could not resolve host: " + url;
				_done = true;
				return;
			}
			Task.Run(() => Fetch(real, form));
		}

		void Fetch(string real, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? client.GetAsync(real).Result : client.PostAsync(real, new FormUrlEncodedContent(form.fields)).Result;
				_bytes = r.Content.ReadAsByteArrayAsync().Result;
				if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				_error = e.GetBaseException().Message;
			}
			_done = true;
		}

		public bool isDone { get { return _done; } }
		public float progress { get { return _done ? 1f : 0f; } }
		public string error { get { return _done ? _error : null; } }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { return _done ? System.Text.Encoding.UTF8.GetString(_bytes) : ""; } }
		public Texture2D texture { get { return new Texture2D(); } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public void Dispose() { }
	}
}
