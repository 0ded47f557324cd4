/*
 * Plays rounds through a GameHost and checks steering, missile scoring, fever, coin pickups,
 * revive and game over, and pausing. StartRound gives each test a host already in Playing. Missile
 * adds a rocket at a chosen point, aimed at the player and registered in GameManager.rockets.
 * Scatter moves every other rocket in that list far from the player and from each other, so a
 * frame's collisions involve only the test's own rockets. Tests advance time with Engine.Frame or
 * "frames" commands and read results from GameManager, ScoreManager, CoinManager and the state
 * text.
 */
using System.Linq;
using AlneZo;
using UnityEngine;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Starts offline, clicks Play and then start, runs one frame and asserts Playing, so every
    /// caller begins mid-round. The caller owns the returned host and disposes it.
    /// </summary>
    static GameHost StartRound()
    {
        var host = Play.Start(offline: true);
        host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1");
        Assert.Equal(GameManagerModel.GameState.Playing, GameManagerModel._gameState);
        return host;
    }

    /// <summary>
    /// Builds the rocket from the game's prefab under RocketBasement and adds it to rockets, so the
    /// game's per-frame code handles it like a spawned one. Callers that want an early burn out
    /// call SetTarget again with a shorter second argument.
    /// </summary>
    static RocketController Missile(Vector3 at)
    {
        GameManager gm = GameManager.instance;
        var rocket = Object.Instantiate(gm.rocketPrefab, gm.RocketBasement.transform).GetComponent<RocketController>();
        rocket.transform.position = at;
        rocket.SetTarget(gm.player.transform, 10f);
        gm.rockets.Add(rocket);
        return rocket;
    }

    /// <summary>Sends the missiles the spawner added far apart and far away, so only the test's own meet.</summary>
    static void Scatter(params RocketController[] keep)
    {
        GameManager gm = GameManager.instance;
        // Each moved rocket sits 100 units up and 100 + 10 * i units right of the player: the
        // first at (100, 100), the next at (110, 100), so none overlap. Rockets in keep stay where
        // they are, and with no arguments every rocket is moved.
        int i = 0;
        foreach (var r in gm.rockets.Where(r => !keep.Contains(r)))
            r.transform.position = gm.player.transform.position + new Vector3(100 + 10 * i++, 100, 0);
    }

    [Fact]
    public void DraggingSteersThePlaneAndMissilesAndCoinsArrive()
    {
        using (var host = StartRound())
        {
            // The first missile arrives on the round's first frame; later ones may meet and go.
            Assert.NotEmpty(GameManager.instance.rockets);
            // Pressing at 540,960 and moving to 940,960 drags 400 pixels right. After 90 frames
            // the plane's x must exceed 1.
            host.Run("down 540 960", "frames 1", "move 940 960", "frames 90");
            Vector3 plane = GameManager.instance.player.transform.position;
            Assert.True(plane.x > 1f, "the plane turned toward the drag: " + plane);
            // Exactly one coin must be lying in CoinBasement after those frames.
            Assert.Equal(1, GameManager.instance.CoinBasement.transform.childCount);
            string state = host.Run("state");
            Assert.Contains("panel PlayingPanel", state);
        }
    }

    [Fact]
    public void MissilesThatMeetScoreEightAndABurntOutMissileScoresThreeOrFour()
    {
        using (var host = StartRound())
        {
            GameManager gm = GameManager.instance;
            // Both rockets start on the same point, 8 units from the player in x and in y, so they
            // meet each other before either reaches the plane.
            Vector3 far = gm.player.transform.position + new Vector3(8, 8, 0);
            RocketController a = Missile(far), b = Missile(far);
            Scatter(a, b);
            // One frame lets the pair collide: the score goes from 0 to 8, and both leave rockets.
            host.Run("frames 1");
            Assert.Equal(8, ScoreManager.CurrentScore());
            Assert.DoesNotContain(a, gm.rockets);
            Assert.DoesNotContain(b, gm.rockets);

            // A missile flying across the plane's heading burns out once its life time is up.
            RocketController burning = Missile(gm.player.transform.position + new Vector3(-8, -8, 0));
            burning.SetTarget(gm.player.transform, 0.5f);
            burning.EnterTheScreen();
            // Up to 120 frames are run, with new rockets scattered before each, until willDieSoon
            // is set. The burn out adds 3 or 4 to the earlier 8, giving 11 or 12.
            for (int i = 0; i < 120 && !burning.willDieSoon; i++) { Scatter(burning); Engine.Frame(); }
            Assert.True(burning.willDieSoon);
            Assert.InRange(ScoreManager.CurrentScore(), 11, 12);
            // The on-screen InGameScore text must show the same score.
            Assert.Equal("Score=" + ScoreManager.CurrentScore(), "Score=" + Play.Text("InGameScore"));
        }
    }

    [Fact]
    public void StayingNearMissilesChargesFeverWhoseTrailCutsMissilesForMultipliedPoints()
    {
        using (var host = StartRound())
        {
            GameManager gm = GameManager.instance;
            // The rocket is put back 1 unit right of the plane every frame, for up to 160 frames,
            // until the long trail switches on.
            RocketController near = Missile(gm.player.transform.position + new Vector3(1f, 0, 0));
            for (int i = 0; i < 160 && !gm.player.longTrail.gameObject.activeSelf; i++)
            {
                near.transform.position = gm.player.transform.position + new Vector3(1f, 0, 0);
                Scatter(near);
                Engine.Frame();
            }
            Assert.True(gm.player.longTrail.gameObject.activeSelf, "fever started");
            Engine.Frame();
            // One more frame lets fever tilt the camera and change the plane's sprite away from
            // nowmalSprite.
            Assert.NotEqual(Vector3.zero, Camera.main.transform.localEulerAngles);
            Assert.NotEqual(SkyController.instance.nowmalSprite, gm.player.GetComponent<SpriteRenderer>().sprite);
            // The near rocket is taken out of rockets as well as destroyed. 20 frames with every
            // other rocket scattered then let the trail grow.
            gm.rockets.Remove(near);
            Object.Destroy(near.gameObject);
            for (int i = 0; i < 20; i++) { Scatter(); Engine.Frame(); }
            // A missile placed on the trail's middle point must be cut on the next frame.
            Vector3 onTrail = gm.player.longTrail.GetPosition(gm.player.longTrail.positionCount / 2);
            int before = ScoreManager.CurrentScore();
            RocketController cut = Missile(onTrail);
            Scatter(cut);
            host.Run("frames 1");
            // FeverValue has one leading character before the multiplier: a text such as x3 gives
            // 3. The gain must be between 3 and 5 times that value.
            int multiplier = int.Parse(Play.Text("FeverValue").Substring(1));
            Assert.InRange(ScoreManager.CurrentScore() - before, 3 * multiplier, 5 * multiplier);
            // 420 frames is 7 s at 60 frames a second. After that the trail is off and the camera
            // tilt is back to zero.
            host.Run("frames 420");
            Assert.False(gm.player.longTrail.gameObject.activeSelf, "fever ends after 7 s");
            Assert.Equal(Vector3.zero, Camera.main.transform.localEulerAngles);
        }
    }

    [Fact]
    public void ACoinPickupAddsTheStoreCoinValue()
    {
        using (var host = StartRound())
        {
            // 40 frames let a coin appear in CoinBasement; it is then moved onto the plane.
            host.Run("frames 40");
            Transform coin = GameManager.instance.CoinBasement.transform.GetChild(0);
            int coins = Singleton<CoinManager>.Instance.Coins;
            coin.position = GameManager.instance.player.transform.position;
            host.Run("frames 2");
            // The gain must equal PhoenixStoreModel.coin, and the picked coin must leave
            // CoinBasement.
            Assert.Equal(coins + PhoenixStoreModel.coin, Singleton<CoinManager>.Instance.Coins);
            Assert.Equal(0, GameManager.instance.CoinBasement.transform.childCount);
        }
    }

    /// <summary>
    /// Places a rocket exactly on the plane, scatters the rest and runs one frame so the hit
    /// registers.
    /// </summary>
    static void Crash()
    {
        GameManager gm = GameManager.instance;
        RocketController hit = Missile(gm.player.transform.position);
        Scatter(hit);
        Engine.Frame();
    }

    [Fact]
    public void ACrashOffersOneReviveThenTheRoundEndsAndTheBestScoreIsKept()
    {
        string data;
        using (var host = StartRound())
        {
            data = host.DataFolder;
            // 40 coins are added before the crash so there are coins for the revive price. The 120
            // points give a best score to check after the round.
            Singleton<CoinManager>.Instance.AddCoins(40, false);
            ScoreManager.Instance.AddScore(120);
            Crash();
            Assert.Equal(GameManagerModel.GameState.Revive, GameManagerModel._gameState);
            Assert.Contains("panel RevivePanel: ReviveCoins=" + PhoenixStoreModel.ReviveCoin, host.Run("state"));
            int coins = Singleton<CoinManager>.Instance.Coins;
            host.Run("click ReviveScript.CoinButton", "frames 1");
            Assert.Equal(coins - PhoenixStoreModel.ReviveCoin, Singleton<CoinManager>.Instance.Coins);
            Assert.Equal(GameManagerModel.GameState.Playing, GameManagerModel._gameState);
            // After the revive, no rocket may be within 1 unit of the plane, so play resumes
            // without an instant second hit.
            Assert.DoesNotContain(GameManager.instance.rockets, r => Vector3.Distance(r.transform.position, GameManager.instance.player.transform.position) < 1);

            // A second crash in the same round goes straight to GameOver with no revive offer.
            Crash();
            Assert.Equal(GameManagerModel.GameState.GameOver, GameManagerModel._gameState);
            // 70 frames bring back the home panel showing score 120 and best 120, and
            // ShareUIController must hold a screenshot texture.
            host.Run("frames 70");
            string state = host.Run("state");
            Assert.Contains("panel HomePanel", state);
            Assert.Contains("Score=120", state);
            Assert.Contains("best: 120", state);
            Assert.NotNull(ShareUIController.Instance.ImgTex);

            // A new round offers the revive again, so the limit counts per round.
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1");
            Crash();
            Assert.Equal(GameManagerModel.GameState.Revive, GameManagerModel._gameState);
        }
        // A new host on the same data folder must show BestScore=120, so the best is kept across
        // runs.
        using (var again = Play.Start(offline: true, dataFolder: data))
            Assert.Contains("BestScore=120", again.Run("state"));
    }

    [Fact]
    public void DecliningTheReviveEndsTheRoundAndTooFewCoinsOpenTheStore()
    {
        // Play.Store puts ReviveCoin 1000 inside store_details, so the player has too few coins
        // and CoinButton opens the store.
        using (var host = Play.Start(Play.Store("\"ReviveCoin\":\"1000\"")))
        {
            host.Run("click HomeScript.PlayButton", "click UImanager.startButtonClicked", "frames 1");
            Crash();
            host.Run("click ReviveScript.CoinButton");
            Assert.Contains("panel StorePanel", host.Run("state"));
            // Closing the store and declining the revive ends the round, and GameOverLayout must
            // exist after 70 frames.
            host.Run("click StoreScript.CloseStoreUI", "click ReviveScript.ReviveClose", "frames 70");
            Assert.Equal(GameManagerModel.GameState.GameOver, GameManagerModel._gameState);
            Assert.NotNull(GameObject.Find("GameOverLayout"));
        }
    }

    [Fact]
    public void PauseStopsPlayResumeGoesOnRestartScoresFromZeroAndHomeClearsTheField()
    {
        using (var host = StartRound())
        {
            // 30 points are added so that the restart's reset to 0 shows.
            ScoreManager.Instance.AddScore(30);
            // The host's pause and resume commands leave the game paused. PausePanel is still open
            // after resume, and the plane does not move over 30 frames.
            host.Run("pause");
            Assert.Equal(GameManagerModel.GameState.Paused, GameManagerModel._gameState);
            Vector3 plane = GameManager.instance.player.transform.position;
            host.Run("resume", "frames 30");
            Assert.Contains("panel PausePanel", host.Run("state"));
            Assert.True(Vector3.Distance(plane, GameManager.instance.player.transform.position) < 0.01f, "the plane stays while paused");

            // Only ResumeButton continues play; 10 frames must move the plane more than 0.3 units.
            host.Run("click PauseScript.ResumeButton", "frames 10");
            Assert.Equal(GameManagerModel.GameState.Playing, GameManagerModel._gameState);
            Assert.True(Vector3.Distance(plane, GameManager.instance.player.transform.position) > 0.3f, "the plane flies on");

            // Restart from the pause panel begins a new round in Playing with the score back at 0.
            host.Run("click PlayingScirpt.PauseButton", "click PauseScript.RestartButton", "frames 1");
            Assert.Equal(GameManagerModel.GameState.Playing, GameManagerModel._gameState);
            Assert.Equal(0, ScoreManager.CurrentScore());

            // 40 frames run before going Home. The state text must then report zero missiles and
            // zero dropped coins.
            host.Run("frames 40", "click PlayingScirpt.PauseButton", "click PauseScript.HomeButton", "frames 1");
            string state = host.Run("state");
            Assert.Contains("panel HomePanel", state);
            Assert.Contains("missiles: 0", state);
            Assert.Contains("coins dropped: 0", state);
        }
    }
}
