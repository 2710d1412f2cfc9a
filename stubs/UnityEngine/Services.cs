// Stand-in for Unity's engine (not Unity's code): time, saved settings, log, links, the social API
// and the inspector attributes, which do nothing here.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

    public static class Time {

        /// <summary>
        /// Scaled seconds of the running frame; inside FixedUpdate, the fixed step.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float fixedDeltaTime = 0.02f;

        public static float timeScale = 1f;
    }

    /// <summary>
    /// Kept in memory for the whole process, across scenes.
    /// </summary>
    public static class PlayerPrefs {

        private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();

        public static int GetInt(string key) => _ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) {
            _ints[key] = value;
        }

        public static void DeleteAll() {
            _ints.Clear();
        }
    }

    public static class Application {

        /// <summary>
        /// No browser here: prints the address.
        /// </summary>
        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Debug {

        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Forwards to the active social platform, which PlayGamesPlatform.Activate sets.
    /// </summary>
    public static class Social {

        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ShowAchievementsUI() {
            Active.ShowAchievementsUI();
        }

        public static void ShowLeaderboardUI() {
            Active.ShowLeaderboardUI();
        }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }

    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) {
        }
    }

    public class SpaceAttribute : Attribute {
        public SpaceAttribute(float height) {
        }
    }
}
