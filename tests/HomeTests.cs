/*
 * Checks that Escape raises the Exit popup only on the home screen with no panel over it, and not
 * while the store is open. It then checks that the popup's OK button requests quitting.
 */
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void TheBackKeyAsksToExitOnlyFromTheBareHomeScreenAndOkQuits()
    {
        using (var host = Play.Start(offline: true))
        {
            host.Run("click HomeScript.StoreButton", "key Escape", "frames 1");
            Assert.DoesNotContain("PopupPanel", host.Run("state"));
            host.Run("click StoreScript.CloseStoreUI", "key Escape", "frames 1");
            Assert.Contains("panel PopupPanel: Title=Exit", host.Run("state"));
            host.Run("click PhoenixPopup.OkButton");
            Assert.True(Application.QuitRequested);
        }
    }
}
