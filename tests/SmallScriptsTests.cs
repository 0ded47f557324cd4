/*
 * Runs each small game script under the test engine, creating bare GameObjects, wiring the
 * script's fields by hand and stepping frames with Engine.Frame or Engine.Frames before checking
 * positions, fills, materials or stored data. The constructor resets the engine so each test
 * starts from a reset engine. Helpers that need no frames, such as the XML data store, the by-name
 * member extensions, the HTTP logger and the transform and colour extensions, are called directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AlneZo;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The small scripts, each run by the engine as Unity runs it.</summary>
public class SmallScriptsTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for every test, so this reset runs before each one.
    /// </summary>
    public SmallScriptsTests() { Engine.Reset(); }

    static T Make<T>(string name = "Obj") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    [Fact]
    public void BasicsMovesBothCubesRelativelyAndYoyosBack()
    {
        var basics = Make<Basics>();
        basics.cubeA = new GameObject("A").transform;
        basics.cubeB = new GameObject("B").transform;
        basics.cubeB.position = new Vector3(1, 1, 0);
        // After 60 frames both cubes have moved by the same offset (-2, 2, 0): A from the origin
        // and B from (1, 1, 0) to (-1, 3, 0), which shows the moves are relative.
        Engine.Frames(60);
        Assert.True(Vector3.Distance(basics.cubeA.position, new Vector3(-2, 2, 0)) < 0.01f, basics.cubeA.position.ToString());
        Assert.True(Vector3.Distance(basics.cubeB.position, new Vector3(-1, 3, 0)) < 0.01f, basics.cubeB.position.ToString());
        // Another 60 frames let the yoyo loop run the moves back to the start.
        Engine.Frames(60);
        Assert.True(basics.cubeA.position.magnitude < 0.01f, "back at the start");
    }

    [Fact]
    public void SequencesTimeTheirStepsAndTheInsertedMoveSpansTheWholeSequence()
    {
        var seq = Make<Sequences>();
        seq.target = new GameObject("T").transform;
        // At 60 frames the target has risen to y = 2 with its y scale still 1; by 120 frames the
        // scale has reached 0.2 and x has reached 4.
        Engine.Frames(60);
        Assert.True(Math.Abs(seq.target.position.y - 2) < 0.01f);
        Assert.Equal(1f, seq.target.localScale.y, 2);
        Engine.Frames(60);
        Assert.Equal(0.2f, seq.target.localScale.y, 2);
        Assert.True(Math.Abs(seq.target.position.x - 4) < 0.01f);
        // The second, yoyo loop plays the sequence backwards, bringing y back to 0, and after 240
        // more frames the y scale is back to 1.
        Engine.Frames(120);
        Assert.True(Math.Abs(seq.target.position.y) < 0.01f, "yoyo: the second loop runs back");
        Engine.Frames(240);
        Assert.Equal(1f, seq.target.localScale.y, 3);
    }

    [Fact]
    public void EnvMapAnimatorSetsTheEnvironmentMatrixEveryFrame()
    {
        var text = Make<TextMeshPro>();
        var anim = text.gameObject.AddComponent<EnvMapAnimator>();
        anim.RotationSpeeds = new Vector3(0, 90, 0);
        // A y speed of 90 over 60 frames must turn the environment matrix close to a quarter turn,
        // leaving element [0, 2] between 0.99 and 1.
        Engine.Frames(60);
        Matrix4x4 m = text.fontSharedMaterial.GetMatrix("_EnvMatrix");
        Assert.InRange(m[0, 2], 0.99f, 1f);
    }

    [Fact]
    public void LongTextScrollsAndRestartsAfterThreeSecondsWhileShortTextIsPinned()
    {
        var text = Make<Text>();
        text.gameObject.AddComponent<RectTransform>();
        // An 80-character text is long enough to scroll; after 30 frames it has moved left of its
        // start at x = 158.
        text.text = new string('x', 80);
        var scroller = text.gameObject.AddComponent<ScrollingTextManager>();
        scroller.RefreshData();
        Engine.Frames(30);
        var rect = text.GetComponent<RectTransform>();
        Assert.True(rect.anchoredPosition.x < 158f);
        scroller.RefreshData();
        // Runs frames until scrolling stops, capped at 7000 so a scroll that never ends fails the
        // next assertion instead of hanging the test.
        for (int i = 0; i < 7000 && scroller.isScroll; i++) Engine.Frame();
        Assert.False(scroller.isScroll);
        Assert.Equal(0f, rect.anchoredPosition.x);
        // Still paused after 170 frames but scrolling again after 20 more, which brackets the
        // three-second wait.
        Engine.Frames(170);
        Assert.False(scroller.isScroll);
        Engine.Frames(20);
        Assert.True(scroller.isScroll, "scrolling restarts 3 s after it ends");

        var shortText = Make<Text>();
        shortText.gameObject.AddComponent<RectTransform>();
        // Five characters are too short to scroll, so the text stays pinned at the start position
        // 158.
        shortText.text = "short";
        shortText.gameObject.AddComponent<ScrollingTextManager>().RefreshData();
        Engine.Frames(2);
        Assert.Equal(158f, shortText.GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void GenerateCollidersWallsTheCameraViewAndPlacesTheSpawnPoint()
    {
        // The expected values take a view half height of 5 and a 1080 by 1920 screen, so the half
        // width is 5 × 1080 / 1920 = 2.8125.
        var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var gen = Make<GenerateColliders>();
        gen.LeftWall = new GameObject("L"); gen.RightWall = new GameObject("R");
        gen.TopWall = new GameObject("T"); gen.BottomWall = new GameObject("B"); gen.SpawnBasement = new GameObject("S");
        Engine.Frame();
        float halfWidth = 5f * 1080f / 1920f;
        // The left wall sits half a unit beyond the view edge: -2.8125 - 0.5 = -3.3125.
        Assert.Equal(-halfWidth - 0.5f, gen.LeftObj.transform.position.x, 3);
        Assert.Equal(4, gen.transform.childCount);
        // The spawn point goes above the top edge, to 5 + 0.5 + 6 = 11.5.
        Assert.Equal(5f + 0.5f + 6f, gen.SpawnBasement.transform.position.y, 3);
        // GetResoluation(2) is expected to scale 2 by the left wall x over -3.8: -3.3125 × 2 /
        // -3.8 ≈ 1.743.
        Assert.Equal((-halfWidth - 0.5f) * 2f / -3.8f, gen.GetResoluation(2f), 3);
    }

    [Fact]
    public void PlayerPowerFillRisesAndFalls()
    {
        // PlayerPower is placed on an object with a TrailRenderer because the test later reads
        // that trail's start colour.
        var power = Make<TrailRenderer>().gameObject.AddComponent<PlayerPower>();
        power.PowerCircle = Make<Image>();
        power.PowerCircle.fillAmount = 0;
        // The static flags drive the fill: while IsPowerActive is set it rises, past 0.3 after 30
        // frames, and while IsPowerDeactive is set it falls.
        PlayerPower.IsPowerActive = true;
        Engine.Frames(30);
        float risen = power.PowerCircle.fillAmount;
        Assert.True(risen > 0.3f);
        PlayerPower.IsPowerActive = false;
        PlayerPower.IsPowerDeactive = true;
        Engine.Frames(10);
        Assert.True(power.PowerCircle.fillAmount < risen);
        PlayerPower.IsPowerDeactive = false;
        Assert.Equal(Color.red.r, power.GetComponent<TrailRenderer>().startColor.r);
    }

    [Fact]
    public void AnimatedClipLengthComesFromFramesAndDisposingReleasesThemOnce()
    {
        // Twelve frames at 24 per second give a length of 12 / 24 = 0.5.
        var frames = Enumerable.Range(0, 12).Select(_ => new RenderTexture(4, 4)).ToArray();
        var clip = new AnimatedClip(4, 4, 24, frames);
        Assert.Equal(0.5f, clip.Length);
        // A second Dispose must not fail; after the first, Frames is null and by the next frame
        // every texture reads as destroyed.
        clip.Dispose();
        clip.Dispose();
        Assert.Null(clip.Frames);
        Engine.Frame();
        Assert.True(frames.All(f => f == null));
    }

    /// <summary>
    /// A public type with public fields, as XML serialisation requires.
    /// </summary>
    public class Stats { public int Best; public string Name; }

    [Fact]
    public void PhoenixDBDataManagerSavesAnObjectAsXmlAndLoadsItBack()
    {
        // A fresh temporary folder keeps earlier saved values out, so the first Get returns a
        // default object with Best 0.
        PlayerPrefs.DataFolder = Path.Combine(Path.GetTempPath(), "alnezo-" + Guid.NewGuid().ToString("N"));
        var store = new PhoenixDBDataManager<Stats>("stats");
        Assert.Equal(0, store.Get().Best);
        store.Save(new Stats { Best = 321, Name = "ace" });
        // The stored string is XML text, possibly led by a byte-order mark that is trimmed before
        // the check.
        Assert.StartsWith("<?xml", PhoenixDBPlayerPrefs.GetString("stats").TrimStart('\uFEFF'));
        // A new manager with the same key reads the saved values back from storage.
        var loaded = new PhoenixDBDataManager<Stats>("stats").Get();
        Assert.Equal(321, loaded.Best);
        Assert.Equal("ace", loaded.Name);
    }

    /// <summary>
    /// All members are private, so the extensions have to reach them by name.
    /// </summary>
    class Secret { int hidden = 5; string Name { get; set; } = "n"; int Twice(int x) { return 2 * x; } }

    [Fact]
    public void DevXUnityExtentionsReachMembersByName()
    {
        var s = new Secret();
        Assert.Equal(14, s.CallMethodSecured("Twice", 7));
        s.SetFieldSecured("hidden", 9);
        Assert.Equal(9, s.GetFieldSecured("hidden"));
        s.SetPropertySecured("Name", "m");
        Assert.Equal("m", s.GetPropertySecured("Name"));
    }

    [Fact]
    public void UnityHttpConsoleLoggerWritesAndCookieAccessInfoCopiesTheCookie()
    {
        var writer = new StringWriter();
        var old = Console.Out;
        // Console output is captured in a StringWriter and restored in finally, so a failing call
        // cannot leave the console redirected.
        Console.SetOut(writer);
        try { new UnityHTTP.ConsoleLogger().LogWarning("careful"); }
        finally { Console.SetOut(old); }
        Assert.Contains("careful", writer.ToString());
        // The info is expected to copy domain, path, the secure flag and script access from the
        // cookie.
        var info = new UnityHTTP.CookieAccessInfo(new UnityHTTP.Cookie { domain = "alnezo.net", path = "/api", secure = true, scriptAccessible = false });
        Assert.Equal(("alnezo.net", "/api", true, false), (info.domain, info.path, info.secure, info.scriptAccessible));
    }

    [Fact]
    public void AdUtilityAnswersFromTheAndroidBridge()
    {
        // The bridge is picked once, on first use, by the platform the game runs on.
        using (Play.Start(offline: true))
        {
            // Under the offline host the bridge reports a width of 540, and convert(1080) must
            // give that same value.
            Assert.Equal(540, AudienceNetwork.Utility.AdUtility.width());
            Assert.Equal(AudienceNetwork.Utility.AdUtility.width(), AudienceNetwork.Utility.AdUtility.convert(1080));
        }
    }

    [Fact]
    public void ASingletonReadBeforeItsAwakeKeepsItsSceneObject()
    {
        // Between BeginScene and EndScene the new object belongs to a scene; Instance read before
        // any frame must return it, and its Awake on the next frame must not destroy it.
        Engine.BeginScene();
        var http = Make<HttpScript>("Http");
        Assert.Same(http, HttpScript.Instance);
        Engine.EndScene("Scene");
        Engine.Frame();
        Assert.True(http != null, "the scene's singleton is not destroyed by its own Awake");
        Assert.Same(http, HttpScript.Instance);
    }

    [Fact]
    public void ExtensionMethodsSetAlphaAndSetPos2DKeepsDepth()
    {
        var sprite = Make<SpriteRenderer>();
        sprite.color = new Color(0.2f, 0.4f, 0.6f, 0.5f);
        // ColorTransparent sets only alpha to 0, leaving red at 0.2; ColorNonTransparent then
        // restores alpha to 1.
        sprite.ColorTransparent();
        Assert.Equal((0.2f, 0f), (sprite.color.r, sprite.color.a));
        sprite.ColorNonTransparent();
        Assert.Equal(1f, sprite.color.a);
        sprite.transform.position = new Vector3(0, 0, -3);
        // SetPos2D takes x and y from its argument and keeps the transform's own z, so (4, 5, 9)
        // over z = -3 gives (4, 5, -3).
        sprite.transform.SetPos2D(new Vector3(4, 5, 9));
        Assert.Equal(new Vector3(4, 5, -3), sprite.transform.position);
    }

    [Fact]
    public void TheLoggerPrintsOnlyWithFullLoggingOrAListedDevice()
    {
        // The stored settings turn device logging on, full logging off and list one device id, so
        // only a host whose AndroidId matches sets IsDeviceLog.
        Device.AndroidId = "dev-42";
        using (var host = Play.Start(Play.Store("", ",\"RootTestingDevice\":{\"IsDeviceLog\":\"true\",\"IsFullLog\":\"false\",\"Devices\":[{\"Id\":\"dev-42\"}]}")))
            Assert.True(PhoenixLogger.IsDeviceLog);
        Device.AndroidId = "other";
        using (var host = Play.Start(Play.Store("", ",\"RootTestingDevice\":{\"IsDeviceLog\":\"true\",\"IsFullLog\":\"false\",\"Devices\":[{\"Id\":\"dev-42\"}]}")))
        {
            Assert.False(PhoenixLogger.IsDeviceLog);
            var writer = new StringWriter();
            var old = Console.Out;
            Console.SetOut(writer);
            // With neither full logging nor a listed device, PhoenixLog must write nothing to the
            // console.
            try { PhoenixLogger.PhoenixLog("hello"); }
            finally { Console.SetOut(old); }
            Assert.Equal(string.Empty, writer.ToString());
        }
    }
}
