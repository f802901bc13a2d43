// Stand-in for the Play Games plug-in, a sign-in service: Activate makes it Social.Active; sign-in
// succeeds only when the setting PLAY_GAMES_ACCOUNT names the device's account; scores and achievements
// are kept in memory for the signed-in player, and a call made while nobody is signed in is refused. Like
// the service, it answers on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
	/// <summary>
	/// What the service keeps of one player: the best score on each leaderboard and achievements' progress
	/// </summary>
	public class PlayerData {
		public readonly Dictionary<string, long> scores = new Dictionary<string, long> ();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double> ();
	}
}

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		static readonly Dictionary<string, PlayerData> players = new Dictionary<string, PlayerData> ();

		/// <summary>
		/// The signed-in account, or null
		/// </summary>
		string account;

		/// <summary>
		/// Makes a new, signed-out platform Social.Active
		/// </summary>
		public static void Activate () { Social.Active = new PlayGamesPlatform (); }

		public ILocalUser localUser { get { return this; } }

		public bool authenticated { get { return account != null; } }

		public void Authenticate (Action<bool> callback) {
			Engine.Later (() => {
				var name = Environment.GetEnvironmentVariable ("PLAY_GAMES_ACCOUNT");
				if (account == null && !string.IsNullOrEmpty (name)) {
					account = name;
					if (!players.ContainsKey (name))
						players[name] = new PlayerData ();
				}
				callback (authenticated);
			});
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			var player = account;
			Engine.Later (() => {
				if (player != null)
					players[player].scores[board] = Math.Max (score, players[player].scores.GetValueOrDefault (board));
				callback (player != null);
			});
		}

		public void ReportProgress (string achievement, double progress, Action<bool> callback) {
			var player = account;
			Engine.Later (() => {
				if (player != null) {
					var achievements = players[player].achievements;
					if (progress >= 100 && achievements.GetValueOrDefault (achievement) < 100)
						Console.WriteLine ("achievement " + achievement + " unlocked");
					achievements[achievement] = Math.Max (progress, achievements.GetValueOrDefault (achievement));
				}
				callback (player != null);
			});
		}

		/// <summary>
		/// Prints the board, best first, or that nobody is signed in
		/// </summary>
		public void ShowLeaderboardUI (string board) {
			var player = account;
			Engine.Later (() => Console.WriteLine ("leaderboard " + board + ": " + (player == null ? "nobody is signed in"
				: string.Join (", ", players.Where (p => p.Value.scores.ContainsKey (board)).OrderByDescending (p => p.Value.scores[board])
					.Select (p => p.Key + " " + p.Value.scores[board])))));
		}
	}
}
