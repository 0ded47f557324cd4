/*
 * Runs the in-game HUD: showing it plays a ready interstitial ad first, otherwise it turns on the
 * panel, pause button, zero score and coin count at once. While enabled, the coin label follows
 * CoinManager.CoinsUpdated, and sending the app to the background mid-play opens the pause screen.
 */
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

public class PlayingScirpt : MonoBehaviour
{
    public static PlayingScirpt Instance;
    public Text ScoreText;
    public Text CoinText;
    public GameObject PlayingPanel,PauseBtn;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        ScoreText.text = "0";
    }
    public void ShowPlayingUI()
    {
        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose()){
            // This branch does not call ShowPlayingUIDone, so the panel stays off until it is
            // called.
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.PlayUIOpen, false, string.Empty);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        } else {
            ShowPlayingUIDone();
        }
    }
    public void ShowPlayingUIDone()
    {
        CoinText.text = Singleton<CoinManager>.Instance.Coins.ToString();
        PauseBtn.SetActive(true);
        ScoreText.text = "0";
        PlayingPanel.SetActive(true);
    }
    public void PauseButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        PauseScript.Instance.ShowPauseUI();
    }
    private void OnEnable()
    {
        CoinManager.CoinsUpdated += OnCoinUpdated;
    }
    private void OnDisable()
    {
        CoinManager.CoinsUpdated -= OnCoinUpdated;
    }
    private void OnCoinUpdated(int newcoin)
    {
        CoinText.text = Singleton<CoinManager>.Instance.Coins.ToString();
    }
    private void OnApplicationPause(bool pause)
    {
        // Only on pausing; resuming does not close the pause screen.
        if (GameManagerModel._gameState == GameManagerModel.GameState.Playing && pause == true)
        {
            PauseScript.Instance.ShowPauseUI();
        }
    }
}
