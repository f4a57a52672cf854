// Stand-in for the engine's WWW and WWWForm: the HTTP request is made when the WWW is made, so a
// coroutine that yields it goes on in the next frame. The setting GAME_HOST (e.g.
// http://127.0.0.1:5080) replaces every URL's scheme and host, so the game's fixed host names
// reach the server stand-in on this machine; unset, URLs go as written.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace UnityEngine {

	public class WWWForm {
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal List<(string name, byte[] data, string file)> files = new List<(string, byte[], string)>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { files.Add((fieldName, contents, fileName)); }

		internal HttpContent Content() {
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			MultipartFormDataContent m = new MultipartFormDataContent();
			foreach (var f in fields) m.Add(new StringContent(f.Value), f.Key);
			foreach (var f in files) m.Add(new ByteArrayContent(f.data), f.name, f.file);
			return m;
		}
	}

	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "";
		public string error = "";
		public byte[] bytes = new byte[0];

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			string host = Environment.GetEnvironmentVariable("GAME_HOST");
			if (!string.IsNullOrEmpty(host)) url = Regex.Replace(url, @"^[a-zA-Z]+://[^/]*", host.TrimEnd('/'));
			try {
				HttpResponseMessage r = form == null ? client.GetAsync(url).Result : client.PostAsync(url, form.Content()).Result;
				bytes = r.Content.ReadAsByteArrayAsync().Result;
				text = System.Text.Encoding.UTF8.GetString(bytes);
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				error = (e.InnerException ?? e).Message;
				if (error == "") error = "request failed";
			}
		}

		/// The downloaded PNG's size as a texture; a blank 8x8 one when the bytes are no PNG.
		public Texture2D texture {
			get { int[] s = Png.Size(bytes) ?? new int[] { 8, 8 }; return new Texture2D(s[0], s[1]); }
		}

		public void LoadImageIntoTexture(Texture2D tex) {
			int[] s = Png.Size(bytes);
			if (tex != null && s != null) { tex.width = s[0]; tex.height = s[1]; }
		}

		public void Dispose() { }
	}
}
