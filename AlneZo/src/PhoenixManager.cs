/*
 * Bootstraps the game's service objects once the scene starts. Each service gets its own copy of
 * Prefab, a name from RootConstants or a fixed string, and one or more components added at run
 * time. Awake publishes the instance as a static before Start runs. The product catalogue is built
 * partway through, just before the IAP object is created, so the purchase components find the list
 * already filled.
 */
using UnityEngine;

public class PhoenixManager : MonoBehaviour
{
    public static PhoenixManager Instance;
    public GameObject Prefab;

    void Awake()
    {
        // Instance is overwritten by whichever PhoenixManager woke last.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Prefab must be assigned, since every object below except the MobileNativeRequest one is
        // a clone of it.
        GameObject objAds = Instantiate(Prefab);
        objAds.name = RootConstants.GetInstance.PhoenixAds;
        objAds.AddComponent<AlneZo.PhoenixAds>();

        GameObject objScore = Instantiate(Prefab);
        objScore.name = RootConstants.GetInstance.ScoreManager;
        objScore.AddComponent<AlneZo.ScoreManager>();

        // Unlike the others, this object comes from a Resources prefab whose path equals its name.
        // Resources.Load returns null if no such prefab exists, and Instantiate then throws.
        GameObject game = (GameObject)Instantiate(Resources.Load(RootConstants.GetInstance.MobileNativeRequest, typeof(GameObject)));
        game.name = RootConstants.GetInstance.MobileNativeRequest;

        GameObject objCoin = Instantiate(Prefab);
        objCoin.name = RootConstants.GetInstance.CoinManager;
        objCoin.AddComponent<AlneZo.CoinManager>();

        // AddComponent runs a component's Awake at once. Calling this first means PhoenixIAP and
        // PhoenixIAPManager see the filled iapList from their first callback.
        PhoenixIAPModel.AddProduct();

        GameObject objIAP = Instantiate(Prefab);
        objIAP.name = RootConstants.GetInstance.PhoenixIAP;
        PhoenixIAP phoenixIAP = objIAP.AddComponent<PhoenixIAP>();
        AlneZo.PhoenixIAPManager phoenixiapmanager = objIAP.AddComponent<AlneZo.PhoenixIAPManager>();

        GameObject objCommon = Instantiate(Prefab);
        objCommon.name = "Common";
        CommonScript c = objCommon.AddComponent<CommonScript>();

        GameObject objAndroidPermission = Instantiate(Prefab);
        objAndroidPermission.name = RootConstants.GetInstance.PhoenixPermission;
        // Several objects carry two components, so those components share one GameObject and its
        // name.
        UniAndroidPermission uniandroidpermission = objAndroidPermission.AddComponent<UniAndroidPermission>();
        PhoenixAndroidPermission phoenixandroidpermission = objAndroidPermission.AddComponent<PhoenixAndroidPermission>();

        GameObject objHttp = Instantiate(Prefab);
        objHttp.name = "Http";
        HttpScript http = objHttp.AddComponent<HttpScript>();
        MarketingScript marketing = objHttp.AddComponent<MarketingScript>();

        GameObject objSharehandler = Instantiate(Prefab);
        objSharehandler.name = "NativeSharehandler";
        NativeSharehandler sharehandler = objSharehandler.AddComponent<NativeSharehandler>();

        GameObject objNoti = Instantiate(Prefab);
        objNoti.name = "PhoenixNotification";
        PhoenixNotification notification = objNoti.AddComponent<PhoenixNotification>();

        GameObject objVersionUpdater = Instantiate(Prefab);
        objVersionUpdater.name = "VersionUpdater";
        VersionUpdater versionupdater = objVersionUpdater.AddComponent<VersionUpdater>();

        GameObject objService = Instantiate(Prefab);
        objService.name = "AlneZoervice";
        AlneZoervice service = objService.AddComponent<AlneZoervice>();
        
        GameObject apiScript = Instantiate(Prefab);
        apiScript.name = "Api";
        apiScript.AddComponent<PhoenixAPI>();
    }
}
