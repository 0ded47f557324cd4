/*
 * Handlers for menu buttons, each playing the click sound first. They open Facebook, show native
 * popups, restore purchases, show leaderboards and achievements, and share a text message.
 * Platform-specific paths use Unity's Java bridge on Android to inspect installed packages and to
 * start a share intent, and a native share call elsewhere.
 */
using UnityEngine;
using AlneZo;

public class CommonScript : Singleton<CommonScript>
{
    public enum Panels { Home, Pause, GameOver, None }

    #region Buttons    
    /// <summary>
    /// Android opens the app link only when the Facebook package is found. The editors always open
    /// the page link. All other platforms go through CheckiOSFacebookInstalled, which returns
    /// false, so they also open the page link.
    /// </summary>
    public void Facebook()
    {
        PhoenixSound.Instance.ButtonClickSound();
        if(Application.platform == RuntimePlatform.Android)
        {
            if(CheckAndroidFacebookInstalled())
            {
                Application.OpenURL(PhoenixGameInfoModel.FbAppLink);
            }
            else
            {
                Application.OpenURL(PhoenixGameInfoModel.Facebook_Page_Link);
            }
        }
        else if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            Application.OpenURL(PhoenixGameInfoModel.Facebook_Page_Link);
        }
        else
        {
            if(CheckiOSFacebookInstalled())
            {
                Application.OpenURL(PhoenixGameInfoModel.FbAppLink);
            }
            else
            {
                Application.OpenURL(PhoenixGameInfoModel.Facebook_Page_Link);
            }
        }
        
    }
    /// <summary>
    /// Asks the current activity's PackageManager for the installed package list (flags 0). It
    /// walks the list through JNI size/get calls and returns true on the first exact packageName
    /// match, or false after the whole list.
    /// </summary>
    private bool CheckAndroidFacebookInstalled()
    {
        string fbScheme = "com.facebook.katana";

        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject> ("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject> ("getPackageManager");
        AndroidJavaObject installedPackages = packageManager.Call<AndroidJavaObject> ("getInstalledPackages", 0);

        int count = installedPackages.Call<int> ("size");
        for (int i = 0; i < count; i++) {
            AndroidJavaObject p = installedPackages.Call<AndroidJavaObject> ("get", i);
            string packageName = p.Get<string> ("packageName");
            if(packageName.CompareTo(fbScheme) == 0)
            {
                return true;
            }
        }

        return false;
    }
    public static bool CheckiOSFacebookInstalled() {
        return false;
    }

    public void MoreGames()
    {
        PhoenixSound.Instance.ButtonClickSound();
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.MoreGamesShow);
    }

    /// <summary>
    /// The stored flag is upper-cased before comparing, so "false" or "False" shows the
    /// already-activated popup. Any other stored value shows the activation offer.
    /// </summary>
    public void ActivateAdblock()
    {
        PhoenixSound.Instance.ButtonClickSound();
        var activate = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsAdsShow);
        if(activate.ToUpper() == "FALSE")
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockAlreadyActivate);
        }
        else
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.AdblockActivate);
        }
    }

    public void RestorePurchase()
    {
        PhoenixSound.Instance.ButtonClickSound();
        PhoenixIAPManager.Instance.RestorePurchases();
    }

    public void RateUs()
    {
        PhoenixSound.Instance.ButtonClickSound();
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.RatingButton);
    }

    public void LeaderBoard()
    {
        PhoenixSound.Instance.ButtonClickSound();
        AlneZoervice.ShowLeaderboardUI();
    }

    public void Achievement()
    {
        PhoenixSound.Instance.ButtonClickSound();
        AlneZoervice.ShowAchievementsUI();
    }

    /// <summary>
    /// On Android, builds an ACTION_SEND intent carrying the share message as plain text and starts
    /// it from the current Unity activity. Other platforms hand the message to MobileNativeShare
    /// with an empty second argument.
    /// </summary>
    public void ShareMessage()
    {
        PhoenixSound.Instance.ButtonClickSound();
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"))
            {
                using (AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent"))
                {
                    // Each builder call returns the intent as a fresh AndroidJavaObject. The empty
                    // using blocks dispose those returned references straight away, while
                    // intentObject itself stays alive until its own using ends.
                    using (intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"))) { }
                    using (intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), PhoenixGameInfoModel.ShareMessage)) { }
                    using (intentObject.Call<AndroidJavaObject>("setType", "text/plain")) { }
                    AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
                    currentActivity.Call("startActivity", intentObject);
                }
            }
        }
        else
        {
            MobileNativeShare.ShareText(PhoenixGameInfoModel.ShareMessage, string.Empty);
        }
    }
    #endregion
}
