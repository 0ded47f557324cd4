using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine;

/// <summary>
/// All members are static, so this state is shared by every caller and does not depend on a scene
/// instance.
/// </summary>
public class AlneZoerviceModel : MonoBehaviour
{
    // complete list of achievements for the game. Build this list as you
    // create new achievement and  make it consistent with the structure
    // that Phoenix API returns.
    internal static List<AchievementItem> achivementList = new List<AchievementItem>();
    internal static List<LeaderboardItem> leaderboardList = new List<LeaderboardItem>();
    /// <summary>
    /// FIFO queue consumed by AlneZoervice.DoNextLoadScoreRequest. isLoadingScore stays true
    /// while the head request is in flight.
    /// </summary>
    internal static List<LoadScoreRequest> loadScoreRequests = new List<LoadScoreRequest>();

    // check whether the game has leader board or not
    // if the game does not have the leader board then
    // keep it to false if it has then true
    internal static bool isLeaderBoard = false;

    /// <summary>
    /// Must be true before SetData runs. Otherwise achivementList is never built and score updates
    /// unlock nothing.
    /// </summary>
    internal static bool isAchivement = false;

    // Name of the highscore leaderboard.
    internal static string CurrentLeaderboard = PGConst.Leaderboard_1;

    internal static bool IsGPGSDebug = true;

    // This holds the maximum number of login requests allowed.
    // It prevents the game service from sending login requests over and over
    // when the login keeps failing.
    // Set value to 0 to have no limits.
    internal static int AndroidMaxLoginRequests = 5;

    internal static bool isLoadingScore = false;

    [Serializable]
    public struct LoadScoreRequest
    {
        public bool useLeaderboardDefault;
        public bool loadLocalUserScore;
        public string leaderboardName;
        public string leaderboardId;
        public int fromRank;
        public int scoreCount;
        public TimeScope timeScope;
        public UserScope userScope;
        public Action<string, IScore[]> callback;
    }

    #region Login Events
    public static event Action UserLoginSucceeded;
    public static event Action UserLoginFailed;

    // this is needed for start scene.
    // To support both login at the moment
    [Obsolete("This event is obsolete since version 1.0.2; use the UserLoginSucceeded event instead.", false)]
    public static event Action UserAuthenticated;
    #endregion

    #region Set Local API
    /// <summary>
    /// Builds the lookup lists before starting sign-in, so score and name lookups work once login
    /// succeeds.
    /// </summary>
    public static void SetData()
    {
        AddAchievement();
        AddLeaderboard();
		AlneZoervice.AgainLoginGameService();
	}

    static void AddAchievement()
    {
        if (isAchivement == true)
        {
            // The list is replaced rather than appended to, so repeated SetData calls never
            // duplicate entries.
            achivementList = new List<AchievementItem>();

            // Good
            achivementList.Add(
                   new AchievementItem
                   {
                       Score = 150,
                       Index = 0,
                       Name = MyStrings.Score150_achievementKey_1,
                       Android_Id = string.Empty,
                       iOS_Id = string.Empty
                   }
               );
        }
    }

    static void AddLeaderboard()
    {
        if (isLeaderBoard == true)
        {
            leaderboardList = new List<LeaderboardItem>();

            // Break The Highscore
            leaderboardList.Add(
                 new LeaderboardItem
                 {
                     Index = 0,
                     Name = PGConst.Leaderboard_1,
                     Android_Id = string.Empty,
                     iOS_Id = string.Empty
                 }
                );
        }
    }
    #endregion

    /// <summary>
    /// Must match a LeaderboardItem.Name. Otherwise loads and reports that look it up by name do
    /// nothing.
    /// </summary>
    public static void SetCurrentLeaderBoard(string _name)
    {
        CurrentLeaderboard = _name;
    }

    /// <summary>
    /// The null check is required because invoking an event with no subscribers throws a
    /// NullReferenceException.
    /// </summary>
    public static void SetUserLoginSucceeded()
    {
        if (UserLoginSucceeded != null)
        {
            UserLoginSucceeded();
        }
    }

    public static void SetUserLoginFailed()
    {
        if (UserLoginFailed != null)
        {
            UserLoginFailed();
        }
    }

    // this is needed for start scene
    public static void SetUserAuthenticated()
    {
        if (UserAuthenticated != null)
        {
            UserAuthenticated();
        }
    }
}
