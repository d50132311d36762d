/*
 * Launches the game through Game (fresh statics, its own saved-values file, seed 3), drives it
 * with start commands and frame waits, then checks the runtime statics, saved values, panels and
 * sounds. Each test calls Game.Launch first, because statics and saved values would otherwise
 * carry over from the previous test. The assembly attribute makes tests run one at a time, since
 * they all share that static state and the console.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the game's features rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Scores 50, 30 and 10 are saved. A 30 ties second place and pushes the old 30 down, so the
    /// table becomes 50, 30, 30 and 10 drops out. A 50 ties the best, so the table becomes 50, 50,
    /// 30 and the run counts as a new record.
    /// </summary>
    [Theory]
    [InlineData(30, new[] { 50, 30, 30 }, false)]
    [InlineData(50, new[] { 50, 50, 30 }, true)]
    public void ATieTakesTheHigherPlaceAndATieWithTheBestIsANewRecord(int score, int[] table, bool newBest)
    {
        Game.Launch(("Best Score1", 50), ("Best Score2", 30), ("Best Score3", 10));
        // EndRunAt moves the clouds to -score-0.5 so the run's distance reads as the score, then
        // drops the runner below the screen to end the run.
        Game.EndRunAt(score);
        Assert.Equal(table, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Best Score" + i)));
        // The NewRecord panel must stay hidden for 0.9 s and appear by 1.1 s, but only for a new
        // best.
        Game.Do("wait 0.9");
        Assert.DoesNotContain(" NewRecord ", Game.Panels);
        Game.Do("wait 0.2");
        Assert.Equal(newBest, Game.Panels.Contains(" NewRecord "));
        Game.Do("wait 0.35");
        // If no effect controller or no last one-shot exists, the ?. chain gives null and the
        // comparison is false.
        Assert.Equal(newBest, Game.Find<EffectMusicController>()?.audio.lastOneShot?.name == "JiLu");
    }

    /// <summary>
    /// With 250 coins the first revival leaves 150, so it cost 100. A second, doubled price of 200
    /// exceeds 150, so no Revive panel should appear and the run ends.
    /// </summary>
    [Fact]
    public void ARevivalNeedsTheWholeDoubledPrice()
    {
        Game.Launch(("Coin", 250));
        Game.Do("GameStart", "wait 0.5");
        // A bird spawned at the runner's position hits it within the next 0.04 s wait.
        Game.BirdAtRunner();
        Game.Do("wait 0.04", "ResurgenceSure", "wait 0.5");
        Assert.Equal(150, _Runner.coinCount);
        Game.BirdAtRunner();
        Game.Do("wait 0.04");
        Assert.DoesNotContain(" Revive ", Game.Panels);
        // A time scale of 1 and the result music show the game ended normally rather than pausing
        // for an offer.
        Assert.True(_GameControl.isEnd && Time.timeScale == 1);
        Assert.Equal("BGM_Result", Game.Music.clip.name);
    }

    /// <summary>
    /// Clouds are moved under a runner that is already falling. One 0.3 below does not stop the
    /// fall; one 1.2 below does, and the runner rests 0.68 above it.
    /// </summary>
    [Fact]
    public void OnlyAFallFromMoreThanPointFourAboveACloudLands()
    {
        Game.Launch();
        Game.Do("GameStart", "wait 0.5", "key A");
        // Until checks at most 100 frames of 0.02 s each.
        Assert.True(Game.Until(() => Game.Body.velocity.y < -2, 2));
        Transform side = GameObject.Find("SafeCloud").transform, below = GameObject.Find("SafeCloud2").transform;
        side.position = Game.Runner.transform.position + new Vector3(0, -0.3f, 0);
        Game.Do("wait 0.04");
        Assert.True(Game.Body.velocity.y < -2);
        Assert.Equal("Down", Game.Animation);
        below.position = Game.Runner.transform.position + new Vector3(0, -1.2f, 0);
        Game.Do("wait 0.2");
        Assert.Equal(below.position.y + 0.68f, Game.Runner.transform.position.y, 3);
        Assert.Equal("Runner", Game.Animation);
        Assert.Equal(0, Game.Body.velocity.y);
    }

    /// <summary>
    /// With both item counts at zero, ToSuper and ToSafe pause the game and open the shop instead
    /// of acting.
    /// </summary>
    [Fact]
    public void WithNoItemsLeftTheButtonsOpenTheShopButAStarStillBoosts()
    {
        Game.Launch(("superCount", 0), ("safeCount", 0));
        Game.Do("GameStart", "wait 0.5", "ToSuper");
        Assert.True(_GameControl.isShop && Time.timeScale == 0 && !_Runner.isSuper);
        Assert.Contains(" ShopPage1 ", Game.Panels);
        Game.Do("GoBack", "ToSafe");
        Assert.True(_GameControl.isShop && Time.timeScale == 0 && !Game.Runner.GetComponent<_Runner>().isSafe);
        Game.Do("GoBack");
        // Cloud prefab 3 is placed ahead of and below the runner with its star shown. The runner
        // reaches it within 0.04 s and boosts without spending a count.
        _Cloud cloud = Game.Find<_CloudFactory>().clouds[3].Spawn(Game.Runner.transform.position + new Vector3(1.8f, -2, 0));
        cloud.star.SetActive(true);
        Game.Do("wait 0.04");
        Assert.True(_Runner.isSuper);
        Assert.Equal(0, _Runner.superCount);
        Assert.False(cloud.star.activeInHierarchy);
        Assert.Equal("SE_GetStar", Game.Effect);
    }

    /// <summary>
    /// During a boost, a bird that meets the runner goes back to its pool (count 1) and the runner
    /// stays active.
    /// </summary>
    [Fact]
    public void ABoostKnocksBirdsAway()
    {
        Game.Launch();
        Game.Do("GameStart", "wait 0.5", "ToSuper");
        _SeaMewFly bird = Game.BirdAtRunner();
        Game.Do("wait 0.04");
        Assert.True(Game.Runner.activeInHierarchy);
        Assert.False(bird.gameObject.activeInHierarchy);
        Assert.Equal(1, ObjectPoolExtensions.Count(Game.Find<_SeaMewFactory>().seaMews[0]));
        Assert.Equal("SE_Hit", Game.Effect);
    }

    /// <summary>
    /// Each code's grant is added to a fresh launch's 3 boosts, 3 shields and 0 coins. Only FPQ
    /// also marks the first pack as paid and closes the FirstPay panel.
    /// </summary>
    [Theory]
    [InlineData("FS1", 5, 0, 0)]
    [InlineData("FS2", 15, 0, 0)]
    [InlineData("FS3", 25, 0, 0)]
    [InlineData("FS4", 35, 0, 0)]
    [InlineData("FS5", 50, 0, 0)]
    [InlineData("FS6", 80, 0, 0)]
    [InlineData("FS8", 100, 0, 0)]
    [InlineData("FS9", 150, 0, 0)]
    [InlineData("SS1", 0, 5, 0)]
    [InlineData("SS2", 0, 20, 0)]
    [InlineData("SS5", 0, 60, 0)]
    [InlineData("SC1", 0, 0, 1000)]
    [InlineData("SC2", 0, 0, 3000)]
    [InlineData("SC5", 0, 0, 10000)]
    [InlineData("FPQ", 3, 3, 3000)]
    public void APaidAnswerGrantsWhatItsCodeBuys(string button, int boosts, int shields, int coins)
    {
        Game.Launch();
        CmBillingAndroid.Instance.answersPaid = true;
        Game.Do("Ready", button);
        Assert.Equal((3 + boosts, 3 + shields, coins), (_Runner.superCount, _Runner.safeCount, _Runner.coinCount));
        // The same amounts must also reach the saved values, not just the statics.
        Assert.Equal((3 + boosts, 3 + shields, coins), (PlayerPrefs.GetInt("superCount"), PlayerPrefs.GetInt("safeCount"), PlayerPrefs.GetInt("Coin")));
        Assert.Equal(button == "FPQ", PlayerPrefs.GetInt("hasFirstPayed") == 1 && !Game.Panels.Contains(" FirstPay "));
    }

    [Fact]
    public void AfterARestartAPaidFirstPackClosesTheNewOffer()
    {
        Game.Launch();
        CmBillingAndroid.Instance.answersPaid = true;
        Game.Do("Restart", "FPQ");
        Assert.DoesNotContain(" FirstPay ", Game.Panels);
    }

    [Fact]
    public void APaidActivationLiftsTheTrialLock()
    {
        Game.Launch();
        // Waiting just over 300 s passes the trial lock.
        Game.Do("wait 300.1");
        CmBillingAndroid.Instance.answersPaid = true;
        Game.Do("ToActivated", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(" Activation ", Game.Panels);
        Assert.Equal(1, PlayerPrefs.GetInt("IsActivated"));
    }

    [Fact]
    public void EachSceneStartTakesThePlatformMusicSetting()
    {
        // Both saved states start at 1. At the first scene start the platform setting overrides
        // them to 0 and sets the icon.
        Game.Launch(("Game_BGMusicState", 1), ("Game_SoundEffectState", 1));
        Assert.Equal("声音 1", GameObject.Find("SoundIcon").GetComponent<tk2dSlicedSprite>().spriteName);
        Assert.Equal(0, PlayerPrefs.GetInt("Game_BGMusicState") + PlayerPrefs.GetInt("Game_SoundEffectState"));
        CmBillingAndroid.Instance.musicEnabled = false;
        // GetBack starts the scene again, which reads the now disabled platform setting and mutes
        // the music.
        Game.Do("GetBack");
        Assert.Equal("静音", GameObject.Find("SoundIcon").GetComponent<tk2dSlicedSprite>().spriteName);
        Assert.Equal(0, Game.Music.volume);
        Assert.Equal(2, PlayerPrefs.GetInt("Game_BGMusicState") + PlayerPrefs.GetInt("Game_SoundEffectState"));
    }

    /// <summary>
    /// Each 200 points adds 1 to each speed. From 200 to 1000 is four steps: clouds go from 7 to 11
    /// and the background from 2 to 6. A boost then sets the clouds to 16 and the background to 8.
    /// </summary>
    [Fact]
    public void SpeedsStepUpEvery200PointsAndHoldDuringABoost()
    {
        Game.Launch();
        Game.Do("GameStart");
        Game.Clouds.position = new Vector3(-200.5f, 0, 0);
        Game.Do("wait 0.04");
        Assert.Equal((7f, 7f, 2f), (_CloudsMove.cloudSpeed, Game.Find<_SafeCloud>().cloudSpeed, _BackGroundMove.backgroundSpeed));
        Game.Clouds.position = new Vector3(-1000.5f, 0, 0);
        Game.Do("wait 0.04");
        Assert.Equal((11f, 11f, 6f), (_CloudsMove.cloudSpeed, Game.Find<_SafeCloud>().cloudSpeed, _BackGroundMove.backgroundSpeed));
        Game.Do("ToSuper", "wait 0.5");
        Assert.Equal((16f, 8f), (_CloudsMove.cloudSpeed, _BackGroundMove.backgroundSpeed));
    }

    /// <summary>
    /// A recycled instance is deactivated and held, and the next Spawn returns that same instance,
    /// moved and active again.
    /// </summary>
    [Fact]
    public void ThePoolReusesRecycledInstancesAndDestroysStrangers()
    {
        Game.Launch();
        _Cloud prefab = Game.Find<_CloudFactory>().clouds[1];
        _Cloud first = prefab.Spawn(new Vector3(0, -20, -1));
        first.Recycle();
        Assert.False(first.gameObject.activeInHierarchy);
        Assert.Equal(1, ObjectPoolExtensions.Count(prefab));
        _Cloud second = prefab.Spawn(new Vector3(1, -20, -1));
        Assert.Same(first, second);
        Assert.Equal(0, ObjectPoolExtensions.Count(prefab));
        Assert.True(second.gameObject.activeInHierarchy && second.transform.position.x == 1);
        // StartCloud never came from the pool, so recycling it destroys it. Unity destroys it at
        // frame end, hence the wait; afterwards the destroyed object converts to false.
        GameObject stranger = GameObject.Find("StartCloud");
        stranger.transform.Recycle();
        Game.Do("wait 0.02");
        Assert.False(stranger);
    }

    [Fact]
    public void CloudsShowTheirCoinPatternAndAStarOneTimeInThree()
    {
        Game.Launch();
        _Cloud[] clouds = Game.Find<_CloudFactory>().clouds;
        // The six prefabs show 3, 5, 6, 3, 5 and 6 active coins.
        Assert.Equal(new[] { 3, 5, 6, 3, 5, 6 }, clouds.Select(c => c.Spawn(new Vector3(0, -20, -1)).coins.Count(coin => coin.activeInHierarchy)));
        Assert.DoesNotContain(Object.FindObjectsOfType(typeof(_Cloud)).Take(3), c => ((_Cloud)c).star.activeInHierarchy);
        int stars = 0;
        // Each of the 300 spawns reuses the recycled instance. A one-in-three star gives an
        // expected 100, and the test accepts 75 to 125.
        for (int i = 0; i < 300; i++)
        {
            _Cloud cloud = clouds[5].Spawn(new Vector3(0, -20, -1));
            if (cloud.star.activeInHierarchy) stars++;
            cloud.Recycle();
        }
        Assert.InRange(stars, 75, 125);
    }
}
