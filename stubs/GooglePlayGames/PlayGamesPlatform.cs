// Stand-in for the Google Play Games sign-in service (not its code): signs in a local player,
// keeps scores and achievement progress in memory, and prints what its screens would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

    public class PlayGamesPlatform : ISocialPlatform {

        /// <summary>
        /// Stand-in setting: false makes every sign-in fail, as with no connection.
        /// </summary>
        public static bool connected = true;

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>
        /// Best score by leaderboard.
        /// </summary>
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        /// <summary>
        /// Progress by achievement, 100 when unlocked.
        /// </summary>
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        private readonly LocalUser _user = new LocalUser();
        private string _defaultBoard;

        public static PlayGamesPlatform Activate() {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => _user;

        public void ReportScore(long score, string board, Action<bool> callback) {
            if (!scores.TryGetValue(board, out long best) || score > best) {
                scores[board] = score;
            }
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            this.progress[achievementID] = progress;
            callback(true);
        }

        public void SetDefaultLeaderboardForUI(string board) {
            _defaultBoard = board;
        }

        public void ShowLeaderboardUI() {
            scores.TryGetValue(_defaultBoard ?? "", out long best);
            Console.WriteLine("Leaderboard " + _defaultBoard + ": best score " + best);
        }

        public void ShowAchievementsUI() {
            Console.WriteLine("Achievements: " + string.Join(", ", progress.Where(p => p.Value >= 100).Select(p => p.Key)));
        }

        class LocalUser : ILocalUser {

            public string userName => "Local Player";

            public string id => "local";

            public bool underage => false;

            public void Authenticate(Action<bool> callback) {
                callback(connected);
            }
        }
    }
}
