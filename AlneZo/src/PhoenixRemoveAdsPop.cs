using System;
using AlneZo;

/// <summary>
/// The remove-ads popup on the home screen: games are counted at each game over, and once
/// GameCounter games and MiniSec seconds since install have passed the popup shows, while the
/// settings enable it and no purchase has been made.
/// </summary>
public static class PhoenixRemoveAdsPop
{
    private const string CounterKey = "RemoveAdsPopCounter";

    public static void IncrementCounter()
    {
        int counter = DefaultValues.Int(DatabaseScript.GetDataWithoutKey(CounterKey, string.Empty), 0);
        DatabaseScript.SetDataWithoutKey(CounterKey, (counter + 1).ToString(), true);
    }

    public static void RemovePopUpHomeScreen()
    {
        PhoenixRemoveAdsPopModel.isRemovePopUpShow = PhoenixRemoveAdsPopModel.isShow
            && DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone, string.Empty) == string.Empty;
        if (!PhoenixRemoveAdsPopModel.isRemovePopUpShow)
        {
            return;
        }
        int counter = DefaultValues.Int(DatabaseScript.GetDataWithoutKey(CounterKey, string.Empty), 0);
        long installed = Convert.ToInt64(DatabaseScript.GetData(PhoenixDatabaseKey.DatabaseKey.KAppInstalledTime, DateTime.Now.Ticks.ToString()));
        if (counter >= PhoenixRemoveAdsPopModel.GameCounter && DateTime.Now.Subtract(new DateTime(installed)).TotalSeconds >= PhoenixRemoveAdsPopModel.RemoveAdsPopupShowInSec)
        {
            DatabaseScript.SetDataWithoutKey(CounterKey, 0.ToString(), true);
            PhoenixAdblock.Instance.ShowAdblockPopUp();
        }
    }

    public static void FirstPurchase()
    {
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone, MyStrings.True_Bool, true);
    }
}
