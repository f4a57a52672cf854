// Stand-ins for the engine's ad service (UnityEngine.Advertisements) and crash reporting
// (UnityEngine.CrashLog): plain stand-ins that print what they are asked to do.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady() { return true; }
		public static bool IsReady(string zoneId) { return true; }
		public static void Show() { Show(null, null); }
		/// Prints what it shows and reports that it was watched to the end.
		public static void Show(string zoneId, ShowOptions options = null) {
			Debug.Log("Advertisement.Show " + (zoneId ?? "default"));
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.CrashLog {

	public static class CrashReporting {
		public static void Init(string appId, string version, string userId) {
			Debug.Log("CrashReporting.Init " + version + " " + userId);
		}
	}
}
