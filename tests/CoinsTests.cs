/*
 * Covers the coin economy in three groups: daily rewards paid through the coin collector with
 * their hourly wait and reminder notification, the store's prices, offers and billing answers, and
 * the remove-ads popup counted in games. Billing here answers unpaid unless TestPaysNextPurchase
 * is called just before a purchase, and several tests move stored times or static flags so a wait
 * or block takes effect. Where a test restarts on the same data folder, it checks what was saved.
 */
using System;
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class CoinsTests
{
    [Fact]
    public void TheDailyRewardPaysTheDaysCoinsThroughTheCoinCollectorOncePerPeriod()
    {
        string data;
        using (var host = Play.Start(Play.Store("\"DefaultCoins\":\"0\"")))
        {
            data = host.DataFolder;
            // With DefaultCoins 0 the first slot is claimable, and the day amounts are expected to
            // run from 10 coins for Day0 to 70 for Day6.
            host.Run("click HomeScript.DailyRewardButton", "frames 1");
            Assert.Contains("Current=Claim Now", host.Run("state"));
            Assert.Equal("+ 10 Coins", Play.Text("DailyRewardPanel/Day0/Amount"));
            Assert.Equal("+ 70 Coins", Play.Text("DailyRewardPanel/Day6/Amount"));

            // The argument after ClaimNow is the slot index; the coins arrive through the
            // collector panel, counted up over the next 240 frames, and its close button shows
            // only later.
            host.Run("click DailyRewardScript.ClaimNow 0", "frames 1");
            Assert.Contains("panel CoinCollectorPanel", host.Run("state"));
            host.Run("frames 240");
            Assert.Equal(10, Singleton<CoinManager>.Instance.Coins);
            Assert.Equal("10", Play.Text("CoinCollectorPanel/CoinPanel/Collected"));
            host.Run("frames 200");
            Assert.True(Singleton<CoinCollectorScript>.Instance.CloseBtn.gameObject.activeSelf);
            host.Run("click CoinCollectorScript.CloseCoinCollectorUI", "frames 1");
            Assert.DoesNotContain("CoinCollectorPanel", host.Run("state"));
            // After a claim the next slot waits just under an hour, so its text starts with
            // 0h:59m.
            Assert.StartsWith("0h:59m:", Play.Text("DailyRewardPanel/Day1/States/Current"));

            // Claiming slot 1 before that wait has passed pays nothing, and a "Claim your coins"
            // reminder is expected among the scheduled notifications.
            host.Run("click DailyRewardScript.ClaimNow 1", "frames 300");
            Assert.Equal(10, Singleton<CoinManager>.Instance.Coins);
            Assert.True(PhoenixDailyReward.Instance.TimeUntilReward > TimeSpan.FromMinutes(59));
            Assert.Contains(Assets.SimpleAndroidNotifications.NotificationManager.Scheduled.Values, n => n.message == "Claim your coins");
        }
        using (var again = Play.Start(Play.Store(""), dataFolder: data))
            Assert.Contains("coins: 10", again.Run("state"));
    }

    [Fact]
    public void AfterTheSixthClaimTheLastSlotStaysCurrent()
    {
        using (var host = Play.Start(Play.Store("")))
        {
            host.Run("click HomeScript.DailyRewardButton");
            for (int day = 0; day < 7; day++)
            {
                // DailyRewardTime is set one second in the past as a DateTime binary value so each
                // of the seven claims is due; afterwards CurrentDay is expected to stay at 6 with
                // only the Day6 slot current.
                DatabaseScript.SetDataWithoutKey("DailyRewardTime", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
                host.Run("click DailyRewardScript.ClaimNow " + Math.Min(day, 6), "frames 1");
            }
            Assert.Equal("6", DatabaseScript.GetDataWithoutKey("CurrentDay"));
            Assert.True(Play.Obj("DailyRewardPanel/Day6/States/Current").activeSelf);
            Assert.False(Play.Obj("DailyRewardPanel/Day5/States/Current").activeSelf);
        }
    }
}

public class StoreTests
{
    /// <summary>
    /// Builds offer_details with the end time as ticks in ValidOffer, a coin multiplier of 3 and
    /// the offer shown on both platforms.
    /// </summary>
    static string Offer(DateTime ends)
    {
        return ",\"offer_details\":{\"Multiplycoin\":\"3\",\"Message\":\"Triple coins\",\"ValidOffer\":\"" + ends.Ticks + "\",\"Android\":{\"isShow\":\"true\"},\"iOS\":{\"isShow\":\"true\"}}";
    }

    [Fact]
    public void TheStoreShowsDefaultPricesCoinsAndWhileAnOfferRunsItsTexts()
    {
        using (var host = Play.Start(Play.Store("")))
        {
            host.Run("frames 60", "click HomeScript.StoreButton");
            // With no offer, Pack1 is expected to show the price text from StringTable and no
            // offer badge.
            Assert.Equal(StringTable.嗿, Play.Text("StorePanel/Pack1/Price"));
            Assert.Contains("250", Play.Text("StorePanel/Pack2/Coins"));
            Assert.False(Play.Obj("StorePanel/Pack1/OfferBadge").activeSelf);
        }
        using (var host = Play.Start(Play.Store("", Offer(DateTime.Now.AddDays(2)))))
        {
            host.Run("frames 60", "click HomeScript.StoreButton");
            Assert.True(Play.Obj("StorePanel/Pack1/OfferBadge").activeSelf);
            // While the offer runs the badge text is +10% and the coin text ends in the multiplier
            // 3.
            Assert.Equal("+10%", Play.Text("StorePanel/Pack1/OfferBadge/Offer"));
            Assert.EndsWith("3", Play.Text("StorePanel/Pack1/Coins"));
        }
    }

    [Fact]
    public void AnOfferShowsOnHomeWithItsPanelUntilItEnds()
    {
        using (var host = Play.Start(Play.Store("", Offer(DateTime.Now.AddHours(5)))))
        {
            // A running offer replaces the home watch button with the offer badge; an offer that
            // ended an hour ago brings the watch button back.
            Assert.True(Play.Obj("HomePanel/HomeLayout/OfferBadge").activeSelf);
            Assert.False(Play.Obj("HomePanel/HomeLayout/WatchButton").activeSelf);
            host.Run("click HomeScript.OfferButton", "frames 1");
            string state = host.Run("state");
            Assert.Contains("Message=Triple coins", state);
            Assert.EndsWith("3", Play.Text("OfferPanel/Multiplier"));
            Assert.Contains("EndsIn=", state);
            host.Run("click OfferScript.StoreButton");
            Assert.Contains("panel StorePanel", host.Run("state"));
        }
        using (var host = Play.Start(Play.Store("", Offer(DateTime.Now.AddHours(-1)))))
        {
            Assert.False(Play.Obj("HomePanel/HomeLayout/OfferBadge").activeSelf);
            Assert.True(Play.Obj("HomePanel/HomeLayout/WatchButton").activeSelf);
        }
    }

    [Fact]
    public void BillingAnswersUnpaidSoNothingIsGrantedAndOfflineAsksForInternet()
    {
        using (var host = Play.Start(Play.Store("\"DefaultCoins\":\"0\"")))
        {
            // Pack 2 is bought without TestPaysNextPurchase, so billing answers unpaid: coins stay
            // 0 and the HUD is not shown; offline the same button asks for internet.
            host.Run("frames 2", "click HomeScript.StoreButton", "click StoreScript.PurcahseButton 2", "frames 3");
            Assert.Equal(0, Singleton<CoinManager>.Instance.Coins);
            Assert.DoesNotContain("HudPanel", host.Run("state"));
            Application.internetReachability = NetworkReachability.NotReachable;
            host.Run("click StoreScript.PurcahseButton 2");
            Assert.Contains("panel PopupPanel: Title=No Internet", host.Run("state"));
        }
    }

    [Fact]
    public void APaidPackPaysItsCoinsTimesTheOfferAndCountsAsTheFirstPurchase()
    {
        using (var host = Play.Start(Play.Store("\"DefaultCoins\":\"0\"", Offer(DateTime.Now.AddDays(1)))))
        {
            host.Run("frames 2", "click HomeScript.StoreButton");
            // Called just before the click so only that purchase is paid; 250 coins times the
            // offer multiplier 3 gives the expected 750, and the first-purchase flag is set.
            UnityPurchasing.TestPaysNextPurchase();
            host.Run("click StoreScript.PurcahseButton 2", "frames 300");
            Assert.Equal(250 * 3, Singleton<CoinManager>.Instance.Coins);
            Assert.Equal(MyStrings.True_Bool, DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone));
        }
    }

    [Fact]
    public void PaidAdRemovalTurnsAdsOffForGoodAndASecondAttemptSaysSo()
    {
        string data;
        using (var host = Play.Start(Play.Store("")))
        {
            data = host.DataFolder;
            // The Adblock button opens the Remove Ads popup; a paid OK turns ads off, removes the
            // native banner and shows the activated message, and later attempts from settings or
            // store pack 0 give the already-activated message.
            host.Run("frames 2", "click HomeScript.Adblock");
            Assert.NotNull(GameObject.Find("Native"));
            Assert.Contains("Title=Remove Ads", host.Run("state"));
            UnityPurchasing.TestPaysNextPurchase();
            host.Run("click PhoenixPopup.OkButton", "frames 3");
            Assert.False(PhoenixAdsModel.IsAdsShow);
            Assert.Null(GameObject.Find("Native"));
            Assert.Contains("Message=" + PhoenixPopupModel.GetMessage(PhoenixPopupModel.BtnCondition.AdblockActivated), host.Run("state"));
            host.Run("click PhoenixPopup.CancelButton", "click SettingScript.AdblockButton");
            Assert.Contains("Message=" + PhoenixPopupModel.GetMessage(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate), host.Run("state"));
            host.Run("click PhoenixPopup.CancelButton", "click HomeScript.StoreButton", "click StoreScript.PurcahseButton 0");
            Assert.Contains("Message=" + PhoenixPopupModel.GetMessage(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate), host.Run("state"));
            Assert.False(Singleton<HudScript>.Instance.HudPanel.activeSelf);
        }
        // Reopening on the same data folder checks that IsAdsShow stays off.
        using (var again = Play.Start(Play.Store(""), dataFolder: data))
            Assert.False(PhoenixAdsModel.IsAdsShow);
    }

    [Fact]
    public void AListedCheatAppOnAFullBlockStopsPurchases()
    {
        // The package is added before start so the block_details list with IsFull true marks the
        // player as cheating; even a paid purchase then leaves coins at 0.
        Device.InstalledPackages.Add("com.cheat.engine");
        try
        {
            using (var host = Play.Start(Play.Store("\"DefaultCoins\":\"0\"", ",\"block_details\":{\"IsFull\":\"true\",\"Bundles\":[{\"App\":\"com.cheat.engine\"}]}")))
            {
                Assert.True(PhoenixSecurityModel.isCheat);
                UnityPurchasing.TestPaysNextPurchase();
                host.Run("frames 2", "click StoreScript.PurcahseButton 2", "frames 300");
                Assert.Equal(0, Singleton<CoinManager>.Instance.Coins);
            }
        }
        finally
        {
            // These lists and flags are static, so they are reset even when an assertion fails, or
            // later tests would start blocked.
            Device.InstalledPackages.Clear();
            PhoenixSecurityModel.isCheat = false;
            PhoenixSecurityModel.isFull = false;
        }
    }
}

