/*
 * Builds, in a fixed order, every object the game's scripts read through their fields. First the
 * prefabs are made while Engine.AssetMode is on. Then BeginScene opens the scene, and the camera
 * and canvas come before the game, screen and service objects; EndScene closes it as PlayScene.
 * Small helpers create named GameObjects under a parent, optionally inactive, with a Text, an
 * Image or a blank Sprite. Panel also records each panel in Panels for the host's report. The
 * static canvas field is shared by these helpers and must be set before any panel or UI text is
 * made.
 */
using System.Collections.Generic;
using System.Linq;
using AlneZo;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's one scene in code, as the Unity editor's scene file would: a GameObject for
/// each scene script, its inspector fields pointing at objects of the shape the script reads, blank
/// art, and the prefabs Resources must hold. Loading it runs Awake/OnEnable and raises sceneLoaded.
/// </summary>
public static class GameScene
{
    public const string SceneName = "PlayScene";
    /// <summary>
    /// Sets the slot count: CharInfo gets this many entries, each slot's id is its index from 0 to
    /// 5, and each slot is added to the sky's skins.
    /// </summary>
    public const int CharacterCount = 6;

    /// <summary>The scene's panels, by name, for the host's state report.</summary>
    public static readonly Dictionary<string, GameObject> Panels = new Dictionary<string, GameObject>();

    /// <summary>
    /// Set in Build before BuildGame and BuildScreens, which parent their panels and texts to it;
    /// until reassigned it still points at the previous build's canvas.
    /// </summary>
    static Transform canvas;

