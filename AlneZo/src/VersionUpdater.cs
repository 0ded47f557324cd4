using AlneZo;

/// <summary>
/// Tells the player when the settings name a newer version than the one running, and offers the
/// store page.
/// </summary>
public class VersionUpdater : Singleton<VersionUpdater>
{
    public void CheckUpdateAvailable()
    {
        if (VersionModel.IsNewerThanRunning())
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.UpdateAvailable);
        }
    }
}
