/*
 * Opens and closes the character panel. When an interstitial is ready, it records which screen
 * transition is pending and shows the ad instead of switching at once. Otherwise it calls the
 * matching Done method directly.
 */
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour
{
    #region Singleton 
    public static CharacterScript Instance;
    void Awake()
    {
        Instance = this;
    }
    #endregion
    public GameObject CharacterPanel;

    public GameObject[] CharInfo;

    public void ShowCharacterUI()
    {
        if(PhoenixAds.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.CharacterUIOpen);
            PhoenixAds.Instance.InterstitialAds(false);
        }
        else
        {
            ShowCharacterUIDone();
        }
        
    }
    /// <summary>
    /// Opening the panel also clears the home notification badge, resetting the count to 0 and its
    /// text to "0".
    /// </summary>
    public void ShowCharacterUIDone()
    {
        HomeScript.Instance.HomePanel.SetActive(false);
        HomeScript.Instance.Notification.SetActive(false);
        GameManager.instance.notiCount = 0;
        HomeScript.Instance.NotificationText.text = "0";
        CharacterPanel.SetActive(true);
    }
    public void CloseCharacterUI()
    {
        PhoenixSound.Instance.ButtonClickSound();
        if(PhoenixAds.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.CharacterUIClose);
            PhoenixAds.Instance.InterstitialAds(false);
        }
        else
        {
            CloseCharacterUIDone();
        }
    }

    /// <summary>
    /// Hides the character panel and shows the home panel again, the reverse of
    /// ShowCharacterUIDone.
    /// </summary>
    public void CloseCharacterUIDone()
    {
        CharacterPanel.SetActive(false);
        HomeScript.Instance.HomePanel.SetActive(true);
    }
    /// <summary>
    /// Plays the click sound and then reads the active-player entry from the database.
    /// </summary>
    public void CharacterButton(int ind) {
        PhoenixSound.Instance.ButtonClickSound();
        GetCharacterData();
    }

    private void GetCharacterData()
    {
        var characterString = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KActivePlayer);
    }
}
