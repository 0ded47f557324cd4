/*
 * Signs the player in to the platform social service through Unity's Social API, then reports and
 * reads achievements and leaderboard scores against the ids held in AlneZoerviceModel's lists. A
 * DataUpdated(true) event fills those lists through AlneZoerviceModel.SetData and then starts a
 * login attempt. Each attempt adds one to a counter kept in the database, and the counter is
 * capped by AndroidMaxLoginRequests. A successful login raises UserLoginSucceeded, which comes
 * back here to load the player's online score and match it with the local high score. Score loads
 * wait in a shared queue and run one at a time under the isLoadingScore flag. Game over reports
 * the current score, and score updates unlock achievements.
 */
using UnityEngine.SocialPlatforms;
using System.Collections;
using AlneZo;
using System.Linq;
using UnityEngine;

public class AlneZoervice : Singleton<AlneZoervice>
{
    #region Login
    public static void AgainLoginGameService()
    {
        ManagedInit();
    }

    /// <summary>
    /// Runs ManagedInit after the given delay. It is a coroutine, so it needs an enabled instance
    /// to run it.
    /// </summary>
    IEnumerator CRAutoInit(float delay)
    {
        yield return new WaitForSeconds(delay);
        ManagedInit();
    }

    /// <summary>
    /// Starts a login only when the player is not signed in and the stored attempt counter is under
    /// the cap. With AndroidMaxLoginRequests = 5, stored counts 0 to 4 allow an attempt. Each one
    /// stores the count plus one, so after a stored 5 no more attempts are made until a successful
    /// login resets the counter.
    /// </summary>
    public static void ManagedInit()
    {
        if (IsInitialized() == false)
        {
            int countValue = AlneZo.DefaultValues.Int(DatabaseScript.GetDataWithoutKey(OthersData.StrAndroidLoginRequestsKey, string.Empty));

            // A cap of zero or less turns the limit off, so every call that finds the player
            // signed out makes another attempt.
            if (countValue < AlneZoerviceModel.AndroidMaxLoginRequests || AlneZoerviceModel.AndroidMaxLoginRequests <= 0)
            {
                countValue++;

                // The counter is saved before Init, so an attempt counts even if its
                // authentication callback never arrives.
                DatabaseScript.SetDataWithoutKey(OthersData.StrAndroidLoginRequestsKey, countValue + string.Empty, true);

                Init();
            }
        }
    }

