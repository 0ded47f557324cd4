/*
 * Decides when to ask the player for a store rating, using timestamps and version strings saved
 * through DatabaseScript. IsRateAfterPlayGame says whether the compulsory rating is due.
 * NotPlayingUntilRateUs turns that into a popup request and a flag that says whether play may go
 * on. IsRateUsAgain says whether an optional prompt may be shown.
 */
using UnityEngine;
using AlneZo;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PhoenixNativeSystem : MonoBehaviour
{
    public static PhoenixNativeSystem Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns false only when the rating is due and the device is online, after requesting the
    /// compulsory rating popup. When offline or not yet due, play may continue.
    /// </summary>
    public bool NotPlayingUntilRateUs()
    {
        if (IsRateAfterPlayGame())
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                AlneZo.MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.CompulsoryRating);
                return false;
            }
            else
            {
                return true;
            }
        }
        return true;
    }

    public bool IsRateUsAgain(bool isStore)
    {
        string tims = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone);

        // An empty purchase flag is required; once anything is stored there, no prompt is offered.
        if (tims == string.Empty)
        {
            tims = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion);
            if (tims == Application.version)
            {
                return false;
            }
            else
            {
                if (isStore)
                {
                    return true;
                }

                tims = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate);

                // Outside the store, the prompt waits for a day other than the install date,
                // compared as yyyy-MM-dd text.
                if (tims != System.DateTime.Now.ToString("yyyy-MM-dd"))
                {
                    return true;
                }
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public bool IsRateAfterPlayGame()
    {

        // The current time's ticks are passed as the second argument. If that value comes back,
        // the elapsed time is near zero and the rating is not yet due.
        string tim = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, System.DateTime.Now.Ticks.ToString());
        System.DateTime startTime = new System.DateTime(System.Convert.ToInt64(tim));

        // Example: with CompulsorySec at "300" and an install 400 seconds ago, 400 >= 300, so the
        // check goes on.
        if (System.DateTime.Now.Subtract(startTime).TotalSeconds >= System.Convert.ToDouble(PhoenixRatingModel.CompulsorySec))
        {
            string israteVersion = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion);

            if (israteVersion == Application.version)
            {
                return false;
            }

            tim = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppUpdatedTime);

            // After an update, the same wait also applies from the update time. With no update
            // time stored, install time alone decides.
            if (tim != string.Empty)
            {
                System.DateTime endUpdateTime = new System.DateTime(System.Convert.ToInt64(tim));

                if (System.DateTime.Now.Subtract(endUpdateTime).TotalSeconds >= System.Convert.ToDouble(PhoenixRatingModel.CompulsorySec))
                {
                    return true;
                }

                return false;
            }
            return true;
        }
        return false;
    }
}
