/*
 * Opens the game's popup for a request and, once the player presses OK, performs the action tied
 * to that request's condition. NativeRequest stores the condition and its message in
 * PhoenixPopupModel and shows PhoenixPopup. PhoenixPopup.OkButton later calls Confirm with
 * PhoenixPopupModel.CurrentCondition, so Confirm acts on whichever condition was set last.
 */
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// Requests the game makes of the player through its popup: NativeRequest opens PhoenixPopup with
    /// the condition's text, and Confirm carries out what the condition names once the player agrees.
    /// </summary>
    public class MobileNativeRequest : MonoBehaviour
    {
        public static void NativeRequest(PhoenixPopupModel.BtnCondition condition)
        {
            // UpdateAvailable has no message text of its own in PhoenixPopupModel, so its message
            // comes from VersionModel. Every other condition uses the model's stored text.
            string message = condition == PhoenixPopupModel.BtnCondition.UpdateAvailable ? VersionModel.Message : PhoenixPopupModel.GetMessage(condition);
            PhoenixPopupModel.UpdateItem(condition, message, true);
        }

        internal static void Confirm(PhoenixPopupModel.BtnCondition condition)
        {
            // A condition with no case here, such as Internet or PurchaseDone, does nothing on OK
            // beyond closing the popup.
            switch (condition)
            {
                case PhoenixPopupModel.BtnCondition.AdblockActivate:
                    PhoenixIAP.Instance.PurchaseButton(PhoenixIAPModel.TypePurchase.Adblock);
                    break;
                case PhoenixPopupModel.BtnCondition.RatingButton:
                case PhoenixPopupModel.BtnCondition.CompulsoryRating:
                    OpenStorePage();
                    // The current app version is stored under KRateUsVersion and saved at once, so
                    // it records which version the player was sent to rate.
                    DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KRateUsVersion, Application.version, true);
                    break;
                case PhoenixPopupModel.BtnCondition.UpdateAvailable:
                    OpenStorePage();
                    break;
                case PhoenixPopupModel.BtnCondition.MoreGamesShow:
                    Application.OpenURL(PhoenixGameInfoModel.HomePage);
                    break;
                case PhoenixPopupModel.BtnCondition.Exit:
                    Application.Quit();
                    break;
                case PhoenixPopupModel.BtnCondition.Permission:
                    PhoenixAndroidPermission.Instance.AndroidPermissionPage();
                    break;
            }
        }

        private static void OpenStorePage()
        {
            // Every platform other than Android, the editor included, opens the iOS store page
            // built from IosAppId.
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL(StringTable.垫 + Application.identifier);
            }
            else
            {
                Application.OpenURL("itms-apps://itunes.apple.com/app/id" + PhoenixGameInfoModel.IosAppId);
            }
        }
    }
}
