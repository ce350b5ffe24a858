// Stand-in for the Google Play Games plug-in: a sign-in service where the local player signs in,
// and the scores and achievement progress sent to it are kept and printed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {

		public static PlayGamesPlatform Instance { get; private set; }

		readonly List<(string board, long score)> m_scores = new List<(string board, long score)>();
		readonly Dictionary<string, double> m_progress = new Dictionary<string, double>();
		public IReadOnlyList<(string board, long score)> Scores => m_scores;
		public IReadOnlyDictionary<string, double> Progress => m_progress;

		static PlayGamesPlatform() {
			Host.Cleared += () => Instance = null;
		}

		public static PlayGamesPlatform Activate() {
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;

		/// <summary>
		/// Calls back true at once with no sign-in step, unlike the plug-in, which signs in through
		/// Google Play Games services and can report failure.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			Console.WriteLine("PlayGames: signed in");
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			m_scores.Add((board, score));
			Console.WriteLine("PlayGames: score " + score + " to " + board);
			callback?.Invoke(true);
		}

		public void ReportProgress(string id, double progress, Action<bool> callback) {
			m_progress[id] = progress;
			Console.WriteLine("PlayGames: achievement " + id + " " + progress);
			callback?.Invoke(true);
		}

		/// <summary>
		/// Prints the stored scores instead of opening the plug-in's leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI(string id) {
			var shown = m_scores.Where(s => string.IsNullOrEmpty(id) || s.board == id).Select(s => s.board + " " + s.score);
			Console.WriteLine("PlayGames: leaderboard " + id + ": " + string.Join(", ", shown));
		}

		public void ShowAchievementsUI() {
			Console.WriteLine("PlayGames: achievements: " + string.Join(", ", m_progress.Select(p => p.Key + " " + p.Value)));
		}
	}
}
