// Stand-in for the social SDK's log-in service (Facebook.Unity): a plain stand-in. It logs in as
// the account of account.json beside it (a user, friends who play and friends who don't) and
// answers the Graph paths that iniFB asks for from that file; a photo post prints what it posts
// and answers with an id; an app request answers with the ids it was sent to; a payment answers
// unpaid. Before FB.Init and a log-in of this start, these answer an error, as the SDK does.
// Answers come in the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook.Unity {

	public enum HttpMethod { GET, POST }

	public interface IResult {
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IAppRequestResult : IResult { IEnumerable<string> To { get; } }
	public interface IPayResult : IResult { }

	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public delegate void InitDelegate();

	class Result : ILoginResult, IGraphResult, IAppRequestResult, IPayResult {
		public string Error { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public IEnumerable<string> To { get; set; }
	}

	public static class FB {
		static JsonObject account;
		static int ids;
		/// The start (Engine.starts) in which Init ran and in which a log-in succeeded.
		static int initStart = -1, loginStart = -1;
		/// Set only by a test's own call: the next log-in is cancelled.
		public static bool nextLoginCancelled;

		static JsonObject Account {
			get {
				if (account == null) account = (JsonObject)JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stubs", "Facebook", "account.json")));
				return account;
			}
		}

		static void Answer<T>(FacebookDelegate<T> callback, Result r) where T : IResult {
			Engine.Later(() => callback((T)(IResult)r));
		}

		public static void Init(InitDelegate onInitComplete) { initStart = Engine.starts; Engine.Later(() => onInitComplete()); }

		static bool LoggedIn { get { return loginStart == Engine.starts; } }
		static readonly Result notLoggedIn = new Result { Error = "not logged in", RawResult = "{}" };

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			bool cancelled = nextLoginCancelled;
			nextLoginCancelled = false;
			if (!cancelled && initStart == Engine.starts) loginStart = Engine.starts;
			Debug.Log("FB log-in " + (cancelled ? "cancelled" : "as " + Account["me"]["name"]));
			Answer(callback, cancelled ? new Result { Cancelled = true, RawResult = "{\"cancelled\":true}" } : new Result { RawResult = "{\"user_id\":\"" + Account["me"]["id"] + "\"}" });
		}

		/// me, me/friends (friends who play), me/invitable_friends (friends who don't), and a photo
		/// post to me/photos.
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData = null) {
			string path = query.Split('?')[0].Trim('/');
			if (!LoggedIn) { Answer(callback, notLoggedIn); return; }
			JsonNode answer = null;
			if (path == "me") answer = Account["me"].DeepClone();
			else if (path == "me/friends" || path == "me/invitable_friends") answer = new JsonObject { ["data"] = Account[path.Substring(3)].DeepClone() };
			else if (path == "me/photos" && method == HttpMethod.POST) {
				string message = formData == null ? "" : formData.fields.Where(f => f.Key == "message").Select(f => f.Value).FirstOrDefault();
				Debug.Log("FB photo post: " + message);
				answer = new JsonObject { ["id"] = "photo-" + (++ids) };
			}
			Answer(callback, answer == null ? new Result { Error = "unknown path " + path, RawResult = "{}" } : new Result { RawResult = answer.ToJsonString() });
		}

		/// Sent to the given ids; with none, to the friends who don't play, as the friend selector
		/// offers them.
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback) {
			if (!LoggedIn) { Answer(callback, notLoggedIn); return; }
			List<string> sent = to != null ? to.ToList() : ((JsonArray)Account["invitable_friends"]).Select(f => (string)f["id"]).ToList();
			Debug.Log("FB app request to " + string.Join(",", sent) + ": " + message);
			Answer(callback, new Result { To = sent, RawResult = "{\"request\":\"req-" + (++ids) + "\"}" });
		}

		public static class Canvas {
			/// A payment always answers unpaid.
			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, FacebookDelegate<IPayResult> callback = null) {
				if (!LoggedIn) { Answer(callback, notLoggedIn); return; }
				Debug.Log("FB payment " + product + ": not paid");
				Answer(callback, new Result { Error = "payment not completed", RawResult = "{\"error_code\":1383010}" });
			}
		}
	}
}