    public static void Init()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            ProcessAuthentication(success);
        });
    }

    /// <summary>
    /// On success the counter is reset, so later logins are not blocked by earlier failures.
    /// UserLoginSucceeded reaches OnUserAuthenticated in this class, which loads the online score.
    /// </summary>
    private static void ProcessAuthentication(bool success)
    {
        if (success == true)
        {
            AlneZoerviceModel.SetUserAuthenticated();
            AlneZoerviceModel.SetUserLoginSucceeded();
            DatabaseScript.SetDataWithoutKey(OthersData.StrAndroidLoginRequestsKey, OthersData.StrAndroidLoginRequestsValue, true);
            Social.LoadAchievements(ProcessLoadedAchievements);
        }
        else
        {
            AlneZoerviceModel.SetUserLoginFailed();
        }
    }

    private static void ProcessLoadedAchievements(IAchievement[] achievements)
    {
    }

    /// <summary>
    /// The signed-in state comes only from Social.localUser.authenticated. No separate flag is
    /// kept, so every guard in this class follows the platform's own state.
    /// </summary>
    public static bool IsInitialized()
    {
        return Social.localUser.authenticated;
    }
    #endregion

    #region Load Score Functions
    /// <summary>
    /// Does nothing when the player is not signed in or the name is not in leaderboardList.
    /// Otherwise it queues a request with the platform's leaderboard id.
    /// </summary>
    public static void LoadLocalUserScore(string leaderboardName, System.Action<string, IScore> callback)
    {
        if (IsInitialized() == false)
        {
            return;
        }

        LeaderboardItem currentLeaderBoard = GetLeaderboardByName(leaderboardName);

        if (currentLeaderBoard == null)
        {
            return;
        }

        AlneZoerviceModel.LoadScoreRequest newLoadScoreRequest = new AlneZoerviceModel.LoadScoreRequest();

        newLoadScoreRequest.leaderboardName = currentLeaderBoard.Name;

        if (Application.platform == RuntimePlatform.Android)
        {
            newLoadScoreRequest.leaderboardId = currentLeaderBoard.Android_Id;
        }
        else
        {
            newLoadScoreRequest.leaderboardId = currentLeaderBoard.iOS_Id;
        }

        // Turns the array callback into a single score. Because loadLocalUserScore is true,
        // DoNextLoadScoreRequest passes a one-element array holding ldb.localUserScore, so
        // scores[0] is the local user's score.
        newLoadScoreRequest.callback = (ldbName, scores) =>
        {
            if (scores != null)
            {
                callback(ldbName, scores[0]);
            }
            else
            {
                callback(ldbName, null);
            }
        };

        newLoadScoreRequest.useLeaderboardDefault = false;
        newLoadScoreRequest.loadLocalUserScore = true;
        // The -1 values leave ldb.range unset, because the range is applied only when both values
        // are above zero.
        newLoadScoreRequest.fromRank = -1;
        newLoadScoreRequest.scoreCount = -1;
        newLoadScoreRequest.timeScope = TimeScope.AllTime;
        newLoadScoreRequest.userScope = UserScope.FriendsOnly;

        // If a load is already running, this request waits in the queue until that load's callback
        // calls DoNextLoadScoreRequest again.
        AlneZoerviceModel.loadScoreRequests.Add(newLoadScoreRequest);

        DoNextLoadScoreRequest();
    }

    /// <summary>
    /// Runs the queue one request at a time. The flag is cleared only inside the load callbacks, so
    /// the next request starts only after the current one has reported back.
    /// </summary>
    static void DoNextLoadScoreRequest()
    {
        if (AlneZoerviceModel.isLoadingScore)
        {
            return;
        }

        if (AlneZoerviceModel.loadScoreRequests.Count == 0)
        {
            return;
        }

        AlneZoerviceModel.isLoadingScore = true;

        AlneZoerviceModel.LoadScoreRequest request = AlneZoerviceModel.loadScoreRequests[0];

        // The head is removed before loading starts, so the call made from the callback picks up
        // the following request and not this one again.
        AlneZoerviceModel.loadScoreRequests.RemoveAt(0);

        ILeaderboard ldb = Social.CreateLeaderboard();

        ldb.id = request.leaderboardId;

        if (request.useLeaderboardDefault)
        {
            // Social.LoadScores by id uses the leaderboard's defaults and ignores the request's
            // timeScope, userScope and range.
            Social.LoadScores(ldb.id, (scores) =>
            {
                request.callback(request.leaderboardName, scores);
                AlneZoerviceModel.isLoadingScore = false;
                DoNextLoadScoreRequest();
            });
        }
        else
        {
            ldb.timeScope = request.timeScope;
            ldb.userScope = request.userScope;

            if (request.fromRank > 0 && request.scoreCount > 0)
            {
                // For example, fromRank 1 with scoreCount 10 asks for ranks 1 to 10.
                ldb.range = new Range(request.fromRank, request.scoreCount); // range should start from 1
            }

            // The success flag is not checked. The callback gets localUserScore or scores in
            // either case.
            ldb.LoadScores((success) =>
            {
                if (request.loadLocalUserScore)
                {
                    IScore[] scoresToSend = new IScore[1] { ldb.localUserScore };

                    request.callback(request.leaderboardName, scoresToSend);
                }
                else
                {
                    request.callback(request.leaderboardName, ldb.scores);
                }

                AlneZoerviceModel.isLoadingScore = false;
                DoNextLoadScoreRequest();
            });
        }
    }
    #endregion

    #region Mono Functions
    /// <summary>
    /// Subscribes to four static events. OnDisable removes the same four, so a disabled instance
    /// stops reacting to them.
    /// </summary>
    void OnEnable()
    {
        PhoenixAPIModel.DataUpdated += PhoenixAPIModel_DataUpdated;

        ScoreManager.ScoreUpdated += OnScoreUpdated;

        AlneZoerviceModel.UserLoginSucceeded += OnUserAuthenticated;

		GameManagerModel.GameStateChanged+=GameManagerModel_GameStateChanged;

    }

    void OnDisable()
    {
        PhoenixAPIModel.DataUpdated -= PhoenixAPIModel_DataUpdated;

        ScoreManager.ScoreUpdated -= OnScoreUpdated;

        AlneZoerviceModel.UserLoginSucceeded -= OnUserAuthenticated;

		GameManagerModel.GameStateChanged-=GameManagerModel_GameStateChanged;

    }

    /// <summary>
    /// Runs only when leaderboards are turned on. The loaded score goes to OnLeaderboardScoreLoaded
    /// for matching with the local high score.
    /// </summary>
    void OnUserAuthenticated()
    {
        if (AlneZoerviceModel.isLeaderBoard == true)
        {
            LoadLocalUserScore(AlneZoerviceModel.CurrentLeaderboard, OnLeaderboardScoreLoaded);
        }
    }

    void OnScoreUpdated(int score)
    {
        if (AlneZoerviceModel.isAchivement == false)
        {
            return;
        }

        UnlockAchievement(score);
    }
    #endregion

    /// <summary>
    /// At game over the current score goes to the current leaderboard. ReportScore drops it in the
    /// Windows editor or when the player is not signed in.
    /// </summary>
    void GameManagerModel_GameStateChanged (GameManagerModel.GameState state)
	{
		if(state==GameManagerModel.GameState.GameOver){
            UpdateLeaderBoardScore(ScoreManager.CurrentScore(),AlneZoerviceModel.CurrentLeaderboard);
		}
		
	}

    #region PhoenixAPI Database
    /// <summary>
    /// SetData itself calls AgainLoginGameService, so ManagedInit runs once right away and again
    /// from the coroutine. Each run that passes the cap check while the player is still signed out
    /// adds one to the stored counter.
    /// </summary>
    public void PhoenixAPIModel_DataUpdated(bool update)
    {
        if (update)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                return;
            }

            AlneZoerviceModel.SetData();

            StartCoroutine(CRAutoInit(0.0f));
        }
    }
    #endregion

    #region Achievement Functions
    /// <summary>
    /// When the player is not signed in, this makes a login attempt (still under the counter cap)
    /// and does not show the UI.
    /// </summary>
    public static void ShowAchievementsUI()
    {
        if (AlneZoervice.IsInitialized())
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            AlneZoervice.AgainLoginGameService();
        }
    }

    /// <summary>
    /// Needs an exact match. A score of 150 matches the entry with Score 150, but 149 or 151 match
    /// nothing. The first match wins and is reported as 100 percent complete.
    /// </summary>
    public static void UnlockAchievement(int score)
    {
        AchievementItem currentAchievement = null;

        foreach (var item in AlneZoerviceModel.achivementList)
        {
            var scoreValue = score;
            var itemScoreValue = item.Score;

            if (scoreValue == itemScoreValue)
            {
                currentAchievement = item;
                break;
            }

        }

        if (currentAchievement != null)
        {
            string achievemtId = string.Empty;

            if (Application.platform == RuntimePlatform.Android)
            {
                achievemtId = currentAchievement.Android_Id;
            }
            else
            {
                achievemtId = currentAchievement.iOS_Id;
            }

            AlneZoervice.DoReportAchievementProgress(achievemtId, 100);
        }
    }

    /// <summary>
    /// Returns without reporting when the player is not signed in or in the Windows editor. The
    /// result of ReportProgress is not used.
    /// </summary>
    static void DoReportAchievementProgress(string achievementId, double progress)
    {
        if (AlneZoervice.IsInitialized() == false)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        Social.ReportProgress(achievementId, progress, (success) =>
        {
        });
    }
    #endregion

    #region Leaderboard Functions
    public static void ShowLeaderboardUI()
    {
        if (AlneZoervice.IsInitialized())
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            AlneZoervice.AgainLoginGameService();
        }
    }

    /// <summary>
    /// Turns a leaderboard name into the platform's id. An unknown name reports nothing.
    /// </summary>
    private void UpdateLeaderBoardScore(long score, string leaderboardName)
    {
        LeaderboardItem currentLeaderBoard = AlneZoervice.GetLeaderboardByName(leaderboardName);
        if (currentLeaderBoard != null)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AlneZoervice.ReportScore(score, currentLeaderBoard.Android_Id);
            }
            else
            {
                AlneZoervice.ReportScore(score, currentLeaderBoard.iOS_Id);
            }
        }
    }

    /// <summary>
    /// Returns the first entry whose Name equals the given name exactly, or null when there is
    /// none.
    /// </summary>
    static LeaderboardItem GetLeaderboardByName(string leaderboardName)
    {
        var temp = AlneZoerviceModel.leaderboardList.Where(a => a.Name == leaderboardName).ToList<LeaderboardItem>();

        if (temp.Count > 0)
        {
            return temp.ToList<LeaderboardItem>().First();
        }

        return null;
    }

    public static void ReportScore(long score, string leaderboardId)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        if (AlneZoervice.IsInitialized() == false)
        {
            return;
        }

        Social.ReportScore(score, leaderboardId, (success) => { });
    }

    /// <summary>
    /// Matches the local and online high scores. Local 200 against online 150 reports 200. Local
    /// 100 against online 150 raises the local high score to 150. Equal values change nothing.
    /// </summary>
    void OnLeaderboardScoreLoaded(string ldbName, IScore score)
    {
        if (score == null)
        {
            return;
        }

        // The leaderboard uses an int for the score type, even though IScore.Value is a long
        int onlineScore = (int)score.value;

        int newWon = ScoreManager.CurrentHighScore();

        if (newWon > onlineScore)
        {
            UpdateLeaderBoardScore(newWon, AlneZoerviceModel.CurrentLeaderboard);
        }
        else if (newWon < onlineScore)
        {
            ScoreManager.Instance.UpdateHighScore(onlineScore);
        }
    }
    #endregion
}
