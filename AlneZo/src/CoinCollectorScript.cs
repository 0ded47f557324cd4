/*
 * Shows the coin reward panel. For Chips it runs a timed sequence: gift, coin counter, coins
 * added, then the close and watch-video buttons. Other types get the panel with the close button
 * at once. Coin-count changes from CoinManager are mirrored into the panel for as long as this
 * component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;

public class CoinCollectorScript : MonoBehaviour
{
    #region Singleton
    public static CoinCollectorScript Instance;
    private void Awake()
    {
        Instance = this;
    }
    #endregion
    public enum TypeCollector { Chips, Cue, Ball, Pattern, Color }
    public enum Panels { None, DailyRewardUI }
    private TypeCollector currentType;

    public GameObject CoinCollectorPanel, GiftImage, CoinPanel, WatchVideoBtn;
    public GameObject[] Chips;
    public Text WatchCoinText;
    public Button CloseBtn;
    [HideInInspector]
    public bool isWatchActive = false;
    
    
    /// <summary>
    /// Subscribes only while enabled, and OnDisable removes the handler. This way a disabled panel
    /// is never written to by coin updates.
    /// </summary>
    void OnEnable()
    {
        CoinManager.CollectorUpdated += CollectorUpdate;
    }

    void OnDisable()
    {
        CoinManager.CollectorUpdated -= CollectorUpdate;
    }

    /// <summary>
    /// Writes the new count into the Text on CoinPanel's second child, so the panel's child order
    /// must keep that Text at index 1.
    /// </summary>
    void CollectorUpdate(int NewCoin)
    {
        CoinPanel.transform.GetChild(1).transform.GetComponent<Text>().text = NewCoin.ToString();
    }

    /// <summary>
    /// Only Chips starts the reward sequence. Other types show the panel with the gift, coins and
    /// watch button hidden and the close button shown.
    /// </summary>
    public void ShowCoinCollectorUI(int rewardCoins, TypeCollector type, Panels previousPanel = Panels.None)
    {
        // Clears the counter text and re-enables every chip on each show, so leftovers from a
        // previous run are not displayed.
        CoinPanel.transform.GetChild(1).transform.GetComponent<Text>().text = string.Empty;
        WatchCoinText.text = "+" + PhoenixStoreModel.VideoCoins.ToString() + "";
        currentType = type;
        // For Chips the close button stays hidden until waitAnim finishes.
        CloseBtn.gameObject.SetActive(false);

        for (int i = 0; i < Chips.Length; i++)
        {
            Chips[i].SetActive(true);
        }

        isWatchActive = false;

        GiftImage.SetActive(false);
        CoinPanel.SetActive(false);
        WatchVideoBtn.SetActive(false);
        CoinCollectorPanel.SetActive(true);
        if(type == TypeCollector.Chips)
        {
            StartCoroutine(waitAnim(rewardCoins));
        }
        else
        {
            CloseBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Timeline: 0.5s, then the gift appears; 3s later the collector resets and the coin panel
    /// shows; 0.2s later the coins are added. The buttons then appear after 0.3s below 10 coins or
    /// after 3s otherwise. For 5 coins that is 4.0s in total, and for 50 coins 6.7s.
    /// </summary>
    IEnumerator waitAnim(int rewardCoins)
    {
        yield return new WaitForSeconds(0.5f);
        GiftImage.SetActive(true);
        yield return new WaitForSeconds(3f);

        CoinManager.Instance.ResetCollector();

        CoinPanel.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        CoinManager.Instance.AddCoins(rewardCoins, true);
        if (rewardCoins < 10)
        {
            yield return new WaitForSeconds(0.3f);
            CloseBtn.gameObject.SetActive(true);
            isWatchActive = true;
            WatchVideoBtn.SetActive(true);
        }
        else
        {
            yield return new WaitForSeconds(3f);
            CloseBtn.gameObject.SetActive(true);
            isWatchActive = true;
            WatchVideoBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Closing clears the watch flag and resets the collector before hiding the panel, whether or
    /// not the sequence had finished.
    /// </summary>
    public void CloseCoinCollectorUI()
    {
        PhoenixSound.Instance.ButtonClickSound();
        isWatchActive = false;
        CoinManager.Instance.ResetCollector();
        CoinCollectorPanel.SetActive(false);
    }

    /// <summary>
    /// On a device, the video is tagged AddCoin and shown at once. In the editor, it first checks
    /// network reachability and Unity video availability, and tags AddCoin only when an ad will
    /// actually be shown.
    /// </summary>
    public void WatchButton()
    {
        PhoenixSound.Instance.ButtonClickSound();
        if(!Application.isEditor)
        {
            PhoenixAdsModel.VType = PhoenixAdsModel.VideoType.AddCoin;
            PhoenixAds.Instance.WatchVideo();
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Internet);
                return;
            }
            
            if (!PhoenixAds.Instance.RequestUnityVideoAds())
            {
                PhoenixAds.Instance.WaitVideoMessage();
            }
            else
            {
                PhoenixAdsModel.VType = PhoenixAdsModel.VideoType.AddCoin;
                PhoenixAds.Instance.ShowUnityVideoAds();
            }
        }
        

    }
}
