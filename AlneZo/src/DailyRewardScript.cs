/*
 * Drives the daily reward panel: it lays out the reward tiles from a stored day counter, shows a
 * live claim countdown, and pays out and advances the counter on a claim. ShowDailyRewardUI may
 * show an interstitial ad first, otherwise it opens the panel directly. CheckRewardSystem sets
 * each tile's state, writes the coin labels and picks CurrentText, which Update then rewrites
 * every frame while the panel is active. ClaimNow grants coins through CoinCollectorScript, saves
 * the counter under "CurrentDay" and redraws.
 */
using System;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;
using static AlneZo.DefaultValues;

public class DailyRewardScript : MonoBehaviour
{
    public static DailyRewardScript Instance;

    public GameObject DailyRewardPanel;
    public GameObject[] Days;
    public GameObject Day5;

    /// <summary>
    /// Index of the day to claim next, loaded from "CurrentDay" with 0 as the fallback; 6 or more
    /// means the Day5 tile is the active one.
    /// </summary>
    private int currentDay;

    /// <summary>
    /// Label of the claimable tile, assigned in CheckRewardSystem before the panel is activated so
    /// Update has a target to write into.
    /// </summary>
    private Text CurrentText;

    internal static CommonScript.Panels PreviousPanel = CommonScript.Panels.None;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        if (DailyRewardPanel.activeSelf)
        {
            if (Singleton<PhoenixDailyReward>.Instance.CanRewardNow())
            {
                CurrentText.text = "Claim Now";
            }
            else
            {
                TimeSpan temp = Singleton<PhoenixDailyReward>.Instance.TimeUntilReward;
                CurrentText.text = string.Format("{0}h:{1}m:{2}s", temp.Hours, temp.Minutes, temp.Seconds);
            }
        }
    }

    public void ShowDailyRewardUI(CommonScript.Panels pre)
    {
        PreviousPanel = pre;

        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.DailyRewardUIOpen);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        }
        else
        {
            ShowDailyRewardUIDone();
        }
    }

    public void ShowDailyRewardUIDone()
    {
        CheckRewardSystem();
    }

    public void CloseDailyRewardUI()
    {
        Singleton<AlneZo.PhoenixSound>.Instance.ButtonClickSound();

        DailyRewardPanel.SetActive(false);
    }

    private void CheckRewardSystem()
    {
        // Day5 is first put back into its non-active state so a previous layout that made it
        // active does not carry over.
        Day5.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
        Day5.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(true);

        currentDay = Int(DatabaseScript.GetDataWithoutKey("CurrentDay", ""), 0);

        if (currentDay >= 6)
        {
            Day5.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
            Day5.transform.GetChild(1).transform.GetChild(1).gameObject.SetActive(false);
            CurrentText = Day5.transform.GetChild(1).transform.GetChild(0).GetComponent<Text>();

            // Once the counter reaches 6, every regular tile shows its past-day child and Day5's
            // first child becomes the live label.
            for (int i = 0; i < Days.Length; i++)
            {
                Days[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                Days[i].transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                Days[i].transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
            }
        }
        else
        {
            // Example with currentDay 2: tiles 0 and 1 show child 1, tile 2 shows child 0 and
            // becomes CurrentText, and every later tile shows child 2.
            for (int i = 0; i < Days.Length; i++)
            {
                if (i == currentDay)
                {
                    Days[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
                    Days[i].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                    Days[i].transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                    CurrentText = Days[i].transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>();
                }
                else if (currentDay > i)
                {
                    Days[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                    Days[i].transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
                    Days[i].transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                }
                else if (currentDay < i)
                {
                    Days[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                    Days[i].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                    Days[i].transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
                }
            }
        }

        // Coin amounts come from PhoenixStoreModel.DailySystemList by position; Day5 always shows
        // entry 6, the value at which the counter is capped.
        for (int i = 0; i < Days.Length; i++)
        {
            Days[i].transform.GetChild(2).gameObject.GetComponent<Text>().text = "+ " + PhoenixStoreModel.DailySystemList[i] + " Coins";
        }
        Day5.transform.GetChild(2).gameObject.GetComponent<Text>().text = "+ " + PhoenixStoreModel.DailySystemList[6] + " Coins";

        DailyRewardPanel.SetActive(true);
    }

    /// <summary>
    /// index selects the DailySystemList entry that is paid out; nothing happens unless
    /// PhoenixDailyReward reports that a reward can be claimed now.
    /// </summary>
    public void ClaimNow(int index)
    {
        if (Singleton<PhoenixDailyReward>.Instance.CanRewardNow())
        {
            CoinCollectorScript.Instance.ShowCoinCollectorUI(Int(PhoenixStoreModel.DailySystemList[index], 0), CoinCollectorScript.TypeCollector.Chips, CoinCollectorScript.Panels.DailyRewardUI);

            currentDay++;
            // The counter stops at 6, so 5 becomes 6 and 6 becomes 7 then back to 6, keeping Day5
            // as the active tile for all later claims.
            if (currentDay >= 6)
            {
                currentDay = 6;
            }

            DatabaseScript.SetDataWithoutKey("CurrentDay", currentDay.ToString());

            Singleton<PhoenixDailyReward>.Instance.ResetNextRewardTime();
            // The layout is redrawn only after the counter is saved and the timer reset, so the
            // tiles reflect the new day.
            CheckRewardSystem();
        }
    }
}
