/*
 * Drives the game through a GameHost to check its platform-facing features: native request popups,
 * rating, social links, sharing, sign-in and leaderboard sync, local reminders, the promoted app's
 * storage file, version prompts and cross promotion. Each test starts a host through Play.Start,
 * either offline or with settings JSON built by Play.Store, whose second argument adds top-level
 * sections beside store_details. Results are read from Application.OpenedUrls and QuitRequested,
 * Device.Calls and InstalledPackages, Social scores and achievements,
 * NotificationManager.Scheduled, and the text the "state" command prints. Tests that add to
 * Device.InstalledPackages clear it in finally, so a failure leaves no package listed for later
 * tests.
 */
using System;
using System.IO;
using System.Linq;
using AlneZo;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class PlatformTests
{
    [Fact]
    public void EveryPopupShowsItsConditionsTextAndInformsWhenThereIsNothingToDo()
    {
        using (var host = Play.Start(offline: true))
        {
            // The count of opened URLs is taken before the loop, so the end of the test can show
            // that no popup, not even the Internet one confirmed with OK, opened a link.
            int urls = Application.OpenedUrls.Count;
            foreach (PhoenixPopupModel.BtnCondition c in Enum.GetValues(typeof(PhoenixPopupModel.BtnCondition)))
            {
                // Every other BtnCondition value is raised through NativeRequest and must open
                // PopupPanel with the model's Title. The Cancel check keeps the next iteration
                // from seeing the previous popup.
                if (c == PhoenixPopupModel.BtnCondition.None) continue;
                MobileNativeRequest.NativeRequest(c);
                Assert.Contains("panel PopupPanel", host.Run("state"));
                Assert.Equal(PhoenixPopupModel.Title, Play.Text("PopupPanel/Title"));
                host.Run("click PhoenixPopup.CancelButton");
                Assert.DoesNotContain("PopupPanel", host.Run("state"));
            }
            // The Internet popup is raised again and accepted; OK must neither request quitting
            // nor open a URL, which is the nothing-to-do case in the test name.
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Internet);
            host.Run("click PhoenixPopup.OkButton");
            Assert.False(Application.QuitRequested);
            Assert.Equal(urls, Application.OpenedUrls.Count);
        }
    }

    [Fact]
    public void RateUsOpensTheStorePageAndRemembersTheRatedVersion()
    {
        using (var host = Play.Start(offline: true))
        {
            // Run clicks RateUs and then OK, in that order. The last URL must be StringTable.垫
            // joined with the app identifier, and the database must hold the current version under
            // KRateUsVersion.
            host.Run("click HomeScript.RateUs", "click PhoenixPopup.OkButton");
            Assert.Equal(StringTable.垫 + Application.identifier, Application.OpenedUrls.Last());
            Assert.Equal(Application.version, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion));
        }
    }

    [Fact]
    public void TheCompulsoryRatingStopsARoundOnceItsTimeHasPassedOnline()
    {
        // An empty first argument keeps the default seven packs. rating_details is appended as a
        // top-level section with CompulsorySec set to 60.
        using (var host = Play.Start(Play.Store("", ",\"rating_details\":{\"Android\":{\"CompulsorySec\":\"60\"}}")))
        {
            // The first start reaches Playing normally. The round is then left through Pause and
            // Home, so the second start goes down the same path.
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked");
            Assert.Equal(GameManagerModel.GameState.Playing, GameManagerModel._gameState);
            host.Run("click PlayingScirpt.PauseButton", "click PauseScript.HomeButton");

            // Setting the stored install time two minutes back puts it 120 seconds ago, past the
            // 60 second CompulsorySec. The next start must then stop at the Rate Us popup instead
            // of reaching Playing.
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.AddMinutes(-2).Ticks.ToString());
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked");
            Assert.NotEqual(GameManagerModel.GameState.Playing, GameManagerModel._gameState);
            Assert.Contains("Title=Rate Us", host.Run("state"));
            // After OK on the rating popup, the same start button reaches Playing.
            host.Run("click PhoenixPopup.OkButton", "click UImanager.startButtonClicked");
            Assert.Equal(GameManagerModel.GameState.Playing, GameManagerModel._gameState);
        }
    }

    [Fact]
    public void FacebookOpensTheAppWhenInstalledElseThePageAndMoreGamesTheHomePage()
    {
        // GameInfo holds one page link at the top level, and the share message, app link and home
        // page under Android.
        using (var host = Play.Start(Play.Store("", ",\"GameInfo\":{\"FbPageLink\":\"https://fb.example/alnezo\",\"Android\":{\"ShareMessage\":\"Beat me!\",\"FbAppLink\":\"fb://page/42\",\"HomePage\":\"https://alnezo.example/games\"}}")))
        {
            // With no packages listed as installed, the Facebook button opens the page link.
            host.Run("click HomeScript.Facebook");
            Assert.Equal("https://fb.example/alnezo", Application.OpenedUrls.Last());
            // Listing that app's package as installed switches the same button to the app link.
            // The finally clears the list even if the click throws.
            Device.InstalledPackages.Add("com.facebook.katana");
            try { host.Run("click HomeScript.Facebook"); }
            finally { Device.InstalledPackages.Clear(); }
            Assert.Equal("fb://page/42", Application.OpenedUrls.Last());
            // MoreGames asks for confirmation first; only after OK is the Android HomePage opened.
            host.Run("click HomeScript.MoreGames", "click PhoenixPopup.OkButton");
            Assert.Equal("https://alnezo.example/games", Application.OpenedUrls.Last());
        }
    }

    [Fact]
    public void SharingSendsTheMessageAndTheGameOverScreenshot()
    {
        // FbPageLink is empty here; this test only needs the share message.
        using (var host = Play.Start(Play.Store("", ",\"GameInfo\":{\"FbPageLink\":\"\",\"Android\":{\"ShareMessage\":\"Beat my score!\"}}")))
        {
            // Calls is cleared before each share, so the assertions see only the calls made by
            // that share.
            Device.Calls.Clear();
            host.Run("click HomeScript.ShareGame");
            Assert.Contains(Device.Calls, c => c.Contains("Beat my score!"));

            // The chain starts a round, opens the revive screen and declines it. It then runs 70
            // frames so the round reaches the screen where ShareUIController.Share is clicked.
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1", "click ReviveScript.ShowReviveUI", "click ReviveScript.ReviveClose", "frames 70");
            Device.Calls.Clear();
            host.Run("click ShareUIController.Share");
            // Exactly one ShareImage call is expected. Its first argument is taken as a file path:
            // text after the first '(' and before the first comma, so
            // ShareImage(/tmp/shot.png,Beat my score!) gives /tmp/shot.png.
            string call = Device.Calls.Single(c => c.Contains("ShareImage("));
            string png = call.Substring(call.IndexOf('(') + 1).Split(',')[0];
            // The file must start with the PNG signature bytes 0x89 'P' 'N' 'G', which shows an
            // image was written rather than an empty or other file.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(png).Take(4).ToArray());
            Assert.Contains("Beat my score!", call);

            // NativeSharehandler captures its own screenshot, three frames let that capture
            // finish, and its Share adds a second ShareImage call. Calls was not cleared, so the
            // count covers both shares.
            host.Run("click NativeSharehandler.CaptureScreenShot", "frames 3", "click NativeSharehandler.Share");
            Assert.Equal(2, Device.Calls.Count(c => c.Contains("ShareImage(")));
        }
    }

    [Fact]
    public void SignInSyncsTheBestScoreAndGameOverReportsItWithTheAchievementAtExactly150()
    {
        // The score under the empty key is set before start, so sign-in at start finds an online
        // best of 500 and must copy it into ScoreManager.
        Social.Scores[string.Empty] = 500;
        string data;
        // The leaderboard and achievement flags are set through beforeScene, so they are in place
        // when the scene starts.
        using (var host = Play.Start(offline: true, beforeScene: () => AlneZoerviceModel.isLeaderBoard = AlneZoerviceModel.isAchivement = true))
        {
            data = host.DataFolder;
            Assert.True(Social.localUser.authenticated);
            Assert.Equal(500, ScoreManager.CurrentHighScore());
            // Sign-in also records OthersData's login request value under its key.
            Assert.Equal(OthersData.StrAndroidLoginRequestsValue, DatabaseScript.GetDataWithoutKey(OthersData.StrAndroidLoginRequestsKey));

            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1");
            // Adding 150 points during play must report progress 100 for the achievement.
            ScoreManager.Instance.AddScore(150);
            Assert.Equal(100, Social.Achievements[string.Empty]);
            // Scores is cleared here, so the later entry can only come from the game over report
            // and not from the earlier sync.
            Social.Scores.Clear();
            // Declining the revive ends the round, and two frames let the game over report 150.
            host.Run("click ReviveScript.ShowReviveUI", "click ReviveScript.ReviveClose", "frames 2");
            Assert.Equal(150, Social.Scores[string.Empty]);
        }
        // A lower online score is raised to the local best on the leaderboard's own id.
        Social.Scores[string.Empty] = 100;
        // Reusing the first run's data folder keeps the 500 it stored. Only isLeaderBoard is set,
        // and two frames give the sync time to write.
        using (var again = Play.Start(offline: true, dataFolder: data, beforeScene: () => AlneZoerviceModel.isLeaderBoard = true))
        {
            again.Run("frames 2");
            Assert.Equal(500, Social.Scores[string.Empty]);
        }
    }

    [Fact]
    public void WeeklyRemindersAreRescheduledAtStartAndAnEmptyMessageLeavesThem()
    {
        string data;
        using (var host = Play.Start(offline: true))
        {
            data = host.DataFolder;
            // Both stored notification ids are parsed as numbers. The week id's entry must have a
            // delay of 604800 seconds, and the other id must also be scheduled.
            int first = int.Parse(DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId));
            int week = int.Parse(DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidWeekId));
            Assert.Equal(TimeSpan.FromSeconds(604800), NotificationManager.Scheduled[week].delay);
            Assert.True(NotificationManager.Scheduled.ContainsKey(first));
        }
        using (var host = Play.Start(offline: true, dataFolder: data))
        {
            int first = int.Parse(DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId));
            // Counting scheduled entries with ids from first - 2 upward must give exactly 2. A
            // second start on the same data must therefore not leave extra reminders in that
            // range.
            Assert.Equal(2, NotificationManager.Scheduled.Count(n => n.Key >= first - 2));
        }
        using (var host = Play.Start(Play.Store("", ",\"notification_details\":{\"Android\":{\"ReminderMessage\":\"\"}}")))
        {
            // An empty ReminderMessage must leave KLocalNotiAndroidId unset, so it reads back as
            // an empty string.
            Assert.Equal(string.Empty, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KLocalNotiAndroidId));
        }
    }

    [Fact]
    public void WithThePromotedAppInstalledStorageIsAskedAndTheAppsFileIsWrittenAndUpdated()
    {
        // A uniquely named folder under the temp path is used as ExternalStorage, so no earlier
        // run can have left a file there.
        string sdcard = Path.Combine(Path.GetTempPath(), "alnezo-sdcard-" + Guid.NewGuid().ToString("N"));
        Device.ExternalStorage = sdcard;
        // The package named by BundleId in market_details is listed as installed, and Granted
        // starts empty, so both permissions must be requested during start.
        Device.InstalledPackages.Add("com.phoenix.promoted");
        UniAndroidPermission.Granted.Clear();
        string data = Path.Combine(Path.GetTempPath(), "alnezo-" + Guid.NewGuid().ToString("N"));
        // PlayerPrefs point at the new data folder before start, so the game reads the
        // market_details written here. Play.Start is given the same folder.
        PlayerPrefs.DataFolder = data;
        PlayerPrefs.SetString("market_details", "{\"Android\":{\"BundleId\":\"com.phoenix.promoted\",\"FolderName\":\"PhoenixGames\"}}");
        try
        {
            using (var host = Play.Start(offline: true, dataFolder: data))
            {
                // 90 frames give the permission requests and the file write time to complete.
                host.Run("frames 90");
                Assert.Contains(AndroidPermission.WRITE_EXTERNAL_STORAGE, UniAndroidPermission.Granted);
                Assert.Contains(AndroidPermission.ACCESS_FINE_LOCATION, UniAndroidPermission.Granted);
                // The file name is the bundle id with dots turned into underscores, inside
                // FolderName: com.phoenix.promoted gives PhoenixGames/com_phoenix_promoted.json.
                string file = Path.Combine(sdcard, "PhoenixGames", "com_phoenix_promoted.json");
                var apps = JsonUtility.FromJson<MarketDownloadRootObject>(File.ReadAllText(file));
                Assert.Equal(Application.identifier, apps.Apps.Single().App);
                // The single entry records this app with today's date in the
                // ProjectParam.Format_DateD format.
                Assert.Equal(DateTime.Now.ToString(ProjectParam.Format_DateD), apps.Apps.Single().Date);

                // The file is replaced by one listing another app. CheckFile must keep that entry
                // and append this app after it rather than overwrite the list.
                File.WriteAllText(file, "{\"Apps\":[{\"App\":\"com.other\",\"Date\":\"2020-01-01\"}]}");
                MarketingScript.CheckFile();
                apps = JsonUtility.FromJson<MarketDownloadRootObject>(File.ReadAllText(file));
                Assert.Equal(new[] { "com.other", Application.identifier }, apps.Apps.Select(a => a.App).ToArray());
            }
        }
        finally
        {
            Device.InstalledPackages.Clear();
        }
    }

    [Fact]
    public void ANewerVersionInTheSettingsOffersTheStore()
    {
        // A settings version of 1.4 must open a popup showing its message, and OK opens the store
        // URL for this app.
        using (var host = Play.Start(Play.Store("", ",\"version_details\":{\"Android\":{\"Version\":\"1.4\",\"Message\":\"Version 1.4 is out\"}}")))
        {
            Assert.Contains("Message=Version 1.4 is out", host.Run("state"));
            host.Run("click PhoenixPopup.OkButton");
            Assert.Equal(StringTable.垫 + Application.identifier, Application.OpenedUrls.Last());
        }
        // A settings version of 1.0 must open no popup.
        using (var host = Play.Start(Play.Store("", ",\"version_details\":{\"Android\":{\"Version\":\"1.0\"}}")))
            Assert.DoesNotContain("PopupPanel", host.Run("state"));
    }

    [Fact]
    public void CrossPromotionShowsAGameFromTheListAndItsClickOpensTheStoreOrLaunchesIt()
    {
        // Both platforms get isShow true and MiniSec 0. Each lists one game with an empty icon:
        // Android names it by bundle, iOS by store link.
        string settings = Play.Store("", ",\"crosspromo\":{\"GameCrossPromo\":{\"Config\":{\"Android\":{\"isShow\":\"true\",\"MiniSec\":\"0\",\"isLabel\":\"true\",\"Message\":\"More fun\"},\"iOS\":{\"isShow\":\"true\",\"MiniSec\":\"0\"}}},"
            + "\"GameCrossList\":{\"Games\":{\"Android\":[{\"Name\":\"Sky Racer\",\"Bundle\":\"com.phoenix.skyracer\",\"ic_Android\":\"\"}],\"iOS\":[{\"Name\":\"Sky Racer\",\"iOSStorelink\":\"https://apps.example/skyracer\",\"ic_iOS\":\"\"}]}}}");
        using (var host = Play.Start(settings))
        {
            host.Run("click HomeScript.ShowCrossUI");
            // Until runs frames for up to ten seconds because the panel waits on real time. It
            // does not fail on timeout, so the assertions after it are what report a panel that
            // never opened.
            Play.Until(() => Play.Obj("CrossPromoPanel").activeSelf);
            string state = host.Run("state");
            // The state text is passed as the message, so a failure shows what was printed.
            Assert.True(state.Contains("GameName=Sky Racer"), state);
            Assert.Equal(StringTable.喳, Play.Text("CrossPromoPanel/GameButton"));
            host.Run("click PhoenixCrossPromo.PromoClick");
            // On Android the promo click opens StringTable.垫 joined with the listed bundle.
            Assert.Equal(StringTable.垫 + "com.phoenix.skyracer", Application.OpenedUrls.Last());
        }
        // The same settings on IPhonePlayer must show the iOS entry and open its iOSStorelink as
        // given.
        using (var host = Play.Start(settings, platform: RuntimePlatform.IPhonePlayer))
        {
            host.Run("click HomeScript.ShowCrossUI");
            Play.Until(() => Play.Obj("CrossPromoPanel").activeSelf);
            Assert.Equal("Sky Racer", Play.Text("CrossPromoPanel/GameName"));
            Assert.Equal(StringTable.喳, Play.Text("CrossPromoPanel/GameButton"));
            host.Run("click PhoenixCrossPromo.PromoClick");
            Assert.Equal("https://apps.example/skyracer", Application.OpenedUrls.Last());
        }
    }
}