public class RemoveAdsPopTests
{
    [Fact]
    public void TheHomeRemoveAdsPopupShowsAfterItsGameCountUntilAFirstPurchase()
    {
        // GameCounter 2 and MiniSec 0: after two finished games, leaving the third through pause
        // to home is expected to show the remove-ads panel.
        string settings = Play.Store("", ",\"removeads_details\":{\"Android\":{\"MiniSec\":\"0\",\"GameCounter\":\"2\",\"isShow\":\"true\"}}");
        using (var host = Play.Start(settings))
        {
            for (int round = 0; round < 2; round++)
            {
                Assert.DoesNotContain("RemoveAdsPanel", host.Run("state"));
                host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1", "click ReviveScript.ShowReviveUI", "click ReviveScript.ReviveClose", "frames 70");
            }
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "click PlayingScirpt.PauseButton", "click PauseScript.HomeButton");
            Assert.Contains("panel RemoveAdsPanel", host.Run("state"));
            host.Run("click PhoenixAdblock.CloseButton");

            // After FirstPurchase the same three games return home without the panel.
            PhoenixRemoveAdsPop.FirstPurchase();
            for (int round = 0; round < 2; round++)
                host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1", "click ReviveScript.ShowReviveUI", "click ReviveScript.ReviveClose", "frames 70");
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "click PlayingScirpt.PauseButton", "click PauseScript.HomeButton");
            Assert.DoesNotContain("RemoveAdsPanel", host.Run("state"));
        }
    }

    [Fact]
    public void RestoreFollowsThePlatformPath()
    {
        // On iPhone the restore is expected to end with the already-activated message and no HUD;
        // on the default platform no popup opens.
        using (var host = Play.Start(Play.Store(""), platform: RuntimePlatform.IPhonePlayer))
        {
            host.Run("frames 2", "click SettingScript.RestorePurchaseButton", "frames 2");
            Assert.Contains("Message=" + PhoenixPopupModel.GetMessage(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate), host.Run("state"));
            Assert.DoesNotContain("HudPanel", host.Run("state"));
        }
        using (var host = Play.Start(Play.Store("")))
        {
            host.Run("frames 2", "click SettingScript.RestorePurchaseButton", "frames 2");
            Assert.DoesNotContain("PopupPanel", host.Run("state"));
        }
    }
}
