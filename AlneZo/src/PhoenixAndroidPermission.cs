/*
 * Drives Android runtime permission requests for the startup flow and reports back to PhoenixAPI.
 * RequestPermission stores the pending permission in currentPermission and hands three callbacks
 * to UniAndroidPermission, and those callbacks branch on that field. A grant of anything other
 * than fine location chains a location request and then resumes PhoenixAPI through PermissionDone.
 * A denial of a non-location permission shows a native permission popup. AndroidPermissionPage
 * sets IsPermissionOpen before its Java calls so that OnApplicationPause can finish the flow when
 * the app resumes.
 */
using System;
using AlneZo;
using UnityEngine;

public class PhoenixAndroidPermission : Singleton<PhoenixAndroidPermission>
{
    /// <summary>
    /// Set just before each request so the shared callbacks know which permission the answer
    /// belongs to.
    /// </summary>
    internal static AndroidPermission currentPermission;

    /// <summary>
    /// Cleared by OnAllow, by resume handling once storage write is granted, or when
    /// AndroidPermissionPage throws.
    /// </summary>
    internal static bool IsPermissionOpen;

    /// <summary>
    /// Empty means not yet checked; otherwise the stored text is read back with Convert.ToBoolean.
    /// </summary>
    private static string alreadyOurUserCheack = string.Empty;

    public PhoenixAndroidPermission()
    {
    }

    /// <summary>
    /// After a location grant, nothing happens unless checkPackageAppIsPresent is false, in which
    /// case the HUD is deactivated.
    /// </summary>
    private void OnAllow()
    {
        IsPermissionOpen = false;
        if (currentPermission != AndroidPermission.ACCESS_FINE_LOCATION)
        {
            RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
            HudScript.Instance.HudActivated();
            Singleton<PhoenixAPI>.Instance.PermissionDone();
            return;
        }
        else if (!MarketingScript.checkPackageAppIsPresent())
        {
            HudScript.Instance.HudDeactivated();
            return;
        }
    }

    /// <summary>
    /// A non-location denial shows the native permission popup; a location denial only deactivates
    /// the HUD, and only when checkPackageAppIsPresent is false.
    /// </summary>
    private void OnDeny()
    {
        if (currentPermission != AndroidPermission.ACCESS_FINE_LOCATION)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Permission);
            return;
        }
        else if (!MarketingScript.checkPackageAppIsPresent())
        {
            HudScript.Instance.HudDeactivated();
            return;
        }
    }

    /// <summary>
    /// Handled the same way as OnDeny.
    /// </summary>
    private void OnDenyAndNeverAskAgain()
    {
        if (currentPermission != AndroidPermission.ACCESS_FINE_LOCATION)
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Permission);
            return;
        }
        else if (!MarketingScript.checkPackageAppIsPresent())
        {
            HudScript.Instance.HudDeactivated();
            return;
        }
    }

    /// <summary>
    /// Returns false without requesting anything for a non-location permission when
    /// checkPackageAppIsPresent is false. Fine location is requested even if it is already granted.
    /// Other permissions already held return true at once, and no callback fires.
    /// </summary>
    public bool RequestPermission(AndroidPermission AndroirdParam)
    {
        if (AndroirdParam == AndroidPermission.ACCESS_FINE_LOCATION || MarketingScript.checkPackageAppIsPresent())
        {
            if (AndroirdParam != AndroidPermission.ACCESS_FINE_LOCATION && UniAndroidPermission.IsPermitted(AndroirdParam))
            {
                return true;
            }
            currentPermission = AndroirdParam;
            UniAndroidPermission.RequestPermission(AndroirdParam, new Action(OnAllow), new Action(OnDeny), new Action(OnDenyAndNeverAskAgain));
            return true;
        }
        return false;
    }

    /// <summary>
    /// The first result is kept for the life of the process, so a later grant does not change the
    /// answer.
    /// </summary>
    public bool CheckOurMarketingUser()
    {
        if (alreadyOurUserCheack == string.Empty)
        {
            if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            {
                alreadyOurUserCheack = StringTable.噱;
                return true;
            }
            alreadyOurUserCheack = StringTable.噡;
            return false;
        }
        return Convert.ToBoolean(alreadyOurUserCheack);
    }

    /// <summary>
    /// On resume with checkPackageAppIsPresent true: if storage write is still not granted after
    /// AndroidPermissionPage, the popup shows again and the flag stays set. If it was granted, the
    /// same steps as OnAllow run and the flag clears.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (!pause && MarketingScript.checkPackageAppIsPresent())
        {
            if (!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE) && IsPermissionOpen)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Permission);
                return;
            }
            if (IsPermissionOpen)
            {
                RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
                HudScript.Instance.HudActivated();
                Singleton<PhoenixAPI>.Instance.PermissionDone();
                IsPermissionOpen = false;
            }
        }
    }

    /// <summary>
    /// Acts only while storage write is not granted. The using blocks dispose each Java reference
    /// in reverse order, and any exception is logged after the flag is reset.
    /// </summary>
    public void AndroidPermissionPage()
    {
        if (!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            IsPermissionOpen = true;
            try
            {
                using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(StringTable.嘩))
                {
                    using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>(StringTable.嘪))
                    {
                        using (AndroidJavaClass androidJavaClass2 = new AndroidJavaClass(StringTable.垻))
                        {
                            using (AndroidJavaObject androidJavaObject2 = androidJavaClass2.CallStatic<AndroidJavaObject>(StringTable.垼, new object[]
                            {
                                StringTable.垽,
                                Application.identifier,
                                null
                            }))
                            {
                                using (AndroidJavaObject androidJavaObject3 = new AndroidJavaObject(StringTable.嘱, new object[]
                                {
                                    StringTable.垾,
                                    androidJavaObject2
                                }))
                                {
                                    androidJavaObject3.Call<AndroidJavaObject>(StringTable.垿, new object[]
                                    {
                                        StringTable.埀
                                    });
                                    androidJavaObject3.Call<AndroidJavaObject>(StringTable.埁, new object[]
                                    {
                                        268435456
                                    });
                                    androidJavaObject.Call(StringTable.嘸, new object[]
                                    {
                                        androidJavaObject3
                                    });
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IsPermissionOpen = false;
                Debug.LogException(ex);
            }
        }
    }
}
