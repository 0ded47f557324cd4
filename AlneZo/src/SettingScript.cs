        /*
         * Runs the settings panel: sound and music on/off toggles, link buttons that pass straight
         * to CommonScript, and opening and closing around an optional interstitial ad. Opening
         * stores the calling panel in isPauseOpen, hides the home panel and redraws both toggles
         * from saved state without animation. Closing hides the panel and reactivates the caller.
         * A toggle tap first flips the setting through PhoenixSound, then reads the new value
         * back, plays a clip and has a coroutine swap the line and knob sprites.
         */
        using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingScript : MonoBehaviour
{
    public static SettingScript Instance;

    public GameObject SettingPanel;

    public Animator MusicAnim, SoundAnim;

    public Sprite KnobEnableSpr, KnobDisableSpr;
    public Sprite ToggleLineEnableSpr, ToggleLineDisableSpr;

    public Image SoundToggleLine, MusicToggleLine;
    public Image SoundKnob, MusicKnob;

    /// <summary>
    /// Tells CloseSettingUIDone which panel to bring back. It is reset to None after each close,
    /// and any value other than Pause, Home or GameOver brings back nothing.
    /// </summary>
    internal static CommonScript.Panels isPauseOpen = CommonScript.Panels.None;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// With isChange false it only redraws from the stored setting: the knob is placed at once and
    /// the sprites swap with no delay. With true it toggles first, so the branch below sees the new
    /// value.
    /// </summary>
    public void SFXButtons(bool isChange = false)
    {
        if (isChange)
        {
            AlneZo.PhoenixSound.Instance.ToggleSound();
        }

        // A false result sends the knob to x = -57 and applies the disabled sprites, or plays clip
        // suffix 0 when animated. True sends it to 57 with the enabled sprites, or suffix 1.
        if (!PhoenixUtilityModel.GetSound())
        {
            if (isChange)
            {

                // The animator has to be re-enabled here because ShowSettingUIDone turns it off
                // before placing the knob directly.
                SoundAnim.enabled = true;
                SoundAnim.Play(Constants.ANIMATION_TOGGLE + "0");
                StartCoroutine(SFXDelay(0.25f, false));
            }
            else
            {

                SoundAnim.gameObject.transform.GetChild(0).transform.localPosition = new Vector3(-57, SoundAnim.gameObject.transform.GetChild(0).transform.localPosition.y, SoundAnim.gameObject.transform.GetChild(0).transform.localPosition.z);
                StartCoroutine(SFXDelay(0, false));

            }
        }
        else
        {


            if (isChange)
            {

                SoundAnim.enabled = true;
                SoundAnim.Play(Constants.ANIMATION_TOGGLE + "1");
                StartCoroutine(SFXDelay(0.25f, true));
            }
            else
            {

                SoundAnim.gameObject.transform.GetChild(0).transform.localPosition = new Vector3(57, SoundAnim.gameObject.transform.GetChild(0).transform.localPosition.y, SoundAnim.gameObject.transform.GetChild(0).transform.localPosition.z);
                StartCoroutine(SFXDelay(0, true));

            }

        }
    }

    /// <summary>
    /// Used by both SFXButtons paths: del is 0 for an immediate redraw and 0.25 for an animated
    /// one, and isTrue picks the enabled or disabled sprite pair.
    /// </summary>
    IEnumerator SFXDelay(float del, bool isTrue)
    {
        yield return new WaitForSeconds(del);

        if (isTrue)
        {
            SoundToggleLine.sprite = ToggleLineEnableSpr;
            SoundKnob.sprite = KnobEnableSpr;
        }
        else
        {
            SoundToggleLine.sprite = ToggleLineDisableSpr;
            SoundKnob.sprite = KnobDisableSpr;
        }

    }

    public void MusicButtons(bool isChange = false)
    {
        if (isChange)
        {
            AlneZo.PhoenixSound.Instance.ToggleMusic();
        }



        // The mapping runs the other way from SFXButtons: a true result applies the disabled
        // sprites at x = -43.7 with clip suffix 2, and false applies the enabled sprites at 43.7
        // with suffix 3.
        if (PhoenixUtilityModel.GetMusic())
        {
            if (isChange)
            {

                MusicAnim.enabled = true;
                MusicAnim.Play(Constants.ANIMATION_TOGGLE + "2");
                StartCoroutine(MusicDelay(0.25f, false));
            }
            else
            {

                MusicAnim.gameObject.transform.GetChild(0).transform.localPosition = new Vector3(-43.7f, MusicAnim.gameObject.transform.GetChild(0).transform.localPosition.y, MusicAnim.gameObject.transform.GetChild(0).transform.localPosition.z);
                StartCoroutine(MusicDelay(0, false));


            }

        }
        else
        {
            if (isChange)
            {
                MusicAnim.enabled = true;
                MusicAnim.Play(Constants.ANIMATION_TOGGLE + "3");
                StartCoroutine(MusicDelay(0.25f, true));
            }
            else
            {
                MusicAnim.gameObject.transform.GetChild(0).transform.localPosition = new Vector3(43.7f, MusicAnim.gameObject.transform.GetChild(0).transform.localPosition.y, MusicAnim.gameObject.transform.GetChild(0).transform.localPosition.z);
                StartCoroutine(MusicDelay(0, true));
            }
        }


    }

    IEnumerator MusicDelay(float del, bool isTrue)
    {
        yield return new WaitForSeconds(del);

        if (isTrue)
        {
            MusicToggleLine.sprite = ToggleLineEnableSpr;
            MusicKnob.sprite = KnobEnableSpr;
        }
        else
        {
            MusicToggleLine.sprite = ToggleLineDisableSpr;
            MusicKnob.sprite = KnobDisableSpr;
        }


    }

    public void AdblockButton()
    {
        CommonScript.Instance.ActivateAdblock();
    }

    public void RestorePurchaseButton()
    {
        CommonScript.Instance.RestorePurchase();
    }

    public void RateUsButton()
    {
        CommonScript.Instance.RateUs();
    }

    public void FacebookButton()
    {
        CommonScript.Instance.Facebook();
    }

    public void MoreGameButton()
    {
        CommonScript.Instance.MoreGames();
    }

    public void TutorialButton()
    {
    }

    /// <summary>
    /// pre is stored before the ad check, so whichever path later reaches CloseSettingUIDone knows
    /// where to return. When an ad is ready, this branch only records SettingUIOpen as the screen
    /// type and shows the ad; it does not call ShowSettingUIDone itself.
    /// </summary>
    public void ShowSettingUI(CommonScript.Panels pre)
    {
        isPauseOpen = pre;

        if (AlneZo.PhoenixAds.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes
                .SettingUIOpen);
            AlneZo.PhoenixAds.Instance.InterstitialAds();
        }
        else
        {
            ShowSettingUIDone();
        }
    }

    public void ShowSettingUIDone()
    {
        HomeScript.Instance. HomePanel.SetActive(false);
        // Both animators are turned off so that the knob positions written directly by SFXButtons
        // and MusicButtons are not driven by the toggle clips.
        MusicAnim.enabled = false;
        SoundAnim.enabled = false;
        SFXButtons();
        MusicButtons();
        SettingPanel.SetActive(true);
    }

    public void CloseSettingUI()
    {
        AlneZo.PhoenixSound.Instance.ButtonClickSound();

        if (AlneZo.PhoenixAds.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes
                .SettingUIClose);
            AlneZo.PhoenixAds.Instance.InterstitialAds();
        }
        else
        {
            CloseSettingUIDone();
        }
    }

    public void CloseSettingUIDone()
    {
        SettingPanel.SetActive(false);

        // Home and GameOver both bring back the home panel; Pause brings back the pause panel.
        if (isPauseOpen == CommonScript.Panels.Pause)
        {
            PauseScript.Instance.PausePanel.SetActive(true);
        }

        else if (isPauseOpen == CommonScript.Panels.Home)
        {
            HomeScript.Instance. HomePanel.SetActive(true);
        }
        else if (isPauseOpen == CommonScript.Panels.GameOver)
        {
            HomeScript.Instance. HomePanel.SetActive(true);
        }

        isPauseOpen = CommonScript.Panels.None;
    }
}