    public static void Build()
    {
        // Panels is static, so without clearing, a second build in one process would keep the
        // first build's entries.
        Panels.Clear();
        // BuildPrefabs runs with AssetMode set, and the flag is cleared before BeginScene, so
        // everything after is built with it off.
        Engine.AssetMode = true;
        var prefabs = BuildPrefabs();
        Engine.AssetMode = false;

        Engine.BeginScene();
        // The MainCamera tag lets a lookup of the main camera find this one; it sits at z = -10.
        var camera = Obj("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        // Must exist before BuildGame and BuildScreens, which read the canvas field.
        canvas = Obj("Canvas", null).transform;

        Obj("PhoenixManager", null).AddComponent<PhoenixManager>().Prefab = prefabs.empty;
        Obj("MissionValueManager", null).AddComponent<MissionValueManager>();
        BuildGame(prefabs);
        BuildScreens();
        BuildServices();
        Engine.EndScene(SceneName);
    }

    /// <summary>
    /// Holds the objects BuildPrefabs makes; empty goes to PhoenixManager, and rocket, coin and
    /// explosion go to GameManager and UImanager.
    /// </summary>
    class Prefabs { public GameObject empty, rocket, coin, explosion; }

    static Prefabs BuildPrefabs()
    {
        var p = new Prefabs { empty = new GameObject("Prefab") };

        p.rocket = new GameObject("Rocket");
        p.rocket.AddComponent<SpriteRenderer>().sprite = Blank("Rocket");
        // BonusText is made inactive under the rocket, and its TextMeshPro becomes the rocket's
        // bonusText.
        var bonus = Obj("BonusText", p.rocket.transform, false);
        var rocket = p.rocket.AddComponent<RocketController>();
        rocket.radius = 0.25f;
        rocket.bonusText = bonus.AddComponent<TextMeshPro>();

        // The tag is set as the coin object is created, before its sprite and collider are added.
        p.coin = new GameObject("Coin") { tag = "Tomato" };
        p.coin.AddComponent<SpriteRenderer>().sprite = Blank("Coin");
        p.coin.AddComponent<CircleCollider2D>().radius = 0.3f;

        p.explosion = new GameObject("Explosion");
        p.explosion.AddComponent<SpriteRenderer>().sprite = Blank("Explosion");

        // Loaded by name through Resources: the popup service and the native banner.
        var request = new GameObject(RootConstants.GetInstance.MobileNativeRequest);
        request.AddComponent<MobileNativeRequest>();
        // Registered under the same name it was created with, so a Resources lookup by that name
        // returns this object.
        Resources.Register(RootConstants.GetInstance.MobileNativeRequest, request);
        // This copy gets its own Canvas (withCanvas true), unlike the store's copy built in
        // BuildScreens.
        Resources.Register("Native", NativeAd(new GameObject("Native"), true));
        return p;
    }

    /// <summary>A native ad view: the texts and images PhoenixNativeAds fills, in an ad panel.</summary>
    static GameObject NativeAd(GameObject root, bool withCanvas)
    {
        // Everything the ad fills sits under AdsPanel: two RawImage objects and four Text objects,
        // whose GameObjects are assigned rather than the Text components.
        var ad = root.AddComponent<PhoenixNativeAds>();
        ad.AdsPanel = Obj("AdsPanel", root.transform);
        ad.LogoImage = Obj("Logo", ad.AdsPanel.transform); ad.LogoImage.AddComponent<RawImage>();
        ad.AdChoiceLogoImage = Obj("AdChoices", ad.AdsPanel.transform); ad.AdChoiceLogoImage.AddComponent<RawImage>();
        ad.BodyText = TextObj("Body", ad.AdsPanel.transform).gameObject;
        ad.HeadlineText = TextObj("Headline", ad.AdsPanel.transform).gameObject;
        ad.PriceText = TextObj("Price", ad.AdsPanel.transform).gameObject;
        ad.CallToActionText = TextObj("CallToAction", ad.AdsPanel.transform).gameObject;
        // Only the Resources copy adds a Canvas; the store's copy leaves canvas unset.
        if (withCanvas) ad.canvas = root.AddComponent<Canvas>();
        return root;
    }

    /// <summary>
    /// Wires the play objects to one another: the same PlayerController goes to GameManager.player
    /// and SkyController.player, and every CharacterManager goes both into CharInfo and into
    /// sky.skins.
    /// </summary>
    static void BuildGame(Prefabs prefabs)
    {
        var gm = Obj("GameManager", null).AddComponent<GameManager>();
        var playerObj = Obj("Player", null);
        playerObj.AddComponent<SpriteRenderer>().sprite = Blank("Plane");
        // The collider radius of 0.3 matches PlayerController.radius, set just below.
        playerObj.AddComponent<CircleCollider2D>().radius = 0.3f;
        var player = playerObj.AddComponent<PlayerController>();
        player.radius = 0.3f;
        var trail = Obj("LongTrail", playerObj.transform, false);
        player.longTrail = trail.AddComponent<TrailRenderer>();
        // TrailRenderer.time is the lifetime of each trail point, here 1.5 seconds.
        player.longTrail.time = 1.5f;
        gm.player = player;
        gm.rocketPrefab = prefabs.rocket;
        gm.CoinObject = prefabs.coin;
        gm.RocketBasement = Obj("RocketBasement", null);
        gm.ExplosionBasement = Obj("ExplosionBasement", null);
        gm.CoinBasement = Obj("CoinBasement", null);
        // Both fever circle images sit on the canvas and get blank sprites named after them.
        gm.feverCircleBg = ImageObj("FeverCircleBg", canvas);
        gm.feverCircleFg = ImageObj("FeverCircleFg", canvas);

        var ui = Obj("UImanager", null).AddComponent<UImanager>();
        ui.inGameScoreTxt = TextObj("InGameScore", canvas);
        ui.feverText = TextObj("FeverText", canvas, "FEVER").gameObject;
        ui.feverValue = TextObj("FeverValue", canvas);
        ui.Explosion = prefabs.explosion;

        var sky = Obj("SkyController", null).AddComponent<SkyController>();
        sky.player = player;
        // Each list holds four colours, one set for normal play and one for power.
        sky.normalColors = new List<Color> { new Color(0.55f, 0.8f, 1f), new Color(1f, 1f, 1f), new Color(0.9f, 0.95f, 1f), new Color(0.8f, 0.9f, 1f) };
        sky.powerColors = new List<Color> { new Color(0.2f, 0.05f, 0.3f), new Color(1f, 0.4f, 0.8f), new Color(0.9f, 0.3f, 0.7f), new Color(0.8f, 0.2f, 0.6f) };
        // Each background layer gets its own new Material with a distinct name.
        sky.bg0 = new Material { name = "bg0" };
        sky.bg1 = new Material { name = "bg1" };
        sky.bg2 = new Material { name = "bg2" };
        sky.nowmalSprite = Blank("PlaneNormal");
        sky.powerSprite = Blank("PlanePower");

        // The walls and spawn basement are empty scene-root objects; GenerateColliders receives
        // only the references.
        var colliders = Obj("GenerateColliders", null).AddComponent<GenerateColliders>();
        colliders.LeftWall = Obj("LeftWall", null);
        colliders.RightWall = Obj("RightWall", null);
        colliders.TopWall = Obj("TopWall", null);
        colliders.BottomWall = Obj("BottomWall", null);
        colliders.SpawnBasement = Obj("SpawnBasement", null);

        var characters = Obj("CharacterScript", null).AddComponent<CharacterScript>();
        characters.CharacterPanel = Panel("CharacterPanel");
        characters.CharInfo = new GameObject[CharacterCount];
        // For example, i = 2 gives a slot "Character2" with id 2, sprites "Plane2" and
        // "Plane2Power", an active Lock image, an inactive Tick and an Info text. Every slot's
        // mission type is Score.
        for (int i = 0; i < CharacterCount; i++)
        {
            var slot = Obj("Character" + i, characters.CharacterPanel.transform);
            var c = slot.AddComponent<CharacterManager>();
            c.id = i;
            c.Character.ucak1 = Blank("Plane" + i);
            c.Character.ucak2 = Blank("Plane" + i + "Power");
            c.lockSprite = ImageObj("Lock", slot.transform).gameObject;
            c.thick = Obj("Tick", slot.transform, false);
            c.CharacterInfo = TextObj("Info", slot.transform);
            c.missionType = GameManager.MissionType.Score;
            characters.CharInfo[i] = slot;
            sky.skins.Add(c);
        }
    }

    /// <summary>
    /// Each screen script gets an inactive panel from Panel, plus the texts and objects it writes
    /// to, parented under that panel or canvas.
    /// </summary>
    static void BuildScreens()
    {
        var home = Obj("HomeScript", null).AddComponent<HomeScript>();
        home.HomePanel = Panel("HomePanel");
        var hp = home.HomePanel.transform;
        home.HomeObj = Obj("HomeLayout", hp);
        // GameOverLayout starts inactive and HomeLayout active, both under HomePanel.
        home.GameOverObj = Obj("GameOverLayout", hp, false);
        home.BestScore = TextObj("BestScore", hp);
        // The score text lives under GameOverLayout, so it is seen only while that layout is
        // active.
        home.ScoreScore = TextObj("Score", home.GameOverObj.transform);
        home.CoinText = TextObj("Coins", hp);
        home.FacebookLeaderBoardImage = ImageObj("FacebookLeaderBoard", hp);
        home.ShareIcon = Blank("Share"); home.FacebookIcon = Blank("Facebook"); home.LeaderboardIcon = Blank("Leaderboard");
        // The character badge starts inactive, and its count text is its child.
        home.Notification = Obj("CharacterBadge", hp, false);
        home.NotificationText = TextObj("CharacterBadgeCount", home.Notification.transform);
        home.DailyReward = Obj("DailyRewardButton", home.HomeObj.transform);
        home.ClaimTime = TextObj("ClaimTime", home.DailyReward.transform);
        home.OfferBadge = Obj("OfferBadge", home.HomeObj.transform, false);
        home.OfferTime = TextObj("OfferTime", home.OfferBadge.transform);
        // WatchButton starts inactive and holds both WatchMsg and ClaimMsg.
        home.WatchButton = Obj("WatchButton", home.HomeObj.transform, false);
        home.WatchMsg = TextObj("WatchMsg", home.WatchButton.transform);
        home.ClaimMsg = TextObj("ClaimMsg", home.WatchButton.transform);

        var playing = Obj("PlayingScript", null).AddComponent<PlayingScirpt>();
        playing.PlayingPanel = Panel("PlayingPanel");
        playing.ScoreText = TextObj("Score", playing.PlayingPanel.transform);
        playing.CoinText = TextObj("Coins", playing.PlayingPanel.transform);
        // PauseButton sits on the canvas, not in PlayingPanel, and starts inactive.
        playing.PauseBtn = Obj("PauseButton", canvas, false);

        Obj("PauseScript", null).AddComponent<PauseScript>().PausePanel = Panel("PausePanel");

        var revive = Obj("ReviveScript", null).AddComponent<ReviveScript>();
        revive.RevivePanel = Panel("RevivePanel");
        revive.storetext = TextObj("ReviveCoins", revive.RevivePanel.transform);

        var settings = Obj("SettingScript", null).AddComponent<SettingScript>();
        settings.SettingPanel = Panel("SettingPanel");
        var sp = settings.SettingPanel.transform;
        // Each switch has an Animator on its own object with a Knob and a Line image as children;
        // the two Knob objects share a name and differ only by parent.
        settings.SoundAnim = Obj("SoundSwitch", sp).AddComponent<Animator>();
        settings.MusicAnim = Obj("MusicSwitch", sp).AddComponent<Animator>();
        settings.SoundKnob = ImageObj("Knob", settings.SoundAnim.transform);
        settings.MusicKnob = ImageObj("Knob", settings.MusicAnim.transform);
        settings.SoundToggleLine = ImageObj("Line", settings.SoundAnim.transform);
        settings.MusicToggleLine = ImageObj("Line", settings.MusicAnim.transform);
        // Enabled and disabled sprites for the knob and the line, four blanks in all.
        settings.KnobEnableSpr = Blank("KnobOn"); settings.KnobDisableSpr = Blank("KnobOff");
        settings.ToggleLineEnableSpr = Blank("LineOn"); settings.ToggleLineDisableSpr = Blank("LineOff");

        var storeObj = Obj("StoreScript", null);
        var store = storeObj.AddComponent<StoreScript>();
        store.StorePanel = Panel("StorePanel");
        var st = store.StorePanel.transform;
        // Eight packs each get Price and an OfferBadge with Offer text, but pack 0 has no Coins
        // text, so CoinTexts has seven entries: pack 3's Coins text is CoinTexts[2].
        store.PriceTexts = new Text[8];
        store.OfferText = new Text[8];
        store.CoinTexts = new Text[7];
        for (int i = 0; i < 8; i++)
        {
            var pack = Obj("Pack" + i, st);
            store.PriceTexts[i] = TextObj("Price", pack.transform);
            store.OfferText[i] = TextObj("Offer", Obj("OfferBadge", pack.transform).transform);
            if (i > 0) store.CoinTexts[i - 1] = TextObj("Coins", pack.transform);
        }
        store.WatchCoinText = TextObj("WatchCoins", st);
        store.nativeStoreAdPanel = Obj("NativeStoreAd", st);
        // The store's ad component is added to the StoreScript object itself, without a Canvas;
        // its AdsPanel is then moved under NativeStoreAd and its type set to Store.
        var storeAd = NativeAd(storeObj, false).GetComponent<PhoenixNativeAds>();
        storeAd.AdsPanel.transform.SetParent(store.nativeStoreAdPanel.transform);
        storeAd.type = PhoenixAdsModel.NativeAdsType.Store;

        var offer = Obj("OfferScript", null).AddComponent<OfferScript>();
        offer.OfferPanel = Panel("OfferPanel");
        offer.OfferPerText = TextObj("Multiplier", offer.OfferPanel.transform);
        offer.OfferMessageText = TextObj("Message", offer.OfferPanel.transform);
        offer.OfferEndTimeText = TextObj("EndsIn", offer.OfferPanel.transform);

        var daily = Obj("DailyRewardScript", null).AddComponent<DailyRewardScript>();
        daily.DailyRewardPanel = Panel("DailyRewardPanel");
        // Days holds slots Day0 to Day5; the seventh slot, named Day6, goes into the field Day5.
        daily.Days = Enumerable.Range(0, 6).Select(i => DaySlot("Day" + i, daily.DailyRewardPanel.transform)).ToArray();
        daily.Day5 = DaySlot("Day6", daily.DailyRewardPanel.transform);

        var collector = Obj("CoinCollectorScript", null).AddComponent<CoinCollectorScript>();
        collector.CoinCollectorPanel = Panel("CoinCollectorPanel");
        var cp = collector.CoinCollectorPanel.transform;
        // Gift, CoinPanel, WatchButton and CloseButton start inactive; CloseButton gets a Button
        // component.
        collector.GiftImage = Obj("Gift", cp, false);
        collector.CoinPanel = Obj("CoinPanel", cp, false);
        // CoinIcon and Collected are created but not assigned to any field.
        Obj("CoinIcon", collector.CoinPanel.transform);
        TextObj("Collected", collector.CoinPanel.transform);
        collector.WatchVideoBtn = Obj("WatchButton", cp, false);
        collector.WatchCoinText = TextObj("WatchCoins", collector.WatchVideoBtn.transform);
        collector.CloseBtn = Obj("CloseButton", cp, false).AddComponent<Button>();
        // Chips is a one-element array holding an active object.
        collector.Chips = new[] { Obj("Chip", cp) };

        Obj("HudScript", null).AddComponent<HudScript>().HudPanel = Panel("HudPanel");

        var adblock = Obj("PhoenixAdblock", null).AddComponent<PhoenixAdblock>();
        adblock.PhoenixAdblockPanel = Panel("RemoveAdsPanel");
        adblock.OrTopText = TextObj("Top", adblock.PhoenixAdblockPanel.transform);
        adblock.OrBottomtext = TextObj("Bottom", adblock.PhoenixAdblockPanel.transform);

        var adblockActivated = Obj("PhoenixAdblockActivated", null).AddComponent<PhoenixAdblockActivated>();
        adblockActivated.PhoenixAdblockPanel = Panel("AdsPausedPanel");
        adblockActivated.OrToptext = TextObj("Top", adblockActivated.PhoenixAdblockPanel.transform);
        adblockActivated.OrBottomtext = TextObj("Bottom", adblockActivated.PhoenixAdblockPanel.transform);

        var popup = Obj("PhoenixPopup", null).AddComponent<PhoenixPopup>();
        popup.GameCustomPopupPanel = Panel("PopupPanel");
        popup.TitleText = TextObj("Title", popup.GameCustomPopupPanel.transform);
        popup.MessageText = TextObj("Message", popup.GameCustomPopupPanel.transform);

        var cross = Obj("PhoenixCrossPromo", null).AddComponent<PhoenixCrossPromo>();
        cross.LandScapePanel = Panel("CrossPromoPanel");
        var cr = cross.LandScapePanel.transform;
        cross.rawImage = Obj("Icon", cr).AddComponent<RawImage>();
        cross.GameNameText = TextObj("GameName", cr);
        cross.GameButtonText = TextObj("GameButton", cr);
        // Both AdLabel objects share a name and start inactive.
        cross.GameAdsLabes = new[] { Obj("AdLabel", cr, false), Obj("AdLabel", cr, false) };
        cross.AdjustmentObject = new[] { Obj("Adjusted", cr) };
        cross.UpdatePos = new Vector3(0, 40, 0);
    }

    /// <summary>
    /// Service objects come after all screens. PhoenixSound gets two separate AudioSource
    /// components on the same object.
    /// </summary>
    static void BuildServices()
    {
        Obj("PhoenixNativeSystem", null).AddComponent<PhoenixNativeSystem>();
        var sound = Obj("PhoenixSound", null);
        var s = sound.AddComponent<PhoenixSound>();
        s.AudioSource = sound.AddComponent<AudioSource>();
        s.OtherAudioSource = sound.AddComponent<AudioSource>();
        Obj("PhoenixCapture", null).AddComponent<PhoenixCapture>();
        Obj("ShareUIController", null).AddComponent<ShareUIController>();
    }

    /// <summary>A day slot: child 1 holds the current (with its countdown Text), claimed and locked states; child 2 the amount.</summary>
    static GameObject DaySlot(string name, Transform parent)
    {
        // For example, DaySlot("Day0", panel) gives Day0 with Icon as child 0, then States holding
        // an active Current Text and inactive Claimed and Locked objects, then an Amount Text.
        var slot = Obj(name, parent);
        Obj("Icon", slot.transform);
        var states = Obj("States", slot.transform);
        TextObj("Current", states.transform);
        Obj("Claimed", states.transform, false);
        Obj("Locked", states.transform, false);
        TextObj("Amount", slot.transform);
        return slot;
    }

    /// <summary>
    /// Panels start inactive under the canvas and are recorded by name; a repeated name replaces
    /// the earlier entry.
    /// </summary>
    static GameObject Panel(string name)
    {
        var panel = Obj(name, canvas, false);
        Panels[name] = panel;
        return panel;
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        // SetParent with its default keeps world position; a null parent leaves the object at the
        // scene root.
        if (parent != null) go.transform.SetParent(parent);
        // Deactivation comes after parenting, so the object is inactive under its parent.
        if (!active) go.SetActive(false);
        return go;
    }

    static Text TextObj(string name, Transform parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        // Text defaults to empty, and State leaves empty texts out of its panel lines.
        t.text = text;
        return t;
    }

    static Image ImageObj(string name, Transform parent)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        // Each Image's sprite is a blank Sprite named after the object.
        image.sprite = Blank(name);
        return image;
    }

    /// <summary>Missing art is a blank placeholder.</summary>
    static Sprite Blank(string name)
    {
        // Every call makes a new Sprite, so two calls with one name give two distinct objects.
        return new Sprite { name = name };
    }
}
