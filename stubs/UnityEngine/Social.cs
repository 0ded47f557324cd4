// Stand-in for the Unity engine's Social API and the sign-in service behind it (UnityEngine.Social,
// UnityEngine.SocialPlatforms). Not rebuilt: sign-in succeeds on a later frame as a local player,
// and reported scores and achievement progress are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Best score per leaderboard id, as the service holds it.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        /// <summary>Progress per achievement id.</summary>
        public static readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
        static LocalUser user = new LocalUser();
        static Social() { Engine.ResetHooks += () => user = new LocalUser(); }

        public static ILocalUser localUser { get { return user; } }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            Engine.Later(() => callback(Achievements.Select(a => (IAchievement)new Achievement(a.Key, a.Value)).ToArray()));
        }

        public static void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            Achievements[achievementId] = progress;
            Console.WriteLine("[social] achievement " + achievementId + " progress " + progress);
            Engine.Later(() => callback(true));
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Scores.TryGetValue(board, out long best) || score > best) Scores[board] = score;
            Console.WriteLine("[social] score " + score + " reported to leaderboard " + board);
            Engine.Later(() => callback(true));
        }

        /// <summary>
        /// Unity opens the platform's achievements or leaderboard screen; these only write a line
        /// to the console.
        /// </summary>
        public static void ShowAchievementsUI() { Console.WriteLine("[social] achievements shown"); }
        public static void ShowLeaderboardUI() { Console.WriteLine("[social] leaderboard shown"); }
        public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }

        /// <summary>
        /// Unity loads the leaderboard's scores from the platform; here the answer holds at most
        /// the one best score stored for that id.
        /// </summary>
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            Engine.Later(() => callback(Scores.TryGetValue(leaderboardID, out long s) ? new IScore[] { new Score(leaderboardID, s) } : new IScore[0]));
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }
            public void Authenticate(Action<bool> callback)
            {
                Engine.Later(() =>
                {
                    authenticated = true;
                    Console.WriteLine("[social] signed in as the local player");
                    callback(true);
                });
            }
        }

        class Achievement : IAchievement
        {
            public Achievement(string id, double progress) { this.id = id; percentCompleted = progress; }
            public string id { get; set; }
            public double percentCompleted { get; set; }
        }

        class Score : IScore
        {
            public Score(string board, long value) { leaderboardID = board; this.value = value; }
            public string leaderboardID { get; set; }
            public long value { get; set; }
        }

        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public UserScope userScope { get; set; }
            public TimeScope timeScope { get; set; }
            public SocialPlatforms.Range range { get; set; }
            public IScore localUserScore { get; private set; }
            public IScore[] scores { get; private set; } = new IScore[0];
            /// <summary>
            /// userScope, timeScope and range are not read, unlike Unity; the result is only the
            /// stored best score, or none with false.
            /// </summary>
            public void LoadScores(Action<bool> callback)
            {
                Engine.Later(() =>
                {
                    bool found = id != null && Scores.TryGetValue(id, out long s);
                    localUserScore = found ? new Score(id, Scores[id]) : null;
                    scores = found ? new[] { localUserScore } : new IScore[0];
                    callback(found);
                });
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { Today, Week, AllTime }
    public enum UserScope { Global, FriendsOnly }

    public struct Range
    {
        public int from, count;
        public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }

    public interface IScore
    {
        string leaderboardID { get; set; }
        long value { get; set; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        UserScope userScope { get; set; }
        TimeScope timeScope { get; set; }
        Range range { get; set; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }
}
