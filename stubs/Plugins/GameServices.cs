// Stand-in for VoxelBusters Native Plugins' GameServices (local user, leaderboards, achievements):
// sign-in to a local user, reports recorded in public lists, UI requests logged and recorded.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardTimeScope
    {
        ALL_TIME
    }

    public class Achievement
    {
        public string GlobalIdentifier { get; set; }
        public bool Completed { get; set; }
    }

    public class LocalUser
    {
        public bool IsAuthenticated { get; set; }
        public string Name { get; set; } = "Local Player";

        /// <summary>
        /// Sign-in always succeeds at once here, with no platform prompt; the real local user signs
        /// in through the platform's game service, which can fail or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool, string> _onCompletion)
        {
            IsAuthenticated = true;
            _onCompletion(true, null);
        }

        public void SignOut(Action<bool, string> _onCompletion)
        {
            IsAuthenticated = false;
            _onCompletion(true, null);
        }
    }

    public class GameServices
    {
        // Test hooks: IsAvailable() answers Available; the reports and the UI requests are read back.
        public bool Available = true;
        public List<(string GlobalID, long Score)> ReportedScores = new List<(string GlobalID, long Score)>();
        public List<(string GlobalID, double Percent)> ReportedProgress = new List<(string GlobalID, double Percent)>();
        public List<string> ShownUI = new List<string>();

        public LocalUser LocalUser { get; } = new LocalUser();

        public bool IsAvailable()
        {
            return Available;
        }

        public void ReportScoreWithGlobalID(string _globalID, long _score, Action<bool, string> _onCompletion)
        {
            ReportedScores.Add((_globalID, _score));
            _onCompletion(true, null);
        }

        public void ReportProgressWithGlobalID(string _globalID, double _percentage, Action<bool, string> _onCompletion)
        {
            ReportedProgress.Add((_globalID, _percentage));
            _onCompletion(true, null);
        }

        /// <summary>
        /// Rebuilt from this session's reports rather than loaded from the platform: each id keeps
        /// its highest reported percent and is completed at 100 or more, so reports of 40 then 100
        /// for one id give one completed achievement.
        /// </summary>
        public void LoadAchievements(Action<Achievement[], string> _onCompletion)
        {
            Dictionary<string, double> progress = new Dictionary<string, double>();
            foreach (var report in ReportedProgress)
            {
                double percent;
                progress.TryGetValue(report.GlobalID, out percent);
                progress[report.GlobalID] = Math.Max(percent, report.Percent);
            }

            List<Achievement> achievements = new List<Achievement>();
            foreach (var pair in progress)
            {
                achievements.Add(new Achievement { GlobalIdentifier = pair.Key, Completed = pair.Value >= 100d });
            }
            _onCompletion(achievements.ToArray(), null);
        }

        public void ShowAchievementsUI(Action<string> _onCompletion)
        {
            Debug.Log("GameServices: achievements UI shown");
            ShownUI.Add("Achievements");
            _onCompletion(null);
        }

        public void ShowLeaderboardUIWithGlobalID(string _globalID, eLeaderboardTimeScope _timeScope, Action<string> _onCompletion)
        {
            Debug.Log("GameServices: leaderboard UI shown: " + _globalID);
            ShownUI.Add("Leaderboard:" + _globalID);
            _onCompletion(null);
        }
    }
}
