/*
 * Runs the game end to end, one [Fact] per behaviour. Every test starts with Game.Launch,
 * sometimes with saved PlayerPrefs pairs such as ("Coin", 500). It then feeds Game.Do commands:
 * panel or button names, "wait" seconds, "tap" screen pixels and "key" presses. It asserts on
 * panels, label texts, sounds, PlayerPrefs, static game fields and the logged phone calls. Physics
 * moves in 0.02 s steps and trigger messages arrive a step late, so hits are checked after "wait
 * 0.04", which is two steps.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, through the level the start builds.</summary>
public class FeatureTests
{
    /// <summary>
    /// Substring(7) drops the first seven characters of Game.Panels, so each check covers only the
    /// space-separated panel names after them; Ready opens the first-pay offer over the game screen
    /// and swaps the title music for the in-game track.
    /// </summary>
    [Fact]
    public void ReadyLeavesTheTitleForTheGameScreenAndTheFirstPayOffer()
    {
        Game.Launch();
        Assert.Equal(" Title ", Game.Panels.Substring(7));
        Assert.Equal("BGM_Title", Game.Music.clip.name);
        Game.Do("Ready");
        Assert.Equal(" FirstPay MainGame Ready Meter ", Game.Panels.Substring(7));
        Assert.Equal("BGM_InGame", Game.Music.clip.name);
        Assert.Equal("SE_Enter", Game.Effect);
    }

    [Fact]
    public void GameStartSetsTheRunGoing()
    {
        Game.Launch();
        // FPE closes the first-pay offer (see the FirstPay test below) before GameStart; one
        // second later the shield, boost and pause buttons show and the runner and bird factory
        // are live.
        Game.Do("Ready", "FPE", "GameStart", "wait 1");
        Assert.Equal(" MainGame ShieldButton BoostButton PauseButton Meter ", Game.Panels.Substring(7));
        Assert.True(Game.Runner.activeInHierarchy && Game.Find<_SeaMewFactory>() != null);
        // In the same second the clouds travel more than five units but the background less than
        // one, so the two layers scroll at different speeds.
        Assert.True(Game.Clouds.position.x < -5 && GameObject.Find("Background").transform.position.x < -0.9f);
        // The score is the clouds' leftward travel cut to an int: a clouds x of -5.7 gives "5",
        // since the cast truncates toward zero.
        Assert.Equal(((int)-Game.Clouds.position.x).ToString(), Game.Text("Score"));
    }

    [Fact]
    public void TapsAndKeysJumpAtMostFourTimesAndALandingResetsThem()
    {
        Game.Launch();
        Game.Do("GameStart", "wait 0.5");
        // The runner rests 0.68 above its starting cloud at y = -2; Assert.Equal with a precision
        // rounds both floats to that many decimals before comparing.
        Assert.Equal(-2 + 0.68f, Game.Runner.transform.position.y, 3);
        // Pixel x 20 is near the left edge of the stub's 800-pixel-wide screen; a tap there leaves
        // the runner standing, while one at the centre (400) jumps.
        Game.Do("tap 20 240");
        Assert.Equal("Runner", Game.Animation);
        Game.Do("tap 400 240");
        // A jump sets the vertical speed to 7 and plays Jump1 with SE_Jump.
        Assert.Equal(7, Game.Body.velocity.y);
        Assert.Equal("Jump1", Game.Animation);
        Assert.Equal("SE_Jump", Game.Effect);
        // Key presses, key 10 included, count like taps: the second jump plays Jump2 and the
        // fourth Jump4.
        Game.Do("key A", "key 10");
        Assert.Equal("Jump2", Game.Animation);
        Game.Do("key A");
        Assert.Equal("Jump4", Game.Animation);
        // A fifth press is ignored: a new jump would have set velocity.y back to 7, but it is
        // below 6 after 0.1 s of gravity.
        Game.Do("wait 0.1", "key A");
        Assert.True(Game.Body.velocity.y < 6);
        // Game.Until waits up to the given seconds for the condition; here, until the runner falls
        // faster than 3 units a second.
        Assert.True(Game.Until(() => Game.Body.velocity.y < -3, 3));
        // A cloud one unit under the falling runner gives it something to land on; the landing
        // resets the jump count, so the next key plays Jump1 again.
        GameObject.Find("SafeCloud").transform.position = Game.Runner.transform.position + new Vector3(0, -1, 0);
        Game.Do("wait 0.2");
        Assert.Equal("Runner", Game.Animation);
        Game.Do("key A");
        Assert.Equal("Jump1", Game.Animation);
    }

    [Fact]
    public void CloudsComeFromThePoolAndGoBackAtTheRecycleTrigger()
    {
        Game.Launch();
        Game.Do("GameStart");
        // With gravityScale 0 the stub body's per-step fall, 9.81 · gravityScale · 0.02, is zero,
        // so the runner stays up; disabling the bird factory leaves only clouds.
        Game.Body.gravityScale = 0;
        Game.Find<_SeaMewFactory>().gameObject.SetActive(false);
        Game.Do("wait 1.2");
        _Cloud first = Game.Find<_Cloud>();
        Assert.Equal(Game.Clouds, first.transform.parent);
        Game.Do("wait 20");
        // Over the 21.2 s run the score passes 120; only one to three clouds remain active while
        // the pools hold spares, so spent clouds are reused rather than piling up.
        Assert.True(_CloudsMove.Score > 120);
        Assert.InRange(Player.Seconds, 0, 30);
        Assert.InRange(UnityEngine.Object.FindObjectsOfType(typeof(_Cloud)).Length, 1, 3);
        Assert.True(Game.Find<_CloudFactory>().clouds.Sum(c => ObjectPoolExtensions.Count(c)) > 0);
        Assert.Equal(_CloudsMove.Score.ToString(), Game.Text("Score"));
    }

    [Fact]
    public void ACoinCountsOnceAndCoinsFlyInDuringABoost()
    {
        Game.Launch();
        Game.Do("GameStart", "wait 0.5");
        // A cloud spawned at (-0.56, -1.92) puts its first coin on the resting runner; the coin
        // counts once, plays SE_GetCoin and is hidden.
        _Cloud cloud = Game.Find<_CloudFactory>().clouds[0].Spawn(new Vector3(-0.56f, -1.92f, -1));
        Game.Do("wait 0.04");
        Assert.Equal(1, _Runner.coinCount);
        Assert.Equal("SE_GetCoin", Game.Effect);
        Assert.False(cloud.coins[0].activeInHierarchy);
        Assert.Equal("1", Game.Text("Coins"));
        // During a boost every coin of a cloud three units ahead is taken within a second, raising
        // the total from 1 to at least 7.
        Game.Do("ToSuper");
        _Cloud ahead = Game.Find<_CloudFactory>().clouds[2].Spawn(new Vector3(3, 0, -1));
        Game.Do("wait 1");
        Assert.DoesNotContain(ahead.coins, c => c.activeInHierarchy);
        Assert.True(_Runner.coinCount >= 7);
    }

    [Fact]
    public void ABoostRisesHoldsBlinksAndLandsOnSafeCloud2()
    {
        Game.Launch();
        Game.Do("GameStart", "wait 0.5", "ToSuper");
        // Boosts start at 3 (the shop test below sees _Runner.superCount 3), so one boost leaves 2
        // in PlayerPrefs and on the label; the button hides and cloud speed becomes 11.
        Assert.Equal(2, PlayerPrefs.GetInt("superCount"));
        Assert.Equal("2", Game.Text("Boosts"));
        Assert.True(_Runner.isSuper && Game.Animation == "Super" && GameObject.Find("BoostButton") == null);
        Assert.Equal(11, _CloudsMove.cloudSpeed);
        // Timeline from ToSuper: by 3.1 s the cloud factory is gone, at 4.3 s the runner's alpha
        // blinks between 0.1 and 0.9, at 4.9 s it is held near y = 8, at 6.1 s the factory is
        // back, and by 8.1 s the boost is over with the runner 0.68 above SafeCloud2.
        Game.Do("wait 3.1");
        Assert.Null(GameObject.Find("CloudFactory"));
        Game.Do("wait 1.2");
        Assert.InRange(Game.Runner.GetComponent<tk2dSprite>().color.a, 0.1f, 0.9f);
        Game.Do("wait 0.6");
        Assert.Equal(8, Game.Runner.transform.position.y, 1);
        Game.Do("wait 1.2");
        Assert.NotNull(GameObject.Find("CloudFactory"));
        Game.Do("wait 2");
        Assert.False(_Runner.isSuper);
        Assert.NotNull(GameObject.Find("BoostButton"));
        Assert.Equal(GameObject.Find("SafeCloud2").transform.position.y + 0.68f, Game.Runner.transform.position.y, 3);
    }

    [Fact]
    public void AShieldTakesTheNextBirdHit()
    {
        Game.Launch();
        // ToSafe spends one shield (3 → 2) and the shield spins: its z angle differs 0.1 s later.
        Game.Do("GameStart", "wait 0.5", "ToSafe");
        Assert.Equal(2, PlayerPrefs.GetInt("safeCount"));
        GameObject shield = GameObject.Find("Shield");
        float angle = shield.transform.eulerAngles.z;
        Game.Do("wait 0.1");
        Assert.NotEqual(angle, shield.transform.eulerAngles.z);
        Assert.Null(GameObject.Find("ShieldButton"));
        // The shield absorbs the bird: the runner stays active, the shield goes, SE_Hit plays and
        // the shield button returns.
        Game.BirdAtRunner();
        Game.Do("wait 0.04");
        Assert.True(Game.Runner.activeInHierarchy);
        Assert.False(shield.activeInHierarchy);
        Assert.Equal("SE_Hit", Game.Effect);
        Assert.NotNull(GameObject.Find("ShieldButton"));
    }

    [Fact]
    public void BirdsFlyInEveryFewSecondsAndAreRecycledPastTheLeft()
    {
        Game.Launch();
        Game.Do("GameStart", "wait 0.5");
        // Gravity 0 keeps the runner from falling while the test waits for birds.
        Game.Body.gravityScale = 0;
        // No bird in the first 2.4 s of this check but one within the next 4 s, so the first
        // arrives between 2.4 and 6.4 s after it starts.
        Assert.False(Game.Until(() => Game.Find<_SeaMewFly>() != null, 2.4f));
        Assert.True(Game.Until(() => Game.Find<_SeaMewFly>() != null, 4));
        _SeaMewFly bird = Game.Find<_SeaMewFly>();
        Assert.Equal(6.3f, bird.transform.position.x, 1);
        float first = BirdStep(bird);
        // Past x = -6 the bird is deactivated and returned to its pool, so the pools of all kinds
        // hold exactly one bird between them.
        Assert.True(Game.Until(() => !bird.gameObject.activeInHierarchy, 4));
        Assert.True(bird.transform.position.x < -6);
        _SeaMewFly[] kinds = Game.Find<_SeaMewFactory>().seaMews;
        Assert.Equal(1, kinds.Sum(s => ObjectPoolExtensions.Count(s)));
        // A bird taken again from the pool flies as fast as a new one.
        Assert.Same(bird, kinds.First(s => ObjectPoolExtensions.Count(s) == 1).Spawn(new Vector3(6.3f, 0, -1)));
        // The respawned bird's one-frame step matches its first, compared at three decimals.
        Assert.Equal(first, BirdStep(bird), 3);
    }

    /// <summary>
    /// Measures how far the bird moves left in one 0.02 s frame, positive for leftward motion;
    /// localPosition leaves any parent's motion out of the figure.
    /// </summary>
    static float BirdStep(_SeaMewFly bird)
    {
        float x = bird.transform.localPosition.x;
        Game.Do("wait 0.02");
        return x - bird.transform.localPosition.x;
    }

    [Fact]
    public void ABirdHitOffersARevivalWhenTheCoinsAreThere()
    {
        // 500 saved coins make a revival affordable; an unshielded hit hides the runner, plays
        // SE_Bomb, opens Revive at price 100 and freezes time at timeScale 0.
        Game.Launch(("Coin", 500));
        Game.Do("GameStart", "wait 0.5");
        Game.BirdAtRunner();
        Game.Do("wait 0.04");
        Assert.False(Game.Runner.activeInHierarchy);
        Assert.Equal("SE_Bomb", Game.Effect);
        Assert.Equal(" Revive Title ", Game.Panels.Substring(7));
        Assert.Equal("100", Game.Text("RevivePrice"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AFallWithTooFewCoinsEndsTheRun()
    {
        Game.Launch();
        Game.Do("GameStart");
        // With no input the run ends by a fall within 20 s; the explosion plays at the runner's
        // last position below y = -4, with the result music.
        Assert.True(Game.Until(() => !Game.Runner.activeInHierarchy, 20));
        GameObject explosion = GameObject.Find("Explosion");
        Assert.Equal(Game.Runner.transform.position, explosion.transform.position);
        Assert.True(explosion.GetComponent<tk2dSpriteAnimator>().playing);
        Assert.True(explosion.transform.position.y < -4);
        Assert.Equal("BGM_Result", Game.Music.clip.name);
        // The explosion is removed within 0.6 s, and 0.5 s later the Ending panel has slid to
        // local y = 0.
        Game.Do("wait 0.6");
        Assert.Null(GameObject.Find("Explosion"));
        Game.Do("wait 0.5");
        Assert.Equal(0, GameObject.Find("Ending").transform.localPosition.y, 3);
        Assert.Contains(" Ending ", Game.Panels);
    }

    [Fact]
    public void ARevivalCostsItsPriceAndDoublesTheNextAndDecliningEnds()
    {
        Game.Launch(("Coin", 500));
        Game.Do("GameStart", "wait 0.5");
        Game.BirdAtRunner();
        Game.Do("wait 0.04");
        // superCount is changed to 9 before reviving, so the Boosts label shows it is reread from
        // PlayerPrefs.
        PlayerPrefs.SetInt("superCount", 9);
        Game.Do("ResurgenceSure");
        // Reviving takes the 100 price from 500 coins, leaving 400, resumes time and puts the
        // runner near y = 5, above SafeCloud at 4.01.
        Assert.Equal(400, _Runner.coinCount);
        Assert.True(Game.Runner.activeInHierarchy && Time.timeScale == 1);
        Assert.Equal(5, Game.Runner.transform.position.y, 0);
        Assert.Equal(4.01f, GameObject.Find("SafeCloud").transform.position.y, 2);
        Assert.Equal("9", Game.Text("Boosts"));
        Assert.DoesNotContain(" Revive ", Game.Panels);
        Game.BirdAtRunner();
        Game.Do("wait 0.04");
        // The second hit doubles the price to 200; declining ends the run, restores timeScale 1
        // and saves the 400 coins.
        Assert.Equal("200", Game.Text("RevivePrice"));
        Game.Do("ResurgenceNotSure", "wait 0.5");
        Assert.True(_GameControl.isEnd && Time.timeScale == 1);
        Assert.Equal(400, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, GameObject.Find("Ending").transform.localPosition.y, 3);
    }

    [Fact]
    public void TheRunTakesItsPlaceInTheTopThree()
    {
        // A run of 40 against the saved 50, 30, 10 gives 50, 40, 30 with 10 dropped; the 7 coins
        // are saved, and with 40 below 50 no NewRecord panel shows.
        Game.Launch(("Best Score1", 50), ("Best Score2", 30), ("Best Score3", 10));
        _Runner.coinCount = 7;
        Game.EndRunAt(40);
        Assert.Equal(new[] { "50", "40", "30", "40" }, new[] { "Best1", "Best2", "Best3", "ThisRun" }.Select(Game.Text));
        Assert.Equal(new[] { 50, 40, 30 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Best Score" + i)));
        Assert.Equal(7, PlayerPrefs.GetInt("Coin"));
        Game.Do("wait 1.5");
        Assert.DoesNotContain(" NewRecord ", Game.Panels);
    }

    [Fact]
    public void RestartGoesStraightToTheGameAndGetBackToTheTitle()
    {
        Game.Launch();
        // After a run, key A restarts straight to the Ready screen, skipping Title, with the 42
        // coins saved and shown; GetBack from the game returns to Title.
        Game.EndRunAt(5);
        _Runner.coinCount = 42;
        Game.Do("key A");
        Assert.Equal(42, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(" FirstPay MainGame Ready Meter ", Game.Panels.Substring(7));
        Assert.Equal("42", Game.Text("Coins"));
        Game.Do("GameStart", "GetBack");
        Assert.Equal(" Title ", Game.Panels.Substring(7));
    }

    [Fact]
    public void PauseFreezesTheGameAndIgnoresInput()
    {
        Game.Launch();
        // While paused at timeScale 0 a key and a centre tap change nothing (the animation stays
        // Runner), and the Pause panel sits at the camera's height; Resum restores timeScale 1.
        Game.Do("GameStart", "wait 0.5", "Pause", "key A", "tap 400 240", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Runner", Game.Animation);
        Assert.Contains(" Pause ", Game.Panels);
        Assert.Equal(Camera.main.transform.position.y, GameObject.Find("Pause").transform.position.y);
        Game.Do("Resum");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(" Pause ", Game.Panels);
    }

    [Fact]
    public void SoundSwitchTogglesMusicAndEffectsTogether()
    {
        Game.Launch();
        // One switch mutes both channels: the icon changes, the two state prefs sum to 2 and the
        // two volumes to 0; a second switch restores 0.4 for music and 0.5 for effects.
        Game.Do("SoundSwitch");
        Assert.Equal("静音", GameObject.Find("SoundIcon").GetComponent<tk2dSlicedSprite>().spriteName);
        Assert.Equal(2, PlayerPrefs.GetInt("Game_BGMusicState") + PlayerPrefs.GetInt("Game_SoundEffectState"));
        Assert.Equal(0, Game.Music.volume + Game.Find<EffectMusicController>().audio.volume);
        Game.Do("SoundSwitch");
        Assert.Equal("声音 1", GameObject.Find("SoundIcon").GetComponent<tk2dSlicedSprite>().spriteName);
        Assert.Equal(0.4f, Game.Music.volume);
        Assert.Equal(0.5f, Game.Find<EffectMusicController>().audio.volume);
    }

    [Fact]
    public void TheCameraFollowsTheRunnerAboveTop()
    {
        Game.Launch();
        // Three jumps 0.3 s apart lift the runner above 2.5, where the camera follows 2 units
        // below it (to the nearest unit); once the runner drops under 1.5 the camera is back at 0
        // a frame later.
        Game.Do("GameStart", "wait 0.5", "key A", "wait 0.3", "key A", "wait 0.3", "key A", "wait 0.2");
        Assert.True(Game.Runner.transform.position.y > 2.5f);
        Assert.Equal(Game.Runner.transform.position.y - 2, Camera.main.transform.position.y, 0);
        Assert.True(Game.Until(() => Game.Runner.transform.position.y < 1.5f, 3));
        Game.Do("wait 0.02");
        Assert.Equal(0, Camera.main.transform.position.y);
    }

    [Fact]
    public void TheBackgroundScrollsLoopsAndStopsAtTheEnd()
    {
        Game.Launch();
        Game.Do("GameStart", "wait 1");
        Transform strip = GameObject.Find("Background").transform, tile = GameObject.Find("Tile1").transform;
        float x = strip.position.x;
        Game.Do("wait 0.02");
        // The background strip moves 0.02 per 0.02 s frame, one unit a second.
        Assert.Equal(x - 0.02f, strip.position.x, 4);
        tile.position = new Vector3(-11.6f, 0, 5);
        Game.Do("wait 0.02");
        // A tile at -11.6 moves to -11.62 and is then carried 34.56 to the right, ending at 22.94.
        Assert.Equal(-11.62f + 34.56f, tile.position.x, 3);
        strip.position = new Vector3(-30.6f, 0, 5);
        Game.Do("wait 0.02");
        // The strip past -30.6 (at -30.62 after the frame) snaps back to 0; once the run has ended
        // it stops moving.
        Assert.Equal(0, strip.position.x);
        Game.EndRunAt(3);
        x = strip.position.x;
        Game.Do("wait 0.1");
        Assert.Equal(x, strip.position.x);
    }

    [Fact]
    public void TheShopPagesSwitchAndUnpaidPurchasesGrantNothing()
    {
        // With no shields, ToSafe opens the shop; Next and Before turn between its two pages.
        Game.Launch(("safeCount", 0));
        Game.Do("GameStart", "wait 0.5", "ToSafe", "Next");
        Assert.Contains(" ShopPage2 ", Game.Panels);
        Game.Do("Before");
        Assert.Contains(" ShopPage1 ", Game.Panels);
        string[] buttons = { "FS1", "FS2", "FS3", "FS4", "FS5", "FS6", "FS8", "FS9", "SS1", "SS2", "SS5", "SC1", "SC2", "SC5" };
        Game.Do(buttons);
        // Each of the 14 buttons logs a billing call whose code is its index plus 3 in three
        // digits: FS1 gives 003 and SC5 gives 016.
        for (int i = 0; i < buttons.Length; i++)
            Assert.Contains("DoBilling(True, True, " + (i + 3).ToString("000") + ", , EasySDK, OnBillingResult)", Game.Phone.ToString());
        // Unpaid purchases grant nothing: boosts stay at 3, shields and coins at 0, and time stays
        // frozen until GoBack closes the shop.
        Assert.Equal((3, 0, 0), (_Runner.superCount, _Runner.safeCount, _Runner.coinCount));
        Assert.Equal(0, Time.timeScale);
        Game.Do("GoBack");
        Assert.DoesNotContain("ShopPage", Game.Panels);
        Assert.True(Time.timeScale == 1 && !_GameControl.isShop);
    }

    [Fact]
    public void TheFirstPayOfferAsksForCode002AndCloses()
    {
        Game.Launch();
        // FPQ asks for code 002 with the second flag False, where the shop passes True, and the
        // offer stays open until FPE.
        Game.Do("Ready", "FPQ");
        Assert.Contains("DoBilling(True, False, 002, , EasySDK, OnBillingResult)", Game.Phone.ToString());
        Assert.Contains(" FirstPay ", Game.Panels);
        Game.Do("FPE");
        Assert.DoesNotContain(" FirstPay ", Game.Panels);
    }

    [Fact]
    public void After300SecondsOfPlayInAllTheTrialLocksUntilActivated()
    {
        Game.Launch();
        // Play time counts across screens: 150 s, GetBack, then 149.9 s makes 299.9 s with the
        // game still running; 0.2 s more passes 300, and ToActivated then asks for code 001 under
        // a frozen Activation panel.
        Game.Do("wait 150", "GetBack", "wait 149.9");
        Assert.Equal(1, Time.timeScale);
        Game.Do("wait 0.2", "Resum", "ToActivated");
        Assert.Contains("DoBilling(True, True, 001", Game.Phone.ToString());
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(" Activation ", Game.Panels);
        // Declining with Bujihuo quits, and relaunching from the same folder shows the lock again,
        // so it persists between launches.
        Game.Do("Bujihuo");
        Assert.True(Player.HasQuit);
        Game.LaunchIn(Game.Folder);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains(" Activation ", Game.Panels);
    }

    [Fact]
    public void ShareAndTheSdkDemoButtonsReachThePhone()
    {
        Game.Launch(("Best Score1", 77));
        // Share puts the saved best score, 77, into the share text; the three clicks reach the
        // share, feedback and EPay calls.
        Game.Do("Share", "click Share", "click Feedback", "click EPay");
        string phone = Game.Phone.ToString();
        Assert.Contains("currentActivity.openShare(我在游戏《奔跑吧兄弟之云中奔跑》中最高获得了77分，你们也一起来玩吧！)", phone);
        Assert.Contains("currentActivity.openShare(分享内容)", phone);
        Assert.Contains("currentActivity.ShowFeedback()", phone);
        Assert.Contains("DoBilling(True, True, 001, , EasySDK, OnBillingResult)", phone);
    }

    [Fact]
    public void AnalyticsFollowTheLifeCycleAndBillingStartsOnce()
    {
        Game.Launch();
        // Splitting on a call and subtracting one counts its occurrences: onResume is logged
        // twice, while InitializeApp appears on a single line despite the Reload.
        Game.Do("background", "foreground", "Reload", "quit");
        string phone = Game.Phone.ToString();
        foreach (string call in new[] { "UMGameAgent.init(", "UMGameAgent.startLevel(Game)",
            "UMGameAgent.onPause(", "initShare(YOUR_UMENG_APPKEY, 分享标题, 分享内容, http://www.baidu.com, True, True, True)", "UMGameAgent.onKillProcess(" })
            Assert.Contains(call, phone);
        Assert.Equal(2, phone.Split("UMGameAgent.onResume(com.unity3d.player.UnityPlayer.currentActivity, YOUR_UMENG_APPKEY, suishenwan)").Length - 1);
        Assert.Single(phone.Split('\n'), line => line.Contains("InitializeApp"));
    }

    [Fact]
    public void SdkConfigRewritesThePlatformFilesAndTheShareImage()
    {
        Game.Launch();
        // The folder path serves as a distinctive app key to look for in the rewritten files.
        Game.Find<EasySDK>().umengAppKey = Game.Folder;
        string plugins = Path.Combine(Application.dataPath, "Plugins");
        Game.Do("SSWSdkConfig Portrait");
        // Portrait and then Landscape each rewrite the manifest's orientation; the placeholder
        // keys are written through unchanged.
        Assert.Contains("android:screenOrientation=\"portrait\"", File.ReadAllText(Path.Combine(plugins, "Android/AndroidManifest.xml")));
        Game.Do("SSWSdkConfig Landscape");
        string manifest = File.ReadAllText(Path.Combine(plugins, "Android/AndroidManifest.xml"));
        Assert.Contains("android:screenOrientation=\"landscape\"", manifest);
        Assert.Contains("<meta-data android:name=\"UMENG_APPKEY\" android:value=\"" + Game.Folder + "\"/>", manifest);
        Assert.Contains("<meta-data android:name=\"qqAppSecret\" android:value=\"YOUR_QQ_APPSECRET\"/>", manifest);
        string header = File.ReadAllText(Path.Combine(plugins, "iOS/MyParameters.h"));
        Assert.Contains("NSString *umengAppKey = @\"" + Game.Folder + "\";", header);
        Assert.Contains("NSString *adsMogokey = @\"YOUR_ADSMOGO_KEY\";", header);
        // The share image is checked by its first four bytes, the PNG signature 0x89 'P' 'N' 'G',
        // whatever its file name says.
        byte[] png = File.ReadAllBytes(Path.Combine(plugins, "Android/res/drawable-ldpi/shareimg.jpg"));
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
    }

    [Fact]
    public void TheBackKeyLeavesThroughTheSdkExit()
    {
        Game.Launch();
        // Escape exits through the billing SDK's ExitWithUI call and quits the player.
        Game.Do("key Escape");
        Assert.True(Player.HasQuit);
        Assert.Contains("CmBillingAndroid.ExitWithUI()", Game.Phone.ToString());
    }

    [Fact]
    public void PublicCallsWithoutACallerDoTheirWork()
    {
        Game.Launch();
        // Static SDK calls made with no scene caller still log, each after the currentActivity
        // prefix.
        SSWPlatform.InitSSW("id", "secret");
        SSWPlatform.ReportScore("12");
        SSWPlatform.ShowRank();
        SSWPlatform.ShowRank(true);
        SSWPlatform.ShowRank(false, "week");
        EPayController.InitEPay("a", "b", "c", "d");
        EPayController.EPayOrder("005");
        foreach (string call in new[] { "SSWInit(id, secret)", "SSWUpdateScore(12)", "SSWShowRank()", "SSWShowRank(True)", "SSWShowRank(False, week)",
            "Unity_Init(a, b, c, d)", "Unity_Pay(005)" })
            Assert.Contains("[phone] com.unity3d.player.UnityPlayer.currentActivity." + call, Game.Phone.ToString());
        // Two review-state changes end at On, stored as 1 in Game_ReviewState.
        PlayerPrefsController.Instance.ChangeReviewState();
        PlayerPrefsController.Instance.ChangeReviewState();
        Assert.Equal(ReviewState.On, PlayerPrefsController.Instance.reviewState);
        Assert.Equal(1, PlayerPrefs.GetInt("Game_ReviewState"));
        EffectMusicController.Instance.PlayButtonAudio();
        Assert.Equal("button_click", Game.Effect);
    }

    [Fact]
    public void TheDemoButtonSpinsAboutYAndReloadRebuildsTheLevel()
    {
        Game.Launch();
        Transform button = GameObject.Find("DemoButton").transform;
        // One second spinning left reaches 4.08° about y; half a second back at that rate gives
        // 2.04°, which is 2.0 at one decimal, and StopSpinning holds it there.
        Game.Do("SpinLeft", "wait 1");
        Assert.Equal(4.08f, button.eulerAngles.y, 3);
        Game.Do("SpinRight", "wait 0.5", "StopSpinning", "wait 1");
        Assert.Equal(2, button.eulerAngles.y, 1);
        GameObject runner = Game.Runner;
        // Reload destroys the old runner, which then tests false, and builds a new level with its
        // own _GameControl.
        Game.Do("Reload");
        Assert.False(runner);
        Assert.NotNull(Game.Find<_GameControl>());
    }

    [Fact]
    public void SmallScreenParts()
    {
        // The saved newRecord of 4 is loaded into NewBehaviourScript.newRecord.
        Game.Launch(("newRecord", 4));
        Assert.Equal(4, NewBehaviourScript.newRecord);
        tk2dSprite sign = GameObject.Find("BlueSign").GetComponent<tk2dSprite>();
        // BlueSign shows sprite 1 at 1.52 s after Ready and turns, switching to 2 a second later;
        // LevelupButton stops the turning and replaces Meter and PauseButton with the Levelup
        // panel.
        Game.Do("Ready", "wait 1.52");
        Assert.Equal("1", sign.spriteName);
        float angle = sign.transform.eulerAngles.z;
        Game.Do("wait 0.5");
        Assert.True(sign.transform.eulerAngles.z > angle);
        Game.Do("wait 0.5");
        Assert.Equal("2", sign.spriteName);
        angle = sign.transform.eulerAngles.z;
        Game.Do("wait 0.5", "LevelupButton");
        Assert.Equal(angle, sign.transform.eulerAngles.z);
        Assert.Contains(" Levelup ", Game.Panels);
        Assert.Null(GameObject.Find("Meter"));
        Assert.Null(GameObject.Find("PauseButton"));
    }
}
