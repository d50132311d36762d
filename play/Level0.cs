using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level 0, built in code in place of the engine's scene: the game's scripts on their objects, with
/// every field they read joined. Clips and the share image are blank placeholders.
/// </summary>
public static class Level0
{
    /// <summary>The screens and panels the start reports when they are in view.</summary>
    public static List<GameObject> Panels;
    public static GameObject Runner;

    public static void Build()
    {
        Panels = new List<GameObject>();

        GameObject cameraObject = Make("Main Camera", null, 0, 0, -10, true, "MainCamera");
        Camera camera = cameraObject.AddComponent<Camera>();
        _CaremaMove cameraMove = cameraObject.AddComponent<_CaremaMove>();
        GameObject resurgence = Panel("Revive", camera.transform, 0, -10, 0, true);
        GameObject activation = Panel("Activation", camera.transform, 0, 0, 10, false);
        GameObject ending = Panel("Ending", camera.transform, 0, 10, 10, true);
        GameObject page1 = Panel("ShopPage1", camera.transform, 0, 0, 10, false);
        GameObject page2 = Panel("ShopPage2", camera.transform, 0, 0, 10, false);
        GameObject firstPay = Panel("FirstPay", camera.transform, 0, 0, 10, false);

        GameObject title = Panel("Title", null, 0, 0, 0, true);
        _GameControl game = title.AddComponent<_GameControl>();
        GameObject mainGame = Panel("MainGame", null, 0, 20, 0, true);
        GameObject buttons = Make("Buttons", mainGame.transform, 0, 0, 0, false);
        GameObject explosion = Panel("Explosion", null, 0, 0, 0, false);
        explosion.AddComponent<_EndControl>().Ending = ending;

        GameObject clouds = Make("Clouds", null, 0, 0, 0);
        clouds.AddComponent<_CloudsMove>().scorePrint = Text("Score", mainGame.transform, 0, 4.5f);
        Box(Make("StartCloud", clouds.transform, -2, -2, -1, true, "Cloud"), 20, 0.6f, 0);
        GameObject cloudFactory = Make("CloudFactory", null, 1.9f, 0, 0);
        Box(cloudFactory, 0.2f, 30, 0);
        Box(Make("Recycle", null, -15, 0, 0, true, "Recycle"), 0.2f, 30, 0);
        GameObject safeCloud = SafeCloud("SafeCloud", -10);
        GameObject safeCloud2 = SafeCloud("SafeCloud2", -12);

        Runner = Make("Runner", null, -2.761736f, -0.8f, -1, false);
        _Runner runner = Runner.AddComponent<_Runner>();
        Runner.AddComponent<tk2dSprite>();
        Runner.AddComponent<tk2dSpriteAnimator>();
        Runner.AddComponent<Rigidbody2D>();
        Box(Runner, 0.8f, 1, 0);

        _Cloud[] cloudPrefabs = new _Cloud[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject cloud = Make("Cloud" + (i + 1), null, 20, 0, -1, false, "Cloud");
            Box(cloud, 6, 0.6f, -1.4f);
            _Cloud pattern = cloudPrefabs[i] = cloud.AddComponent<_Cloud>();
            pattern.clouds = clouds;
            pattern.have3Coins = i % 3 == 0;
            pattern.have5Coins = i % 3 == 1;
            pattern.have6Coins = i % 3 == 2;
            pattern.haveStar = i >= 3;
            pattern.coins = new GameObject[6];
            for (int c = 0; c < 6; c++)
            {
                pattern.coins[c] = Make("Coin", cloud.transform, 0, 0.6f, 0, false, "Coin");
                Box(pattern.coins[c], 0.4f, 0.4f, 0);
                pattern.coins[c].AddComponent<Coins>().runner = Runner;
            }
            pattern.star = Make("Star", cloud.transform, -1.8f, 2, 0, false, "Star");
            Box(pattern.star, 0.5f, 0.5f, 0);
        }
        cloudFactory.AddComponent<_CloudFactory>().clouds = cloudPrefabs;

        GameObject seaMewFactory = Make("SeaMewFactory", null, 0, 0, 0, false);
        _SeaMewFactory birds = seaMewFactory.AddComponent<_SeaMewFactory>();
        birds.runner = Runner;
        birds.seaMews = new[] { SeaMew("SeaMew", false, clouds), SeaMew("FastSeaMew", true, clouds) };

        GameObject origin = Make("BackgroundOrigin", null, 0, 0, 5);
        GameObject background = Make("Background", null, 0, 0, 5);
        background.AddComponent<_BackGroundMove>().originPosition = origin.transform;
        for (int i = 0; i < 3; i++) Make("Tile" + (i + 1), background.transform, 11.52f * i, 0, 0).AddComponent<_BackGround>();

        tk2dTextMesh coinPrint = Text("Coins", mainGame.transform, -6, 4.5f);
        GameObject safeButton = Panel("ShieldButton", buttons.transform, -7, -4, 0, true);
        GameObject superButton = Panel("BoostButton", buttons.transform, -5.5f, -4, 0, true);
        tk2dSlicedSprite safePicture = Make("ShieldPicture", buttons.transform, -7, -4, 1).AddComponent<tk2dSlicedSprite>();
        tk2dSlicedSprite superPicture = Make("BoostPicture", buttons.transform, -5.5f, -4, 1).AddComponent<tk2dSlicedSprite>();
        tk2dTextMesh safeCount = Text("Shields", buttons.transform, -7, -4.6f);
        tk2dTextMesh superCount = Text("Boosts", buttons.transform, -5.5f, -4.6f);
        GameObject pauseButton = Panel("PauseButton", buttons.transform, 7.5f, 4.2f, 0, true);

        GameObject shield = Make("Shield", Runner.transform, 0, 0, 0, false);
        shield.AddComponent<_Safe>();
        runner.UpSpeed = new Vector2(0, 7);
        runner.SE_Jump = new AudioClip("SE_Jump");
        runner.SE_GetCoin = new AudioClip("SE_GetCoin");
        runner.SE_GetStar = new AudioClip("SE_GetStar");
        runner.SE_Hit = new AudioClip("SE_Hit");
        runner.SE_Bomb = new AudioClip("SE_Bomb");
        runner.mainCarema = cameraObject;
        runner.gameControl = game;
        runner.cloudFactory = cloudFactory;
        runner.safeCloud2 = safeCloud2;
        runner.superButton = superButton;
        runner.superButtonPicture = superPicture;
        runner.safeButton = safeButton;
        runner.safeButtonPicture = safePicture;
        runner.safe = shield;
        runner.superCountText = superCount;
        runner.safeCountText = safeCount;
        runner.payPage1 = page1;

        cameraMove.Runner = Runner;
        cameraMove.top = 2;
        cameraMove.Activation = activation;

        GameObject newRecord = Panel("NewRecord", ending.transform, 2, 1.5f, 0, true);
        newRecord.AddComponent<_NewRecord>();
        game.newRecord = newRecord;
        game.MainGame = mainGame;
        game.Runner = Runner;
        game.SeaMewFactory = seaMewFactory;
        game.ReadyBackGround = Panel("Ready", mainGame.transform, 0, 0, 0, true);
        game.BGM_Title = new AudioClip("BGM_Title");
        game.BGM_InGame = new AudioClip("BGM_InGame");
        game.BGM_Result = new AudioClip("BGM_Result");
        game.SE_Enter = new AudioClip("SE_Enter");
        game.JiLu = new AudioClip("JiLu");
        game.pause = Panel("Pause", null, 0, -20, 0, true);
        game.mainCarema = cameraObject;
        game.coinPrint = coinPrint;
        game.text = new[]
        {
            Text("Best1", ending.transform, 0, 1.5f), Text("Best2", ending.transform, 0, 0.5f),
            Text("Best3", ending.transform, 0, -0.5f), Text("ThisRun", ending.transform, 0, -1.5f)
        };
        game.endingAnimation = explosion.AddComponent<tk2dSpriteAnimator>();
        game.Ending = ending;
        game.Resurgence = resurgence;
        game.safeCloud = safeCloud;
        game.Clouds = clouds;
        game.pauseButton = pauseButton;
        game.safeButton = safeButton;
        game.superButton = superButton;
        game.superButtonPicture = superPicture;
        game.soundpicture = Make("SoundIcon", title.transform, 6, 4, 0).AddComponent<tk2dSlicedSprite>();
        game.LevelupScene = Panel("Levelup", null, 0, -40, 0, true);
        game.Meter = Panel("Meter", mainGame.transform, 7, 0, 0, true);
        game.resurgenceCoin = Text("RevivePrice", resurgence.transform, 0, 0);
        game.maingameButtons = buttons;
        game.firstPay = firstPay;

        GameObject sdkObject = Make("EasySDK", null, 0, 0, 0);
        EasySDK sdk = sdkObject.AddComponent<EasySDK>();
        sdk.shareimg = new Texture2D(64, 64);
        sdk.andGameObject = sdkObject;
        sdk.Activation = activation;
        sdk.superCountText = superCount;
        sdk.safeCountText = safeCount;
        sdk.coinPrint = coinPrint;
        sdk.page1 = page1;
        sdk.page2 = page2;
        sdk.firstPay = firstPay;

        PayTest shop = Make("Shop", null, 0, 0, 0).AddComponent<PayTest>();
        shop.superCountText = superCount;
        shop.safeCountText = safeCount;
        shop.coinPrint = coinPrint;
        shop.page1 = page1;
        shop.page2 = page2;
        shop.firstPay = firstPay;

        Make("SDKDemo", null, 0, 0, 0).AddComponent<Demo>();
        Make("DemoButton", null, 0, 0, 0).AddComponent<tk2dDemoButtonController>();
        Make("ReloadController", null, 0, 0, 0).AddComponent<tk2dDemoReloadController>();
        GameObject blueSign = Make("BlueSign", mainGame.transform, 4, 4.5f, 0);
        blueSign.AddComponent<tk2dSprite>().SetSprite("2");
        blueSign.AddComponent<Bluerotate>();
        Make("Achievements", null, 0, 0, 0).AddComponent<NewBehaviourScript>();
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z, bool active = true, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    static GameObject Panel(string name, Transform parent, float x, float y, float z, bool active)
    {
        GameObject panel = Make(name, parent, x, y, z, active);
        Panels.Add(panel);
        return panel;
    }

    static tk2dTextMesh Text(string name, Transform parent, float x, float y)
    {
        return Make(name, parent, x, y, 0).AddComponent<tk2dTextMesh>();
    }

    static void Box(GameObject owner, float width, float height, float centerX)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.center = new Vector2(centerX, 0);
    }

    /// <summary>A long cloud, out of the way until the game places it.</summary>
    static GameObject SafeCloud(string name, float y)
    {
        GameObject cloud = Make(name, null, -40, y, -1, true, "Cloud");
        Box(cloud, 16, 0.6f, 0);
        cloud.AddComponent<_SafeCloud>();
        return cloud;
    }

    static _SeaMewFly SeaMew(string name, bool fast, GameObject clouds)
    {
        GameObject bird = Make(name, null, 20, 0, -1, false, "SeaMew");
        Box(bird, 0.6f, 0.4f, 0);
        _SeaMewFly fly = bird.AddComponent<_SeaMewFly>();
        fly.isFast = fast;
        fly.clouds = clouds;
        return fly;
    }
}
