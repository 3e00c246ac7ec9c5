/*
 * Drives the runner game end to end without a device. Each test loads the scene into its own
 * temporary save folder, then steers it through `Program.Click` and `Program.Wait`, and reads the
 * results from the game's singletons and the captured console output. The helpers reach into the
 * running `Game` to place props directly in front of the hero. This makes collisions happen on a
 * fixed schedule instead of depending on the random emitter. `Start` must run before any other
 * helper, because the helpers use `Game.game`, `Pool.pool` and `Assets.assets`.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Each test starts the scene that the start builds, in a fresh save folder, and plays it as a player would.
public class GameTests
{
    /// <summary>
    /// Console output is captured here, so tests can assert on the log lines the game writes for
    /// leaderboards, ads, analytics and opened links.
    /// </summary>
    StringWriter output = new StringWriter();
    /// <summary>
    /// Every test instance gets a new random path under the temp folder, so saves never leak
    /// between tests; the folder itself is created only where a test needs it before `Start`.
    /// </summary>
    string save = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public GameTests()
    {
        System.Console.SetOut(output);
        Application.systemLanguage = SystemLanguage.English;
        // Seeding `UnityEngine.Random` makes prop emission repeatable, which the timing assertions
        // below rely on.
        Random.InitState(1);
    }

    void Start()
    {
        Program.Load(save);
        Player.Frame(0f);
    }

    static List<Prop> Props()
    {
        // Reflection reads the private `props` list of the live game, so adding to it registers a
        // prop exactly as the game's own list does.
        return (List<Prop>)typeof(Game).GetField("props", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.game);
    }

    // A prop put on the field as Game.EmitProps puts one.
    static Prop Place(GameObject prefab, float x, float z)
    {
        // The steps run in a set order: take the prop from the pool, register it, initialise it,
        // parent it to the moving pivot, then set its world position.
        Prop prop = Pool.pool.GetGameObject(prefab).GetComponent<Prop>();
        Props().Add(prop);
        prop.Init();
        prop.transform.SetParent(Game.game.pivot);
        prop.transform.position = new Vector3(x, 0f, z);
        return prop;
    }

    static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    static int Meters()
    {
        // The score reads like "12 m", so the part before the first space parses to 12.
        return int.Parse(UI.ui.scoreText.text.Split(' ')[0]);
    }

    static void Die()
    {
        // A block two units ahead ends the run after half a second, unless the hero is invincible.
        Place(Assets.assets.blockPrefab, 2f, 0f);
        Program.Wait(0.5f);
    }

    static void PlayAndGiveUp()
    {
        Program.Click("play");
        Program.Wait(1f);
        Die();
        Program.Click("giveup");
        Program.Wait(0.5f);
    }

    [Fact]
    public void StartShowsTitleHelpAndCoins()
    {
        // A 1080x1920 request is made before the scene loads, yet a height of 1024 is expected
        // once the scene has started.
        Screen.SetResolution(1080, 1920, true);
        Start();
        Assert.True(Shown("play"));
        Assert.Equal("0 c", UI.ui.coinText.text);
        Assert.Equal("2. Avoid <color=#ff4551>red blocks</color>!", UI.ui.helpText2.text);
        Assert.Equal(1024, Screen.height);
        Assert.NotNull(Hero.hero.animator.GetComponent<Runner>());
        // Loading the scene again after a language switch checks that the help text is chosen at
        // load time.
        Application.systemLanguage = SystemLanguage.Japanese;
        Start();
        Assert.Equal("２．<color=#ff4551>ブロック</color>を避けろ！", UI.ui.helpText2.text);
    }

    [Fact]
    public void PlayCountsMetresAndBringsProps()
    {
        Start();
        Program.Click("play");
        Program.Wait(2f);
        // After two seconds of play the score must read 4 m or 5 m.
        Assert.Matches("^[45] m$", UI.ui.scoreText.text);
        Assert.NotEmpty(Props());
    }

    [Fact]
    public void TapTurnsTheHeroAndTheField()
    {
        Start();
        Program.Click("play");
        Program.Wait(0.5f);
        Vector3 before = Game.game.pivot.position;
        Program.Click("tap");
        // One tap sets the hero's lane to -1 and mirrors its sprite through a negative x scale.
        Assert.Equal(-1, Hero.hero.x);
        Assert.Equal(-1f, Hero.hero.animator.transform.localScale.x);
        Program.Wait(0.5f);
        // The field keeps its x position and moves more than 4 units in z within half a second.
        Assert.Equal(before.x, Game.game.pivot.position.x);
        Assert.True(Game.game.pivot.position.z < before.z - 4f);
    }

    [Fact]
    public void TenWatersMakeTheHeroInvincibleForTenSeconds()
    {
        Start();
        Program.Click("play");
        Place(Assets.assets.waterPrefab, 2f, 0f);
        Program.Wait(0.5f);
        Assert.Equal("10 %", UI.ui.waterText.text);
        // The first water showed 10 %, and eight more placed at x 2 to 9 bring the total to nine,
        // which shows 90 %.
        for (int i = 0; i < 8; ++i)
        {
            Place(Assets.assets.waterPrefab, 2f + i, 0f);
        }
        Program.Wait(1.5f);
        Assert.Equal("90 %", UI.ui.waterText.text);
        Assert.False(Hero.hero.invincible);
        // The tenth water makes the hero invincible and doubles its x scale.
        Place(Assets.assets.waterPrefab, 2f, 0f);
        Program.Wait(1f);
        Assert.True(Hero.hero.invincible);
        Assert.Equal(2f, Hero.hero.transform.localScale.x);
        // While the hero is invincible, a block no longer ends the run; it is only marked for
        // deletion.
        Prop block = Place(Assets.assets.blockPrefab, 2f, 0f);
        Program.Wait(0.5f);
        Assert.True(Game.game.gaming);
        Assert.True(block.deleteSoon);
        // Ten seconds later the effect has ended, the scale is back to 1 and the meter reads 0 %.
        Program.Wait(10f);
        Assert.False(Hero.hero.invincible);
        Assert.Equal(1f, Hero.hero.transform.localScale.x);
        Assert.Equal("0 %", UI.ui.waterText.text);
    }

    [Fact]
    public void ACoinIsCounted()
    {
        Start();
        Program.Click("play");
        Place(Assets.assets.coinPrefab, 2f, 0f);
        Program.Wait(0.5f);
        Assert.Equal(1, User.user.coin);
        Assert.Equal("1 c", UI.ui.coinText.text);
    }

    [Fact]
    public void ADeathOffersOneContinueThatBreaksNearbyBlocks()
    {
        Start();
        Program.Click("play");
        // Both blocks sit at z 3, one near the hero at x 5 and one far away at x 40, so the
        // continue must break only the near one.
        Prop near = Place(Assets.assets.blockPrefab, 5f, 3f);
        Prop far = Place(Assets.assets.blockPrefab, 40f, 3f);
        Die();
        Assert.False(Game.game.gaming);
        Program.Click("continue");
        Assert.True(Game.game.gaming);
        Assert.True(near.deleteSoon);
        Assert.False(near.collide.enabled);
        Assert.True(far.collide.enabled);
        // A second death in the same run shows no continue and goes straight back to the title.
        Die();
        Assert.False(Shown("continue"));
        Assert.True(Shown("play"));
    }

    [Fact]
    public void GameOverSavesAndReportsTheBest()
    {
        Start();
        Program.Click("play");
        Program.Wait(1f);
        // This block must stay active through the give-up and be gone half a second later.
        Prop prop = Place(Assets.assets.blockPrefab, 20f, 5f);
        Die();
        Program.Click("giveup");
        int meters = Meters();
        Assert.True(meters > 0);
        Assert.Equal(meters, User.user.totalMeter);
        Assert.True(Shown("best"));
        Assert.Contains("Leaderboard leaderboard_best_meters: " + meters, output.ToString());
        Assert.True(prop.gameObject.activeSelf);
        Program.Wait(0.5f);
        Assert.False(prop.gameObject.activeSelf);
        Assert.True(Shown("play"));
        // Clearing the user and loading again proves the best score reached the save file.
        User.user = null;
        SaveLoad.Load();
        Assert.Equal(meters, User.user.bestScore);
    }

    [Fact]
    public void PauseStopsTheRunUntilResumed()
    {
        Start();
        Program.Click("play");
        Program.Wait(1f);
        Program.Click("pause");
        string score = UI.ui.scoreText.text;
        Vector3 at = Game.game.pivot.position;
        Program.Wait(2f);
        Assert.Equal(score, UI.ui.scoreText.text);
        Assert.Equal(at.x, Game.game.pivot.position.x);
        Program.Click("resume");
        Program.Wait(1f);
        Assert.NotEqual(score, UI.ui.scoreText.text);
        Assert.True(Game.game.pivot.position.x < at.x);
    }

    [Fact]
    public void PassedPropsGoBackToThePoolAndAreReused()
    {
        Start();
        Program.Click("play");
        Prop passed = Place(Assets.assets.coinPrefab, 2f, 30f);
        // Up to 600 frames of 1/60 s each, ten seconds in all, are run until the coin has scrolled
        // past and been deactivated.
        for (int i = 0; i < 600 && passed.gameObject.activeSelf; ++i)
        {
            Program.Wait(1f / 60f);
        }
        Assert.False(passed.gameObject.activeSelf);
        Assert.True(passed.transform.position.x < -30f);
        // The pool hands back the same object for the next request of this prefab.
        Assert.Same(passed.gameObject, Pool.pool.GetGameObject(Assets.assets.coinPrefab));
    }

    [Fact]
    public void ARestartKeepsTheSave()
    {
        Start();
        Program.Click("play");
        Place(Assets.assets.coinPrefab, 2f, 0f);
        Program.Wait(1f);
        Die();
        Program.Click("giveup");
        int best = User.user.bestScore;
        Assert.True(best > 0);
        Start();
        Assert.Equal("1 c", UI.ui.coinText.text);
        Assert.Equal(best, User.user.bestScore);
    }

    [Fact]
    public void OldSaveFilesOnThePhoneAreMergedOnce()
    {
        // One save is written to a separate "-internal" folder and a second one to the main
        // folder, so `Start` finds both.
        Application.persistentDataPath = save + "-internal";
        Directory.CreateDirectory(Application.persistentDataPath);
        User.user = new User { coin = 5, bestScore = 10, heroes = new bool[] { false, true } };
        SaveLoad.Save();
        Application.persistentDataPath = save;
        Directory.CreateDirectory(save);
        User.user = new User { coin = 7, bestScore = 20, heroes = new bool[] { true, true, true } };
        SaveLoad.Save();
        Start();
        Assert.Equal(212, User.user.coin);
        Assert.Equal(20, User.user.bestScore);
        Assert.Equal(new bool[] { true, true, true }, User.user.heroes);
        // After a play and a restart the coins are unchanged, so the merge is not applied a second
        // time.
        PlayAndGiveUp();
        Start();
        Assert.Equal(212, User.user.coin);
        // Once the main save is deleted, the next load falls back to the save in the "-internal"
        // folder.
        File.Delete(save + "/savedUser.gd");
        Start();
        Assert.Equal(5, User.user.coin);
        Assert.Equal(new bool[] { true, true, false }, User.user.heroes);
    }

    [Fact]
    public void LaterGameOversOfferTheRateDialogThenAnAd()
    {
        Start();
        // The total distance is set in advance so that game overs may lead to the rate dialog; it
        // appears only on the second one.
        User.user.totalMeter = 300;
        PlayAndGiveUp();
        Assert.False(Shown("rate"));
        PlayAndGiveUp();
        Assert.True(Shown("rate"));
        Program.Click("rate");
        Assert.Contains("Opens market://details?id=com.example.runner", output.ToString());
        Assert.False(Shown("rate"));
        SaveLoad.Load();
        // Clicking rate clears the flag in the saved user.
        Assert.False(User.user.offerRate);
        PlayAndGiveUp();
        Assert.Contains("Interstitial ca-app-pub-3940256099942544/1033173712 shows", output.ToString());
        Program.Wait(2.5f);
        // After the interstitial ad has been shown, waiting lets the next ad load, so "loaded"
        // appears twice in the log.
        Assert.Equal(2, Regex.Matches(output.ToString(), "1033173712 loaded").Count);
    }

    [Fact]
    public void GameOverIsLoggedButNotOnATestDevice()
    {
        Start();
        PlayAndGiveUp();
        Assert.Contains("Analytics category=Game action=Over label=Boy value=1 metric1=" + Meters(), output.ToString());
        // The device's MAC address is read through the Android bridge.
        string mac = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
            .Call<AndroidJavaObject>("getSystemService", "wifi").Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");
        Program.Load(save);
        // The address is registered as a test device after the load but before the first frame.
        GameObject.Find("TestDevice").GetComponent<TestDevice>().testMacAdresses = new string[] { mac };
        Player.Frame(0f);
        // The log is cleared so that only the second run is checked for analytics lines.
        output.GetStringBuilder().Clear();
        PlayAndGiveUp();
        Assert.DoesNotContain("Analytics", output.ToString());
    }

    [Fact]
    public void PropDeleteIsAtOnceOnlyWhenDeleteSoon()
    {
        Start();
        Program.Click("play");
        Prop prop = Place(Assets.assets.blockPrefab, 20f, 5f);
        // With `deleteSoon` set, `Delete` deactivates the prop at once, and the pool returns the
        // same prop on the next placement.
        prop.deleteSoon = true;
        prop.Delete();
        Assert.False(prop.gameObject.activeSelf);
        Assert.Same(prop, Place(Assets.assets.blockPrefab, 20f, 5f));
        // Without the flag, the prop fades out instead: its alpha is below 1 after 0.1 s and it is
        // gone by 0.4 s.
        prop.Delete();
        Program.Wait(0.1f);
        Assert.True(prop.gameObject.activeSelf);
        Assert.True(prop.body.color.a < 1f);
        Program.Wait(0.3f);
        Assert.False(prop.gameObject.activeSelf);
    }
}
