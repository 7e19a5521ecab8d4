/*
 * A plain stand-in for the Unity engine: WWW over HttpClient. A GET for a URL, or a POST of a
 * WWWForm, starts at once; isDone turns true when the answer is in, and a coroutine that yields
 * the WWW resumes then. Dispose cancels a request still under way.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient();
		readonly string url;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		string body = string.Empty, failure;
		AudioClip clip;

		public WWW(string url) : this(url, (Func<CancellationToken, Task<HttpResponseMessage>>)(t => client.GetAsync(url, t))) { }

		public WWW(string url, WWWForm form) : this(url, t => client.PostAsync(url, new FormUrlEncodedContent(form.fields), t)) { }

		WWW(string url, Func<CancellationToken, Task<HttpResponseMessage>> request) {
			this.url = url;
			Task.Run(async () => {
				try {
					HttpResponseMessage answer = await request(cancel.Token);
					body = await answer.Content.ReadAsStringAsync(cancel.Token);
					if (!answer.IsSuccessStatusCode) failure = (int)answer.StatusCode + " " + answer.ReasonPhrase;
				} catch (Exception e) {
					failure = e.Message;
				} finally {
					done = true;
				}
			});
		}

		public bool isDone { get { return done; } }

		public string text { get { return done ? body : string.Empty; } }

		public string error { get { return done ? failure : null; } }

		/// <summary>A clip named after the URL, ready to play once the download is done.</summary>
		public AudioClip audioClip {
			get {
				if (clip == null) clip = new AudioClip(url.Substring(url.LastIndexOf('/') + 1), 0) { ready = () => done && failure == null };
				return clip;
			}
		}

		public void Dispose() { cancel.Cancel(); }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
