/*
 * Runs one panel that serves as both the home screen and the game-over screen. ShowHomeUI records
 * which of the two is wanted. It either hands off to an interstitial ad or calls ShowHomeUIDone,
 * which switches the child objects, clears leftover explosion objects and refreshes the coin,
 * best-score and score texts. Every frame, Update opens the native exit prompt on Escape when the
 * listed panels are all closed, and it refreshes the offer and daily-reward countdowns. The public
 * button handlers mostly play a click sound and pass control to other panels or to CommonScript.
 */
using AlneZo;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HomeScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can use it only after this component has awoken.
    /// </summary>
    public static HomeScript Instance;

    public GameObject HomePanel;

    public Text BestScore;
    public Text ScoreScore;

    public Image FacebookLeaderBoardImage;
    public Sprite ShareIcon, FacebookIcon, LeaderboardIcon;

    public GameObject GameOverObj, HomeObj;

    public GameObject Notification;

    public Text NotificationText;
    public Text CoinText;

    /// <summary>
    /// Set by ShowHomeUI. It picks the home layout (true) or the game-over layout (false) in
    /// ShowHomeUIDone, and it gates PopulateJSON.
    /// </summary>
    bool IsHome=false;

    public Text OfferTime,ClaimTime,ClaimMsg,WatchMsg;

    public GameObject OfferBadge,WatchButton,DailyReward;

    /// <summary>
    /// Separate from IsHome: it starts true, PlayButton clears it, and FacebookLeaderBoard reads
    /// it.
    /// </summary>
    public bool isHome = true;

    void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        // The subscription is paired with the removal in OnDisable, so the static event never
        // calls a disabled or destroyed component.
        CoinManager.CoinsUpdated += OnCoinUpdated;
    }

    private void OnDisable()
    {
        CoinManager.CoinsUpdated -= OnCoinUpdated;
    }

    void OnCoinUpdated(int coin)
    {
        // Ignores the passed value and reads the current total from CoinManager.Instance instead.
        CoinText.text = CoinManager.Instance.Coins.ToString();
    }

    #region Called Functions
    private void Start()
    {
        Invoke("PopulateJSON", 0.5f);
        // Passing isFirst as false means an interstitial may be shown first, in which case
        // ShowHomeUIDone is not called from here.
        ShowHomeUI(true,false);
    }



    /// <summary>
    /// Start invokes this by name half a second in, once the settings have loaded: the home screen
    /// is filled again with their values, unless the player has already left it.
    /// </summary>
    void PopulateJSON()
    {
        if (IsHome && HomePanel.activeSelf)
        {
            ShowHomeUIDone();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape counts as "exit the game" only when the game-over view and every panel listed
            // here are inactive.
            if (SettingScript.Instance.SettingPanel.activeSelf == false && GameOverObj.activeSelf==false && HudScript.Instance.HudPanel.activeSelf==false
                && PhoenixAdblock.Instance.PhoenixAdblockPanel.activeSelf==false && PhoenixAdblockActivated.Instance.PhoenixAdblockPanel.activeSelf==false
                && PhoenixPopup.Instance.GameCustomPopupPanel.activeSelf==false && PlayingScirpt.Instance.PlayingPanel.activeSelf==false 
                && StoreScript.Instance.StorePanel.activeSelf==false && OfferScript.Instance.OfferPanel.activeSelf==false && DailyRewardScript.Instance.DailyRewardPanel.activeSelf==false
                && CoinCollectorScript.Instance.CoinCollectorPanel.activeSelf==false && ReviveScript.Instance.RevivePanel.activeSelf==false && CharacterScript.Instance.CharacterPanel.activeSelf==false
                && PauseScript.Instance.PausePanel.activeSelf==false)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Exit);
            }
        }

        // The offer countdown text is refreshed only while OfferScript reports an active offer.
        if(OfferScript.Instance.isCheckStore())
        {
            OfferTime.text = OfferScript.Instance.OfferEndTimer();
        }

        if (PhoenixDailyReward.Instance.CanRewardNow())
        {
            ClaimTime.text = "0:00:00";
        }
        else
        {
            TimeSpan span = PhoenixDailyReward.Instance.TimeUntilReward;
            // Hours is not padded but minutes and seconds are: 2 hours, 5 minutes and 3 seconds
            // shows as "2:05:03".
            ClaimTime.text = string.Format("{0}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
        }
    }

    public void ShowCrossUI()
    {
        PhoenixCrossPromo.Instance.ShowCrossPromoUI();
    }

    /// <summary>
    /// With isFirst false and an interstitial ready, it marks the screen as HomeUIOpen and shows
    /// the ad; otherwise it finishes at once through ShowHomeUIDone.
    /// </summary>
    public void ShowHomeUI(bool isH,bool isFirst=false)
    {
        IsHome = isH;
        if (!isFirst)
        {
            if (PhoenixAds.Instance.IsInterstrialAdsReadyForOpenClose())
            {
                PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.HomeUIOpen);
            PhoenixAds.Instance.InterstitialAds();
            }
            else
            {
                ShowHomeUIDone();
            }
        }
        else
        {
            ShowHomeUIDone();
        }
    }

    public void ShowHomeUIDone()
    {
        if (IsHome)
        {
            PhoenixRemoveAdsPop.RemovePopUpHomeScreen();

            // Entering home resets the revive counter to 1 and puts the game state back to
            // MainMenu.
            ReviveScript.RevivePlayerCounter = 1;
            GameManagerModel._gameState = GameManagerModel.GameState.MainMenu;
            DailyReward.SetActive(true);
            GameOverObj.SetActive(false);
            HomeObj.SetActive(true);
            
            // The stored watch index is shown one higher, so a saved 0 reads "x1" and a saved 2
            // reads "x3".
            int index= DefaultValues.Int(DatabaseScript.GetDataWithoutKey(StoreModel.SaveWatchIndex, string.Empty), 0);
            ClaimMsg.text ="x"+(index+1).ToString();
            // An active offer shows the badge and hides the watch button; otherwise the button
            // shows the video reward, for example "+50c" when VideoCoins is 50.
            if (OfferScript.Instance.isCheckStore())
            {
                OfferBadge.SetActive(true);
                WatchButton.SetActive(false);
            }
            else
            {
                OfferBadge.SetActive(false);
                WatchMsg.text = "+" + PhoenixStoreModel.VideoCoins.ToString() + "c";
                WatchButton.SetActive(true);
            }
        }
        else
        {
            // Game-over branch: it closes the pause panel, shows RocketBasement and hides the
            // home-only widgets before showing GameOverObj.
            PhoenixRemoveAdsPop.IncrementCounter();
            GameManager.instance.RocketBasement.SetActive(true);
            PauseScript.Instance.PausePanel.SetActive(false);
            DailyReward.SetActive(false);
            WatchButton.SetActive(false);
            OfferBadge.SetActive(false);
            HomeObj.SetActive(false);
            GameOverObj.SetActive(true);
        }
        // Every child of ExplosionBasement is destroyed. Unity defers Destroy to the end of the
        // frame, so the transform can be iterated while destroying.
        foreach (Transform box in GameManager.instance.ExplosionBasement.transform)
        {
            Destroy(box.gameObject);
        }
        HomePanel.SetActive(true);
        CoinText.text = CoinManager.Instance.Coins.ToString();
        BestScore.text = ScoreManager.CurrentHighScore().ToString();
        ScoreScore.text = ScoreManager.CurrentScore().ToString();

        // The playing panel and pause button are hidden in both branches, because this panel
        // replaces gameplay.
        PlayingScirpt.Instance.PlayingPanel.SetActive(false);
        PlayingScirpt.Instance.PauseBtn.SetActive(false);
    }
    #endregion

    #region Public Functions For Button
    /// <summary>
    /// Clearing isHome makes FacebookLeaderBoard open the leaderboard from here on; the score is
    /// reset before the playing UI is shown.
    /// </summary>
    public void PlayButton()
    {
        isHome = false;
        PhoenixSound.Instance.ButtonClickSound();
        ScoreManager.Instance.Reset();
        PlayingScirpt.Instance.PlayingPanel.SetActive(false);
        PlayingScirpt.Instance.ShowPlayingUI();
    }

    public void Setting()
    {
        PhoenixSound.Instance.ButtonClickSound();
        SettingScript.Instance.ShowSettingUI(CommonScript.Panels.Home);
    }

    public void LeaderBoard()
    {
        CommonScript.Instance.LeaderBoard();
    }

    public void Achievement()
    {
        CommonScript.Instance.Achievement();
    }

    public void Adblock()
    {
        CommonScript.Instance.ActivateAdblock();
    }

    public void RateUs()
    {
        CommonScript.Instance.RateUs();
    }

    public void Facebook()
    {
        CommonScript.Instance.Facebook();
    }

    public void MoreGames()
    {
        CommonScript.Instance.MoreGames();
    }

    public void ShareGame()
    {
        CommonScript.Instance.ShareMessage();
    }

    public void StoreButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        StoreScript.Instance.ShowStoreUI();
    }

    public void LeaderBoarShared()
    {
        LeaderBoard();
    }

    /// <summary>
    /// Opens Facebook while isHome is still true, and the leaderboard after PlayButton has cleared
    /// it.
    /// </summary>
    public void FacebookLeaderBoard()
    {
        if (isHome)
        {
            Facebook();
        }
        else
        {
            LeaderBoard();
        }
        
    }

    public void Character()
    {
        PhoenixSound.Instance.ButtonClickSound();
        CharacterScript.Instance.ShowCharacterUI();
    }


    public void DailyRewardButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        DailyRewardScript.Instance.ShowDailyRewardUI(CommonScript.Panels.Home);
    }

    public void OfferButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        OfferScript.Instance.ShowOfferUI();
    }

    /// <summary>
    /// On a device it goes through WatchVideo. In the editor it requests a Unity video ad and shows
    /// the wait message when the request returns false.
    /// </summary>
    public void Watch()
    {
        PhoenixSound.Instance.ButtonClickSound();
        if (!Application.isEditor)
        {
            PhoenixAds.Instance.WatchVideo();
        }
        else
        {
            if (!PhoenixAds.Instance.RequestUnityVideoAds())
            {
                PhoenixAds.Instance.WaitVideoMessage();
            }
            else
            {
                PhoenixAds.Instance.ShowUnityVideoAds();
            }
        }
    }
    #endregion
}
