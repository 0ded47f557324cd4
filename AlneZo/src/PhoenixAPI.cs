/*
 * Decides at startup whether to fetch remote configuration, using dates and tick counts kept in
 * DatabaseScript, and then makes every model reload its settings from storage. Start either asks
 * for a permission first or calls ApiCall straight away; when the permission flow ends,
 * PermissionDone waits one second and then calls ApiCall. ApiCallSaveInDB writes each
 * keyword/value pair of the config and cross-promo responses into storage. It also caches the raw
 * config response so SetUpdatedPreviousData can replay it after a failure. Every path ends in
 * DataUpdate, which loads the models in a fixed order and raises PhoenixAPIModel.DataUpdated.
 */
using System;
using System.Collections;
using AlneZo;
using UnityEngine;

public class PhoenixAPI : Singleton<PhoenixAPI>
{
    public PhoenixAPI()
    {
    }

    /// <summary>
    /// Models read whatever the last write left in storage, whether a fetch happened or not;
    /// SetDataUpdate(true) comes last so DataUpdated listeners run only after every model above has
    /// loaded.
    /// </summary>
    private void DataUpdate()
    {
        PhoenixLogger.SetData();
        PhoenixSecurityModel.SetData();
        PhoenixOfferModel.SetData();
        MarketModel.SetData();
        PhoenixAdsModel.SetData();
        PhoenixGameInfoModel.SetData();
        PhoenixNotificationModel.SetData();
        PhoenixRatingModel.SetData();
        PhoenixRemoveAdsPopModel.SetData();
        GameManagerModel.SetData();
        VersionModel.SetData();
        PhoenixStoreModel.SetData();
        PhoenixIAPModel.SetData();
        PhoenixCrossPromoModel.SetData();
        PhoenixAPIModel.SetDataUpdate(true);
    }

