// Stand-in for Unity's platform services: Application.OpenURL, AndroidJavaClass (the Java side of the
// notification plug-in) and Social with its platform interfaces. All state is dropped on Host.Cleared.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public static class Application {
		public static string LastURL { get; private set; }

		static Application() {
			Host.Cleared += () => LastURL = null;
		}

		/// <summary>
		/// Unity opens the URL on the device; this stub only prints it and records it in LastURL.
		/// </summary>
		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL " + url);
			LastURL = url;
		}
	}

	public class AndroidJavaClass : IDisposable {
		public record Notification(int Id, long Delay, string Title, string Message);

		static readonly Dictionary<int, Notification> s_pending = new Dictionary<int, Notification>();
		public static IReadOnlyDictionary<int, Notification> Pending => s_pending;

		readonly string m_className;

		static AndroidJavaClass() {
			Host.Cleared += () => s_pending.Clear();
		}

		public AndroidJavaClass(string className) {
			m_className = className;
		}

		public void Dispose() { }

		/// <summary>
		/// Unity calls the named Java method; here no Java runs and only these two method names
		/// change Pending.
		/// </summary>
		public void CallStatic(string method, params object[] args) {
			Console.WriteLine(m_className + "." + method + "(" + string.Join(", ", args) + ")");
			if (method == "SetNotification") {
				int id = Convert.ToInt32(args[0]);
				s_pending[id] = new Notification(id, Convert.ToInt64(args[1]), (string)args[2], (string)args[3]);
			} else if (method == "CancelNotification") {
				s_pending.Remove(Convert.ToInt32(args[0]));
			}
		}
	}

	public static class Social {
		public static ISocialPlatform Active { get; set; } = new LocalPlatform();
		public static ILocalUser localUser => Active.localUser;

		static Social() {
			Host.Cleared += () => Active = new LocalPlatform();
		}

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string id, double progress, Action<bool> callback) { Active.ReportProgress(id, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

		// The platform before any other is activated: signs nobody in and drops reports.
		class LocalPlatform : ISocialPlatform, ILocalUser {
			public ILocalUser localUser => this;
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
			public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
			public void ReportProgress(string id, double progress, Action<bool> callback) { callback?.Invoke(false); }
			public void ShowAchievementsUI() { }
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string id, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}
