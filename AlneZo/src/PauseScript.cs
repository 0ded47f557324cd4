/*
 * Drives the pause panel. Opening it freezes play through GameManager and hides the gameplay
 * objects and UI, and each button then leaves the pause state in its own way. Resume undoes what
 * ShowPauseUIDone hid. Restart resets the game and score and returns to the playing panel. Home
 * destroys the coins and returns to the home screen. Settings hands over to SettingScript. Opening
 * waits on an interstitial when one is ready.
 */
using UnityEngine;
using AlneZo;

/// <summary>
/// Pause panel Script, containing its logic
/// </summary>
public class PauseScript : MonoBehaviour {

    public static PauseScript Instance;

    /// <summary>
    /// (The Pause Options Panel)
    /// </summary>
    public GameObject PausePanel;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the pause UI.
    /// </summary>
    public void ShowPauseUI()
    {
        // When an ad is ready, the PauseUIOpen screen type is recorded and the ad is shown, and
        // ShowPauseUIDone runs directly only when no ad is ready.
        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.PauseUIOpen, false);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        }
        else
        {
            ShowPauseUIDone();
        }
    }
    public void ShowPauseUIDone()
    {

        GameManager.instance.Pause();
        GameManager.instance.RocketBasement.SetActive(false);
        GameManager.instance.player.gameObject.SetActive(false);
        PlayingScirpt.Instance.PlayingPanel.SetActive(false);

        //Pause btn not show 
        PlayingScirpt.Instance.PauseBtn.SetActive(false);

        PausePanel.SetActive(true);

        //make cion transparenet
        for (int i=0;i< GameManager.instance.CoinBasement.transform.childCount; i++)
        {
            GameManager.instance.CoinBasement.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Pause---Resume Button
    /// </summary>
    public void ResumeButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        for (int i=0; i<GameManager.instance.CoinBasement.transform.childCount; i++)
        {
            GameManager.instance.CoinBasement.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
        }
         PlayingScirpt.Instance.PlayingPanel.SetActive(true);
        PlayingScirpt.Instance.PauseBtn.SetActive(true);
        Instance.PausePanel.SetActive(false);
        GameManager.instance.Playing();
        GameManager.instance.RocketBasement.SetActive(true);
        GameManager.instance.player.gameObject.SetActive(true);
    }

    /// <summary>
    /// Pause----settings Button
    /// </summary>
    public void SettingButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();


        PausePanel.SetActive(false);
        SettingScript.Instance.ShowSettingUI(CommonScript.Panels.Pause);
    }

    /// <summary>
    /// Pause ----restart Button
    /// </summary> 
    public void RestartButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();


        // Rocket and player are reactivated before resetGame runs, since pausing hid them.
        GameManager.instance.RocketBasement.SetActive(true);
        GameManager.instance.player.gameObject.SetActive(true);
        GameManager.instance.resetGame();
        UImanager.instance.startButtonClicked();
        ScoreManager.Instance.Reset();
       
        
        Instance.PausePanel.SetActive(false);

        PlayingScirpt.Instance.PlayingPanel.SetActive(true);
    }

    /// <summary>
    /// Pause--HomeButton
    /// </summary>
    public void HomeButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();

        // Object.Destroy takes effect at the end of the frame, so the children stay in place while
        // this foreach walks the transform.
        foreach (Transform child in GameManager.instance.CoinBasement.transform)
        {
            Object.Destroy(child.gameObject);
        }

        GameManager.instance.RocketBasement.SetActive(true);
        GameManager.instance.player.gameObject.SetActive(true);
        GameManager.instance.resetGame();
        
        PlayingScirpt.Instance.PlayingPanel.SetActive(false);
        PlayingScirpt.Instance.PauseBtn.SetActive(false);
        Instance.PausePanel.SetActive(false);
        HomeScript.Instance.ShowHomeUI(true, false);
        
    }
}