    /// <summary>
    /// When checkPackageAppIsPresent is false, location is requested and ApiCall runs without
    /// waiting for the answer. When it is true and storage write is not yet granted, ApiCall is
    /// deferred until the permission callbacks call PermissionDone.
    /// </summary>
    private void Start()
    {
        MarketModel.SetMarketBundleId();
        if (!MarketingScript.checkPackageAppIsPresent())
        {
            Singleton<PhoenixAndroidPermission>.Instance.RequestPermission(AndroidPermission.ACCESS_FINE_LOCATION);
            ApiCall();
            return;
        }
        if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            ApiCall();
            return;
        }
        Singleton<PhoenixAndroidPermission>.Instance.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE);
    }

    /// <summary>
    /// Runs ApiCall one second after the permission flow reports back through PermissionDone.
    /// </summary>
    private IEnumerator SC_PermissionDone()
    {
        yield return new WaitForSeconds(1f);
        ApiCall();
        yield break;
    }

    public void PermissionDone()
    {
        base.StartCoroutine(SC_PermissionDone());
    }

    /// <summary>
    /// After deciding whether to fetch or reuse, this records the session start and interstitial
    /// tick strings, tracks version changes, and starts the notification, update-check, HUD and
    /// interstitial calls.
    /// </summary>
    public void ApiCall()
    {
        string data = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate, string.Empty);
        // An empty install date marks the first launch; install day and install ticks are written
        // after the first load, and today's call date only when it fetched.
        if (data == string.Empty)
        {
            // Offline first launch leaves KAPICallToday unset, so the next online launch fetches.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                DataUpdate();
            }
            else
            {
                ApiCallSaveInDB();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, DateTime.Now.ToString(StringTable.噵), true);
            }
            // KMApiLastTime is stamped on first launch even when nothing was fetched, so
            // MarketUserApiConfig measures its interval from first launch.
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, DateTime.Now.Ticks.ToString(), true);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledDate, DateTime.Now.ToString(StringTable.噵), true);
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString(), true);
        }
        else
        {
            // Runs only on later launches, before the daily check reads any dates.
            InstallDateCorrection();
            data = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, string.Empty);
            // A stored call date equal to today's formatted date means a fetch already happened
            // today; the offline branch below does not update that date, so the next online launch
            // that day still fetches.
            if (data == DateTime.Now.ToString(StringTable.噵))
            {
                DataUpdate();
            }
            else if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                DataUpdate();
            }
            else
            {
                ApiCallSaveInDB();
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAPICallToday, DateTime.Now.ToString(StringTable.噵), true);
            }
        }
        MarketingScript.NewDate();
        PhoenixAdsModel.GameStartTime = DateTime.Now.Ticks.ToString();
        // On first run the version is only stored; afterwards a stored version that differs from
        // Application.version stamps KAppUpdatedTime once before being overwritten.
        data = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, string.Empty);
        if (data == string.Empty)
        {
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, Application.version, true);
        }
        else
        {
            if (data != Application.version)
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppUpdatedTime, DateTime.Now.Ticks.ToString(), true);
            }
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KCurrentVersion, Application.version, true);
        }
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming while the
        // game runs.
        Screen.sleepTimeout = -1;
        Singleton<PhoenixNotification>.Instance.SetWeeklyNotification(true);
        Singleton<VersionUpdater>.Instance.CheckUpdateAvailable();
        HudScript.Instance.HudDeactivated();
        PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();
        Singleton<PhoenixAds>.Instance.InterstitialAds(true);
        // Last, as its geo lookup fails where the lookup service cannot be reached.
        CountryModel.SetData();
    }

    /// <summary>
    /// Time-based refetch, separate from ApiCall's daily check. It fetches when no last-fetch ticks
    /// are stored, or when at least StringTable.垵 seconds have passed since them; otherwise it only
    /// reloads the models. For example, if that threshold were 3600 and the stored time were 90
    /// minutes ago, 5400 &gt;= 3600 leads to a fetch and a new stamp. Both fetch paths reach
    /// DataUpdate through ApiCallSaveInDB.
    /// </summary>
    public void MarketUserApiConfig()
    {
        string data = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, string.Empty);
        if (data == string.Empty)
        {
            ApiCallSaveInDB();
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, DateTime.Now.Ticks.ToString(), true);
            return;
        }
        DateTime t = new DateTime(Convert.ToInt64(data));
        if (DateTime.Now.Subtract(t).TotalSeconds >= Convert.ToDouble(StringTable.垵))
        {
            ApiCallSaveInDB();
            DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KMApiLastTime, DateTime.Now.Ticks.ToString(), true);
            return;
        }
        DataUpdate();
    }

    /// <summary>
    /// A stored install tick count greater than the current one is replaced by the ticks of seven
    /// days before now; an empty or earlier value is left as it is.
    /// </summary>
    private void InstallDateCorrection()
    {
        string data = DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, string.Empty);
        if (data != string.Empty)
        {
            if (Convert.ToInt64(data) > Convert.ToInt64(DateTime.Now.Ticks.ToString()))
            {
                DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.AddDays(-7.0).Ticks.ToString(), true);
            }
        }
    }

    /// <summary>
    /// HttpScript.Get returns the body as a string that is used right away. An empty response or
    /// status false leaves storage as it was. Any exception thrown inside the try, from either
    /// parse or the second fetch, replays the cached config; DataUpdate runs in every case.
    /// </summary>
    private void ApiCallSaveInDB()
    {
        string text = Singleton<HttpScript>.Instance.Get(PhoenixAPIModel.getLink());
        try
        {
            if (text != string.Empty)
            {
                PhoenixAPIModel.RootObjectAPIJsonResponse rootObjectAPIJsonResponse = JsonUtility.FromJson<PhoenixAPIModel.RootObjectAPIJsonResponse>(text);
                if (rootObjectAPIJsonResponse.status)
                {
                    PhoenixAPIModel.RootObjectAPIJsonResponse.KeyValueDisc[] data = rootObjectAPIJsonResponse.data;
                    for (int i = 0; i < data.Length; i++)
                    {
                        DatabaseScript.SetDataWithoutKey(data[i].keyword, data[i].value, true);
                    }
                    // Only a config response with status true is cached whole;
                    // SetUpdatedPreviousData reads it back from here.
                    DatabaseScript.SetDataWithoutKey(StringTable.垶, text, true);
                }
            }
            // The cross-promo fetch runs even when the config response was empty or failed its
            // status check; its response is written key by key but never cached.
            text = Singleton<HttpScript>.Instance.Get(PhoenixAPIModel.getCrossPromoLink());
            if (text != string.Empty)
            {
                PhoenixAPIModel.RootObjectAPIJsonResponse crossPromoResponse = JsonUtility.FromJson<PhoenixAPIModel.RootObjectAPIJsonResponse>(text);
                if (crossPromoResponse.status)
                {
                    PhoenixAPIModel.RootObjectAPIJsonResponse.KeyValueDisc[] crossPromoData = crossPromoResponse.data;
                    for (int i = 0; i < crossPromoData.Length; i++)
                    {
                        DatabaseScript.SetDataWithoutKey(crossPromoData[i].keyword, crossPromoData[i].value, true);
                    }
                }
            }
        }
        catch
        {
            SetUpdatedPreviousData();
        }
        DataUpdate();
    }

    /// <summary>
    /// Rewrites each keyword/value pair from the last cached config response and does nothing when
    /// none is cached; cross-promo values are not restored.
    /// </summary>
    private void SetUpdatedPreviousData()
    {
        string cachedResponse = DatabaseScript.GetDataWithoutKey(StringTable.垶, string.Empty);
        if (cachedResponse != string.Empty)
        {
            PhoenixAPIModel.RootObjectAPIJsonResponse rootObjectAPIJsonResponse = JsonUtility.FromJson<PhoenixAPIModel.RootObjectAPIJsonResponse>(cachedResponse);
            if (rootObjectAPIJsonResponse.status)
            {
                PhoenixAPIModel.RootObjectAPIJsonResponse.KeyValueDisc[] data = rootObjectAPIJsonResponse.data;
                for (int i = 0; i < data.Length; i++)
                {
                    DatabaseScript.SetDataWithoutKey(data[i].keyword, data[i].value, true);
                }
            }
        }
    }
}
