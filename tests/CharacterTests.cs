/*
 * Checks character unlocking: buying a plane with coins, the not-enough-coins popup, a selection
 * kept across restarts, and skins unlocked by score goals at game over with the home badge
 * counting them.
 */
using AlneZo;
using UnityEngine;
using Xunit;

public class CharacterTests
{
    static CharacterManager Slot(int i) { return Play.Find<CharacterManager>("Character" + i); }

    [Fact]
    public void BuyingWithEnoughCoinsUnlocksAndSelectingSetsThePlaneAcrossRestarts()
    {
        string data;
        using (var host = Play.Start(Play.Store("\"DefaultCoins\":\"250\"")))
        {
            data = host.DataFolder;
            host.Run("click HomeScript.Character", "frames 1");
            Assert.Contains("panel CharacterPanel", host.Run("state"));
            Assert.Equal("100/200", Play.Text("CharacterPanel/Character1/Info"));
            Assert.True(Slot(0).unlocked);
            Assert.False(Slot(1).unlocked);

            // Buying slot 1 from 250 coins is expected to leave 50, so slot 2 is then refused with
            // the Not Enough Coins popup.
            host.Run("click Character1/CharacterManager.ButtonClicked");
            Assert.True(Slot(1).unlocked);
            Assert.Equal(50, Singleton<CoinManager>.Instance.Coins);
            host.Run("click Character2/CharacterManager.ButtonClicked");
            Assert.False(Slot(2).unlocked);
            Assert.Contains("Title=Not Enough Coins", host.Run("state"));

            // Clicking the owned slot again selects it and sets the player sprite to Plane1; the
            // second host checks that both the unlock and the sprite survive a restart.
            host.Run("click PhoenixPopup.CancelButton", "click Character1/CharacterManager.ButtonClicked");
            Assert.Equal("Plane1", GameManager.instance.player.GetComponent<SpriteRenderer>().sprite.name);
        }
        using (var again = Play.Start(Play.Store(""), dataFolder: data))
        {
            Assert.True(Slot(1).unlocked);
            Assert.Equal("Plane1", GameManager.instance.player.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    [Fact]
    public void AScoreThatMeetsAGoalUnlocksTheSkinAtGameOverAndBadgesIt()
    {
        using (var host = Play.Start(offline: true))
        {
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1");
            // A score of 210 added mid-game is expected to meet the goals of slots 1 and 2 but not
            // 3 once the revive is declined and the game-over frames pass, with the home badge
            // showing 2.
            ScoreManager.Instance.AddScore(210);
            host.Run("click ReviveScript.ShowReviveUI", "click ReviveScript.ReviveClose", "frames 70");
            Assert.True(Slot(1).unlocked);
            Assert.True(Slot(2).unlocked);
            Assert.False(Slot(3).unlocked);
            Assert.Equal("2", Play.Text("HomePanel/CharacterBadge/CharacterBadgeCount"));
        }
    }
}
