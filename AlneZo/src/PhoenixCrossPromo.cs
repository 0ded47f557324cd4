/*
 * Shows a cross-promotion panel for one randomly chosen entry of PhoenixCrossPromoModel.crossList.
 * ShowCrossPromoUI hides the panel and labels first. If the device is online, the promo is
 * enabled, the minimum time since install has passed and the list is non-empty, it starts a
 * coroutine. That coroutine picks an entry and asks PhoenixCrossPromoDownloader for the icon if it
 * is not yet downloaded. It polls every frame until the entry is flagged downloaded, then fills in
 * the name, button text, icon and labels. PromoClick launches the app if it is installed on
 * Android, otherwise opens a store address; on other platforms it opens the iOS store link.
 */
using System;
using System.Collections;
using System.Linq;
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

public class PhoenixCrossPromo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one referenced.
    /// </summary>
    public static PhoenixCrossPromo Instance;

    public GameObject LandScapePanel;

    /// <summary>
    /// Holds the Android package name on Android and the iOS URL schema elsewhere; the coroutine
    /// sets it and PromoClick reads it.
    /// </summary>
    private string CurrentPlatformBundle = string.Empty;

    /// <summary>
    /// Stays empty until the coroutine has picked an entry on a non-Android platform.
    /// </summary>
    private string iOSStoreLink = string.Empty;

    private int currentSelectedIndex;

    private bool isImageDownloaded;

    public RawImage rawImage;

    public Text GameNameText;

    public Text GameButtonText;

    public GameObject[] GameAdsLabes;

    /// <summary>
    /// AdjustmentObject entries sit at InitPos while the panel is hidden and move to UpdatePos once
    /// an entry is picked.
    /// </summary>
    public Vector3 InitPos;

    public Vector3 UpdatePos;

    public GameObject[] AdjustmentObject;

    private void Awake()
    {
        Instance = this;
        LandScapePanel.SetActive(false);
    }

    /// <summary>
    /// The reset happens before the checks, so a failed check leaves everything hidden.
    /// </summary>
    public void ShowCrossPromoUI()
    {
        isImageDownloaded = false;
        LandScapePanel.SetActive(false);
        for (int i = 0; i < AdjustmentObject.Length; i++)
        {
            AdjustmentObject[i].transform.localPosition = InitPos;
        }
        for (int i = 0; i < GameAdsLabes.Length; i++)
        {
            GameAdsLabes[i].SetActive(false);
        }
        if (Application.internetReachability == NetworkReachability.NotReachable || !PhoenixCrossPromoModel.IsShow || !MinimumTimeAchive())
        {
            return;
        }
        if (PhoenixCrossPromoModel.crossList.Count > 0)
        {
            base.StartCoroutine(WaitForGameInfoDownload());
        }
    }

    private IEnumerator WaitForGameInfoDownload()
    {
        yield return new WaitForSeconds(0.1f);
        // The integer Random.Range excludes its upper bound: with 3 entries the index is 0, 1 or
        // 2.
        currentSelectedIndex = UnityEngine.Random.Range(0, PhoenixCrossPromoModel.crossList.Count);
        if (Application.platform == RuntimePlatform.Android)
        {
            CurrentPlatformBundle = PhoenixCrossPromoModel.crossList[currentSelectedIndex].Bundle;
        }
        else
        {
            CurrentPlatformBundle = PhoenixCrossPromoModel.crossList[currentSelectedIndex].urlschema_iOS;
            iOSStoreLink = PhoenixCrossPromoModel.crossList[currentSelectedIndex].iOSStorelink;
        }
        for (int i = 0; i < AdjustmentObject.Length; i++)
        {
            AdjustmentObject[i].transform.localPosition = UpdatePos;
        }
        // Only an entry not yet flagged is downloaded; the downloader sets IsDownloaded when it
        // finishes, which ends the wait below.
        if (!PhoenixCrossPromoModel.crossList[currentSelectedIndex].IsDownloaded)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Singleton<PhoenixCrossPromoDownloader>.Instance.DownLoadImage(PhoenixCrossPromoModel.crossList[currentSelectedIndex], PhoenixCrossPromoModel.crossList[currentSelectedIndex].ic_Android, RuntimePlatform.Android);
            }
            else
            {
                Singleton<PhoenixCrossPromoDownloader>.Instance.DownLoadImage(PhoenixCrossPromoModel.crossList[currentSelectedIndex], PhoenixCrossPromoModel.crossList[currentSelectedIndex].ic_iOS, RuntimePlatform.IPhonePlayer);
            }
        }
        // Matches the entry by Name rather than by index, checking once per frame.
        while (!CheckCurrentImageDownloaded(PhoenixCrossPromoModel.crossList[currentSelectedIndex].Name))
        {
            yield return null;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            // Button text depends on whether the Android package is installed; other platforms
            // always get the not-installed text.
            if (checkPackageAppIsPresent(CurrentPlatformBundle))
            {
                GameNameText.text = PhoenixCrossPromoModel.crossList[currentSelectedIndex].Name;
                GameButtonText.text = StringTable.喲;
            }
            else
            {
                GameNameText.text = PhoenixCrossPromoModel.crossList[currentSelectedIndex].Name;
                GameButtonText.text = StringTable.喳;
            }
        }
        else
        {
            GameNameText.text = PhoenixCrossPromoModel.crossList[currentSelectedIndex].Name;
            GameButtonText.text = StringTable.喳;
        }
        // Turns on only the first two labels, so GameAdsLabes needs at least two elements.
        if (PhoenixCrossPromoModel.IsLabelShow)
        {
            GameAdsLabes[0].SetActive(true);
            GameAdsLabes[1].SetActive(true);
        }
        else
        {
            for (int i = 0; i < GameAdsLabes.Length; i++)
            {
                GameAdsLabes[i].SetActive(false);
            }
        }
        rawImage.texture = PhoenixCrossPromoModel.crossList[currentSelectedIndex].Icon;
        rawImage.enabled = true;
        isImageDownloaded = true;
        LandScapePanel.SetActive(true);
        yield break;
    }

    /// <summary>
    /// With no stored install time the default is now, giving zero elapsed seconds. For example, an
    /// install two days ago is 172800 seconds and passes when MiniSec is 172800 or less.
    /// </summary>
    private bool MinimumTimeAchive()
    {
        string data = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString());
        DateTime t = new DateTime(Convert.ToInt64(data));
        return DateTime.Now.Subtract(t).TotalSeconds >= Convert.ToDouble(PhoenixCrossPromoModel.MiniSec);
    }

    private bool CheckCurrentImageDownloaded(string gameName)
    {
        return PhoenixCrossPromoModel.crossList.Where((PhoenixCrossPromoModel.CrossPromoGamesList a) => a.IsDownloaded && a.Name == gameName).ToList<PhoenixCrossPromoModel.CrossPromoGamesList>().Count > 0;
    }

    /// <summary>
    /// Walks a Java list by index and reads a string field from each element; it returns true when
    /// CompareTo gives 0 against package. Non-Android platforms always return false.
    /// </summary>
    private bool checkPackageAppIsPresent(string package)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass androidJavaClass = new AndroidJavaClass(StringTable.嘩);
            AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>(StringTable.嘪);
            AndroidJavaObject androidJavaObject2 = androidJavaObject.Call<AndroidJavaObject>(StringTable.嘫, new object[0]);
            AndroidJavaObject androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>(StringTable.嘬, new object[]
            {
                0
            });
            int num = androidJavaObject3.Call<int>(StringTable.嘭, new object[0]);
            for (int i = 0; i < num; i++)
            {
                string a = androidJavaObject3.Call<AndroidJavaObject>(StringTable.嘮, new object[]
                {
                    i
                }).Get<string>(StringTable.嘯);
                if (a.CompareTo(package) == 0)
                {
                    return true;
                }
            }
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return false;
        }
        return false;
    }

    public void GameAdsInfoButton()
    {
        // Shows the info popup with PhoenixCrossPromoModel.Message as its text.
        PhoenixPopupModel.UpdateItem(PhoenixPopupModel.BtnCondition.CrossPromoInfo, PhoenixCrossPromoModel.Message, true);
    }

    /// <summary>
    /// If the Java call for the bundle throws, flag is set and nothing is launched; the Java
    /// references are disposed either way.
    /// </summary>
    public void PromoClick()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (this.checkPackageAppIsPresent(this.CurrentPlatformBundle))
            {
                bool flag = false;
                AndroidJavaClass androidJavaClass = new AndroidJavaClass(StringTable.嘩);
                AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>(StringTable.嘪);
                AndroidJavaObject androidJavaObject2 = androidJavaObject.Call<AndroidJavaObject>(StringTable.嘫, new object[0]);
                AndroidJavaObject androidJavaObject3 = null;
                try
                {
                    androidJavaObject3 = androidJavaObject2.Call<AndroidJavaObject>(StringTable.垪, new object[]
                    {
                        this.CurrentPlatformBundle
                    });
                }
                catch (Exception)
                {
                    flag = true;
                }
                if (!flag)
                {
                    androidJavaObject.Call(StringTable.嘸, new object[]
                    {
                        androidJavaObject3
                    });
                }
                androidJavaClass.Dispose();
                androidJavaObject.Dispose();
                androidJavaObject2.Dispose();
                if (androidJavaObject3 != null)
                {
                    androidJavaObject3.Dispose();
                }
            }
            else
            {
                // The app is not installed, so StringTable.垫 followed by the bundle name is
                // opened.
                Application.OpenURL(StringTable.垫 + CurrentPlatformBundle);
            }
        }
        else
        {
            // Opens iOSStoreLink, which is empty if the coroutine never picked an entry.
            Application.OpenURL(iOSStoreLink);
        }
    }
}
