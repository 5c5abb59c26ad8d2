/*
 * Drives the game end to end through its scene. Each test starts from wiped saved settings and a
 * newly built GameScene, calls named methods on named objects through Press, and moves time on
 * through Wait. Console output goes into a StringWriter, so the lines the stubs print (sounds,
 * opened links, scene loads) and other printed messages can be counted. StartCannonSelect and
 * StartLevel follow the menu path a player takes: level select, a level button, cannon steps, then
 * Play. BottleOverGun and Fire place a bottle and shoot at it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The singletons and the engine are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new player on the host's scene, presses the buttons a player would, lets time
/// pass and checks what the player sees or what is saved.
/// </summary>
public class GameTests
{
    GameScene scene;
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Wipes the saved settings, both the cached dictionary and the file, so every test begins as a
    /// first launch. The console is redirected before Launch so that lines printed while the scene
    /// starts are captured too.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Launch();
    }

    /// <summary>
    /// Builds a new scene over whatever PlayerPrefs holds now, then lets 0.02 seconds, one fixed
    /// step of the stubbed physics, pass before anything is checked. Calling it again partway
    /// through a test acts as a relaunch that keeps the saved values.
    /// </summary>
    void Launch()
    {
        scene = new GameScene();
        scene.Wait(0.02f);
    }

    static UIController UI { get { return UIController.Instance; } }
    static GameDataController Data { get { return GameDataController.instance; } }
    /// <summary>
    /// A name counts as shown when GameObject.Find returns an object for it; every panel check
    /// below relies on this.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }
    /// <summary>
    /// Counts only whole captured lines equal to the text, so a partial match is not counted. The
    /// output keeps growing for the whole test, so counts add up from the constructor on.
    /// </summary>
    int Count(string line) { return output.ToString().Split(Environment.NewLine).Count(l => l == line); }

    /// <summary>
    /// Level indices start at 0 but button names start at 1, so level 0 presses LevelButton1. Both
    /// presses are asserted to succeed, so the level must already be unlocked; that is why later
    /// tests set LevelUnlocked first.
    /// </summary>
    void StartCannonSelect(int level = 0)
    {
        Assert.True(scene.Press("UIController", "Goto_LevelSelect"));
        Assert.True(scene.Press("LevelButton" + (level + 1), "OnLevelButtClick", level));
    }

    /// <summary>
    /// Marks the chosen cannon as bought before the screen opens, so Play can be pressed without
    /// buying. It then steps right from cannon 0 once per index; for example, cannon 2 takes two
    /// CanonRight presses.
    /// </summary>
    void StartLevel(int level = 0, int cannon = 0)
    {
        PlayerPrefs.SetInt("IsCanon_" + cannon, 1);
        StartCannonSelect(level);
        for (int i = 0; i < cannon; i++)
            scene.Press("UIController", "CanonRight");
        scene.Press("UIController", "Play");
    }

    // A bottle from the prefab, over the gun; upside down, its neck comes first.
    static GameObject BottleOverGun(GameObject prefab, float y = 4, float zAngle = 0)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(0, y, 0), Quaternion.Euler(0, 0, zAngle));
    }

    /// <summary>
    /// The default of 0.6 seconds is the wait the hit tests use after placing a bottle at height 4.
    /// A wait of 0.02 seconds, one fixed step, checks only the shot itself.
    /// </summary>
    void Fire(float seconds = 0.6f)
    {
        scene.Press("Gun", "inst");
        scene.Wait(seconds);
    }

    /// <summary>
    /// Application.quitting is a static event, so the handler is attached only for this press and
    /// removed afterwards, which keeps it from firing in later tests. The stub's Quit does nothing
    /// but raise that event.
    /// </summary>
    bool PressQuits(string objectName, string methodName)
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        scene.Press(objectName, methodName);
        Application.quitting -= onQuit;
        return quit;
    }

    /// <summary>
    /// Buying cannon 1 takes the 100 starting diamonds to 50. The second Launch rebuilds the scene
    /// without wiping PlayerPrefs, so both the 50 and the unlocked cannon must come back from the
    /// saved settings.
    /// </summary>
    [Fact]
    public void FirstLaunchGives100DiamondsLevel1AndCannon0AndKeepsThem()
    {
        Assert.Equal(new[] { "100", "100", "100" }, new[] { UI.Diamonds_Header, UI.Diamonds_GamePlay, UI.Diamonds_CannonSelection }.Select(t => t.text));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.True(UI.CheckIfCanonIsUnlocked(0));
        StartCannonSelect();
        scene.Press("UIController", "CanonRight");
        scene.Press("UIController", "BuyCanon");
        Launch();
        Assert.Equal("50", UI.Diamonds_Header.text);
        Assert.True(UI.CheckIfCanonIsUnlocked(1));
    }

    /// <summary>
    /// Three interstitial lines are expected once Play, Retry and Go_Home have been pressed. For
    /// exitgame, the only check is that it raises Application.quitting.
    /// </summary>
    [Fact]
    public void MenusOpenTheirPanelsAndShowInterstitials()
    {
        scene.Press("UIController", "Goto_LevelSelect");
        Assert.True(Shown("LevelSelect") && !Shown("MainMenu"));
        scene.Press("LevelButton1", "OnLevelButtClick", 0);
        Assert.True(Shown("CanonSelect") && !Shown("LevelSelect"));
        scene.Press("UIController", "Play");
        scene.Press("UIController", "Retry");
        scene.Press("UIController", "Go_Home");
        Assert.True(Shown("MainMenu") && !Shown("MainGameObj"));
        Assert.Equal(3, Count("Interstitial ad shown"));
        scene.Press("UIController", "helpI");
        Assert.True(Shown("Help"));
        scene.Press("UIController", "openUrl");
        Assert.Contains("OpenURL market://details?id=", output.ToString());
        Assert.True(PressQuits("UIController", "exitgame"));
    }

    /// <summary>
    /// A MedalAchieved value of 1 shows the Silver image, while 0 stands for gold in the win tests.
    /// With LevelUnlocked at 1, only levels 0 and 1 are open, so the third button's press fails and
    /// its LockImage stays active. Choosing level 1 resets the score from 55 to 0.
    /// </summary>
    [Fact]
    public void LevelSelectShowsMedalsLocksTheRestAndOpensCannonSelect()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 1);
        PlayerPrefs.SetInt("MedalAchieved_0", 1);
        scene.Press("UIController", "Goto_LevelSelect");
        Assert.True(Shown("Silver") && !Shown("Gold"));
        Assert.False(scene.Press("LevelButton3", "OnLevelButtClick", 2));
        Assert.True(LevelSelectionManager.instance.AllLevelButtons[2].LockImage.activeSelf);
        Data.CurrentScore = 55;
        Assert.True(scene.Press("LevelButton2", "OnLevelButtClick", 1));
        Assert.Equal(1, Data.CurrentLevelNo);
        Assert.Equal(0, Data.CurrentScore);
        Assert.True(Shown("CanonSelect"));
    }

    /// <summary>
    /// Browsing stops at both ends: pressing left at 0 stays at 0, and three rights from 1 stop at
    /// 3, the last cannon. Cannon 1 costs 50, so 100 becomes 50. Cannon 3 costs more than the 50
    /// left, so trying to buy it only opens the video offer.
    /// </summary>
    [Fact]
    public void CannonsBrowseWithinTheEndsAndBuyWithEnoughDiamonds()
    {
        StartCannonSelect();
        scene.Press("UIController", "CanonLeft");
        Assert.Equal(0, UI.CanonCurrIndex);
        Assert.True(Shown("Butt_Play") && !Shown("Butt_Buy"));
        scene.Press("UIController", "CanonRight");
        Assert.True(Shown("CannonPreview1") && Shown("img_Loc") && !Shown("Butt_Play"));
        Assert.Equal("50", UI.Txt_Diamonds.text);
        scene.Press("UIController", "BuyCanon");
        Assert.True(Shown("Butt_Play") && !Shown("img_Loc"));
        Assert.Equal("50", UI.Diamonds_CannonSelection.text);
        for (int i = 0; i < 3; i++)
            scene.Press("UIController", "CanonRight");
        Assert.Equal(3, UI.CanonCurrIndex);
        scene.Press("UIController", "BuyCanon");
        Assert.True(Shown("OKWatchVideoPopup"));
        Assert.False(UI.CheckIfCanonIsUnlocked(3));
        Assert.Equal(50, Data.GetDiamonds());
    }

    /// <summary>
    /// Level 0 uses the Sky backdrop rather than Road, and the level label is 1-based. NoofHits
    /// starts at the number of bottles to hit, 3, and counts down with each hit, as the hit test
    /// shows.
    /// </summary>
    [Fact]
    public void PlayShowsTheLevelTheCannonAndAFreshHud()
    {
        StartLevel(0, 1);
        Assert.True(Shown("Sky") && !Shown("Road") && Shown("Cannon1") && !Shown("Cannon0"));
        Assert.Equal("1", UI.CurLelNum.text);
        Assert.Equal(0, UI.gunRotate.transform.eulerAngles.z);
        Assert.Equal(new[] { "10", "10", "3", "3", "0" }, new[] { UI.TotBullets, UI.CurrBullets, UI.BottlesToHit, UI.NoofHits, UI.CurrScore }.Select(t => t.text));
        Assert.True(Shown("Life1") && Shown("Life2") && Shown("Life3") && Shown("Controls") && !Shown("CanonSelect"));
    }

    /// <summary>
    /// Bottles appear every 2 seconds of level time: none at 1.9 seconds, one at 2.1. Each spawns
    /// with x in -6..7 and y in 19.5..20 and falls 2 units a second. By 20.4 seconds ten have come:
    /// the third and eighth are bombs, the fifth and tenth are soda. The first no longer exists as
    /// an object, yet it is still listed in SpawnedBottles.
    /// </summary>
    [Fact]
    public void BottlesComeEvery2SecondsWithBombAndSodaAndGoWhenTheyLeave()
    {
        StartLevel();
        scene.Wait(1.9f);
        Assert.Empty(UI.bottleSpawner.SpawnedBottles);
        scene.Wait(0.2f);
        GameObject first = UI.bottleSpawner.SpawnedBottles.Single();
        Vector3 start = first.transform.position;
        Assert.InRange(start.x, -6, 7);
        Assert.InRange(start.y, 19.5f, 20);
        scene.Wait(1);
        Assert.Equal(start.y - 2, first.transform.position.y, 2);
        scene.Wait(17.3f);
        string[] kinds = UI.bottleSpawner.SpawnedBottles.Select(b => b.name.Substring(0, 4)).ToArray();
        Assert.Equal(10, kinds.Length);
        Assert.Equal(new[] { "Bomb", "Soda", "Bomb", "Soda" }, new[] { kinds[2], kinds[4], kinds[7], kinds[9] });
        Assert.DoesNotContain("Bomb", kinds.Where((k, i) => i != 2 && i != 7));
        Assert.False(first);
        Assert.InRange(UI.bottleSpawner.SpawnedBottles[9].transform.position.y, 19, 20);
    }

    /// <summary>
    /// Levels 2 and 3 bring bottles in from the sides: at x -11 moving right 2.5 units a second,
    /// and at x 11 moving left 2.75. Level 5 drops them 3.25 units a second at a random x, so a
    /// spawnX of 0 skips the x check. Precision 0 rounds the spawn x to a whole unit before
    /// comparing.
    /// </summary>
    [Theory]
    [InlineData(2, -11, 2.5f, 0)]
    [InlineData(3, 11, -2.75f, 0)]
    [InlineData(5, 0, 0, -3.25f)]
    public void BottlesEnterAndMoveTheLevelsWay(int level, float spawnX, float moveX, float moveY)
    {
        PlayerPrefs.SetInt("LevelUnlocked", level);
        StartLevel(level);
        scene.Wait(2.1f);
        Transform bottle = UI.bottleSpawner.SpawnedBottles.Single().transform;
        Vector3 start = bottle.position;
        if (spawnX != 0)
            Assert.Equal(spawnX, start.x, 0);
        scene.Wait(1);
        Assert.Equal(start.x + moveX, bottle.position.x, 2);
        Assert.Equal(start.y + moveY, bottle.position.y, 2);
    }

    /// <summary>
    /// Each fixed step of 0.02 seconds turns the gun 2 degrees. So 0.2 seconds of Lrotate gives
    /// -20, read back as 340 because eulerAngles runs from 0 to 360. Three seconds of Rrotate would
    /// be 600 degrees but stops at +90. Four seconds of Lrotate stops at -90, read back as 270.
    /// </summary>
    [Fact]
    public void AimTurns2DegreesAFixedStepWithinPlusMinus90UntilReleased()
    {
        StartLevel();
        scene.Press("Gun", "Lrotate");
        scene.Wait(0.2f);
        scene.Press("Gun", "stopRotations");
        scene.Wait(0.2f);
        Assert.Equal(340, UI.gunRotate.transform.eulerAngles.z, 2);
        scene.Press("Gun", "Rrotate");
        scene.Wait(3);
        Assert.Equal(90, UI.gunRotate.transform.eulerAngles.z, 2);
        scene.Press("Gun", "stopRotations");
        scene.Press("Gun", "Lrotate");
        scene.Wait(4);
        Assert.Equal(270, UI.gunRotate.transform.eulerAngles.z, 2);
    }

    /// <summary>
    /// Before a level starts, the gun press fails. Each press spends one of 10 bullets and prints
    /// one Fire sound. Once the counter reaches 0, further presses add no sound, so the count stays
    /// at 10, and the level fails with ShouldStart cleared.
    /// </summary>
    [Fact]
    public void FireShootsOneBulletAPressAndTheBulletsLeftFollow()
    {
        Assert.False(scene.Press("Gun", "inst"));
        StartLevel();
        Fire(0.02f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MoveBullet>());
        Assert.Equal("9", UI.CurrBullets.text);
        Assert.Equal(1, Count("Sound Fire"));
        for (int i = 0; i < 9; i++)
            Fire(0.02f);
        Assert.Equal("0", UI.CurrBullets.text);
        Fire();
        Assert.False(Data.ShouldStart);
        Assert.True(Shown("LevelFail"));
        Fire();
        Assert.Equal(10, Count("Sound Fire"));
    }

    /// <summary>
    /// Cannons 2 and 3 fire 2 and 3 bullets per press, but the counter drops by only one, from 10
    /// to 9. The second press, 0.02 seconds after the first, adds no shots, so the sounds match a
    /// single burst.
    /// </summary>
    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    public void BurstCannonsFireTheirBulletsCountedAsOne(int cannon)
    {
        StartLevel(0, cannon);
        Fire(0.02f);
        scene.Press("Gun", "inst");
        scene.Wait(0.5f);
        Assert.Equal(cannon, Count("Sound Fire"));
        Assert.Equal("9", UI.CurrBullets.text);
    }

    /// <summary>
    /// BulletCount counts bullets used, so 9 leaves one of the 10. The three-shot burst still fires
    /// all three, the counter shows 10 - 10 = 0, and the level ends.
    /// </summary>
    [Fact]
    public void ABurstOnTheLastBulletFiresWholeAndEndsTheLevel()
    {
        StartLevel(0, 3);
        Data.BulletCount = 9;
        Fire();
        Assert.Equal(3, Count("Sound Fire"));
        Assert.Equal("0", UI.CurrBullets.text);
        Assert.False(Data.ShouldStart);
    }

    /// <summary>
    /// A body hit on bottle 0 scores 10 and lowers the hits still needed from 3 to 2. It removes
    /// both the bottle and the bullet and leaves two shard rigidbodies; the first one found moves
    /// left, the second right.
    /// </summary>
    [Fact]
    public void AHitCracksScoresAndBreaksTheBottleIntoShardsAndStopsTheBullet()
    {
        StartLevel();
        GameObject bottle = BottleOverGun(UI.bottleSpawner.Bottles[0]);
        Fire(0.4f);
        Assert.Equal(1, Count("Sound BodyCrack"));
        Assert.Equal("10", UI.CurrScore.text);
        Assert.Equal("2", UI.NoofHits.text);
        Assert.False(bottle);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<MoveBullet>());
        Rigidbody[] shards = UnityEngine.Object.FindObjectsOfType<Rigidbody>();
        Assert.Equal(2, shards.Length);
        Assert.True(shards[0].velocity.x < 0 && shards[1].velocity.x > 0);
    }

    /// <summary>
    /// Turned 180 degrees about z, bottle 1 meets the bullet neck first and plays NeckCrack.
    /// Together with the soda bottle after it, the two hits score 30. The soda also adds 5
    /// diamonds, from 100 to 105, shown on the play screen as well.
    /// </summary>
    [Fact]
    public void NeckAndSodaHitsScoreTheirOwnWay()
    {
        StartLevel();
        BottleOverGun(UI.bottleSpawner.Bottles[1], 4, 180);
        Fire();
        Assert.Equal(1, Count("Sound NeckCrack"));
        BottleOverGun(UI.bottleSpawner.SodaBottle);
        Fire();
        Assert.Equal("30", UI.CurrScore.text);
        Assert.Equal(105, Data.GetDiamonds());
        Assert.Equal("105", UI.Diamonds_GamePlay.text);
    }

    /// <summary>
    /// Cannon 1's bullet keeps going after a hit. With bottles at heights 4 and 8, the hits needed
    /// drop from 3 to 1 within 0.8 seconds, and the bullet is still in the scene.
    /// </summary>
    [Fact]
    public void Cannon1BulletGoesOnAfterAHit()
    {
        StartLevel(0, 1);
        BottleOverGun(UI.bottleSpawner.Bottles[0], 4);
        BottleOverGun(UI.bottleSpawner.Bottles[2], 8);
        Fire(0.8f);
        Assert.Equal("1", UI.NoofHits.text);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<MoveBullet>());
    }

    /// <summary>
    /// A BrokenBottle copy is placed at (-0.3, 1), near the gun's line of fire. It loses the shard
    /// the bullet meets and ends with one child.
    /// </summary>
    [Fact]
    public void AShardHitByABulletGoes()
    {
        StartLevel();
        GameObject broken = UnityEngine.Object.Instantiate(UI.bottleSpawner.Bottles[0].GetComponent<BottleMove>().BrokenBottle, new Vector3(-0.3f, 1, 0), Quaternion.identity);
        Fire(0.3f);
        Assert.Equal(1, broken.transform.childCount);
    }

    /// <summary>
    /// Each bomb plays BombBlast, scores nothing and hides one life, starting with Life1. The third
    /// bomb hides Life3, shows LevelFail and stops time with a timeScale of 0. Retry followed by
    /// 2.1 seconds brings play back with ShouldStart set.
    /// </summary>
    [Fact]
    public void BombsBlastCostALifeEachAndTheThirdEndsTheLevel()
    {
        StartLevel();
        BottleOverGun(UI.bottleSpawner.BombBottle);
        Fire();
        Assert.Equal(1, Count("Sound BombBlast"));
        Assert.Equal("0", UI.CurrScore.text);
        Assert.True(!Shown("Life1") && Shown("Life2"));
        for (int i = 0; i < 2; i++)
        {
            BottleOverGun(UI.bottleSpawner.BombBottle);
            Fire();
        }
        Assert.True(!Shown("Life3") && Shown("LevelFail"));
        Assert.False(Data.ShouldStart);
        Assert.Equal(0, Time.timeScale);
        scene.Press("UIController", "Retry");
        scene.Wait(2.1f);
        Assert.True(!Shown("LevelFail") && Data.ShouldStart);
    }

    /// <summary>
    /// Three body hits with three bullets win gold: 30 points plus a 40 bonus give 70, which is
    /// also the best score so far. Diamonds rise from 100 to 102, level 1 unlocks, the stored medal
    /// is 0 (gold), and time then stops.
    /// </summary>
    [Fact]
    public void EnoughHitsWinAMedalDiamondsAndTheNextLevel()
    {
        StartLevel();
        for (int i = 0; i < 3; i++)
        {
            BottleOverGun(UI.bottleSpawner.Bottles[i]);
            Fire();
        }
        Assert.True(Shown("LevelSucces") && Shown("GoldMedal") && !Shown("SilverMedal"));
        Assert.Equal("70", UI.Score.text);
        Assert.Equal("70", UI.Best_Score.text);
        Assert.Equal(102, Data.GetDiamonds());
        Assert.Equal(1, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("MedalAchieved_0"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Data.ShouldStart);
    }

    /// <summary>
    /// Only BulletCount, the number of bullets used, changes between cases. Using 4 gives gold and
    /// a 40 bonus on the 30 points; 5 gives silver and 30; 7 gives the third medal and 20.
    /// </summary>
    [Theory]
    [InlineData(4, 0, 70)]
    [InlineData(5, 1, 60)]
    [InlineData(7, 2, 50)]
    public void MedalsGoByBulletsUsed(int bullets, int medal, int score)
    {
        StartLevel();
        Data.CurrentScore = 30;
        Data.NoOfHits = 3;
        Data.BulletCount = bullets;
        Data.CheckIfLevelFinished();
        Assert.True(UI.MedalsInUI[medal].activeSelf);
        Assert.Equal(score.ToString(), UI.Score.text);
    }

    /// <summary>
    /// Level 11 is the last, so winning it leaves LevelUnlocked at 11. The first win, 100 points
    /// with no bullets counted as used, is gold and scores 140. After Retry, a win with 20 bullets
    /// used gets the third medal and 0 + 20 points, so the stored gold medal and the best score of
    /// 140 stay.
    /// </summary>
    [Fact]
    public void TheBestScoreAndMedalAreKeptAndUnlockingStopsAtLevel12()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 11);
        StartLevel(11);
        Data.CurrentScore = 100;
        Data.NoOfHits = 9;
        Data.CheckIfLevelFinished();
        Assert.Equal(11, PlayerPrefs.GetInt("LevelUnlocked"));
        scene.Press("UIController", "Retry");
        Data.NoOfHits = 9;
        Data.BulletCount = 20;
        Data.CheckIfLevelFinished();
        Assert.True(UI.MedalsInUI[2].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("MedalAchieved_11"));
        Assert.Equal("140", UI.Best_Score.text);
    }

    /// <summary>
    /// Ten bullets used with no hits is a loss: LevelFail shows and nothing unlocks.
    /// </summary>
    [Fact]
    public void TooFewHitsShowTheFailScreen()
    {
        StartLevel();
        Data.BulletCount = 10;
        Data.CheckIfLevelFinished();
        Assert.True(Shown("LevelFail") && !Shown("LevelSucces"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelUnlocked"));
    }

    /// <summary>
    /// 100 - 101 would be -1; UpdateDiamonds returns 0 instead and the header shows 0.
    /// </summary>
    [Fact]
    public void DiamondsNeverGoBelowZero()
    {
        Assert.Equal(0, Data.UpdateDiamonds(-101));
        Assert.Equal("0", UI.Diamonds_Header.text);
    }

    /// <summary>
    /// Outside a level, neither the button nor the background message changes timeScale. In a
    /// level, the button pauses and resumes, swapping PausePanel for Controls and switching the
    /// sprite between Resume and Pause. Going to the background pauses, and coming back resumes,
    /// even after a pause made with the button.
    /// </summary>
    [Fact]
    public void PauseButtonAndBackgroundPauseAndResumeOnlyInALevel()
    {
        scene.Press("UIController", "Pause_Resume");
        Engine.SendToAll("OnApplicationPause", true);
        Assert.Equal(1, Time.timeScale);
        StartLevel();
        scene.Press("UIController", "Pause_Resume");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel") && !Shown("Controls"));
        Assert.Equal("Resume", UI.PauseResumeImage.sprite.name);
        scene.Press("UIController", "Pause_Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(!Shown("PausePanel") && Shown("Controls"));
        Engine.SendToAll("OnApplicationPause", true);
        Assert.Equal(0, Time.timeScale);
        Engine.SendToAll("OnApplicationPause", false);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Pause", UI.PauseResumeImage.sprite.name);
        scene.Press("UIController", "Pause_Resume");
        Engine.SendToAll("OnApplicationPause", true);
        Assert.True(Time.timeScale == 0 && Shown("PausePanel"));
        Engine.SendToAll("OnApplicationPause", false);
        Assert.True(Time.timeScale == 1 && Shown("Controls"));
    }

    /// <summary>
    /// Mute is saved as IsMute 1 and shown by the Mute sprite. While muted, a body hit and a bomb
    /// print no Sound line at all. Unmuting switches the sprite to Unmute, and the next shot prints
    /// the test's first Fire sound.
    /// </summary>
    [Fact]
    public void MuteSwitchesTheSpriteIsKeptAndSilencesSounds()
    {
        scene.Press("UIController", "MuteUnmute");
        Assert.Equal("Mute", UI.SoundImage.sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("IsMute"));
        StartLevel();
        BottleOverGun(UI.bottleSpawner.Bottles[0]);
        Fire();
        BottleOverGun(UI.bottleSpawner.BombBottle);
        Fire();
        Assert.DoesNotContain("Sound", output.ToString());
        scene.Press("UIController", "MuteUnmute");
        Assert.Equal("Unmute", UI.SoundImage.sprite.name);
        Fire();
        Assert.Equal(1, Count("Sound Fire"));
    }

    /// <summary>
    /// Watching the video pays 20 diamonds, taking 100 to 120, and only once. A second showVideoAd
    /// pays nothing and shows NoAdsAvailable, which is still there at 0.9 seconds and gone by 1.1.
    /// </summary>
    [Fact]
    public void ARewardedVideoPays20DiamondsOnceAndNoAdsShowsFor1Second()
    {
        StartCannonSelect();
        scene.Press("UIController", "OkWatchVideo");
        Assert.True(Shown("DiamondsAchievedPopup"));
        Assert.Equal("120", UI.Diamonds_CannonSelection.text);
        scene.Press("UIController", "DismissDiamondsAchievedPoup");
        Assert.False(Shown("DiamondsAchievedPopup"));
        scene.Press("UIController", "showVideoAd");
        Assert.Equal(120, Data.GetDiamonds());
        Assert.True(Shown("NoAdsAvailable"));
        scene.Wait(0.9f);
        Assert.True(Shown("NoAdsAvailable"));
        scene.Wait(0.2f);
        Assert.False(Shown("NoAdsAvailable"));
    }

    /// <summary>
    /// Aiming at 30 seconds restarts the idle clock. So nothing appears 39.9 seconds later, and the
    /// idle ad appears at 40.1. Together with the one from Play, that makes two interstitial lines.
    /// </summary>
    [Fact]
    public void FortySecondsWithoutAimOrFireShowAnInterstitial()
    {
        StartLevel();
        scene.Wait(30);
        scene.Press("Gun", "Lrotate");
        scene.Press("Gun", "stopRotations");
        scene.Wait(39.9f);
        Assert.DoesNotContain("Static ad for ideal", output.ToString());
        scene.Wait(0.2f);
        Assert.Equal(2, Count("Interstitial ad shown"));
        Assert.Equal(1, Count("Static ad for ideal"));
    }

    /// <summary>
    /// A bomb costs a life, then a shot with all 10 bullets already used fails the level. Retry
    /// prints a second interstitial after Play's and restores level 0 with 10 bullets, 3 hits to
    /// go, score 0, all lives, running time and ShouldStart set.
    /// </summary>
    [Fact]
    public void RetryPlaysTheSameLevelFromACleanHud()
    {
        StartLevel();
        BottleOverGun(UI.bottleSpawner.BombBottle);
        Fire();
        Data.BulletCount = 10;
        Fire();
        scene.Press("UIController", "Retry");
        Assert.Equal(2, Count("Interstitial ad shown"));
        Assert.Equal(new[] { "10", "3", "0" }, new[] { UI.CurrBullets, UI.NoofHits, UI.CurrScore }.Select(t => t.text));
        Assert.True(Shown("Life1") && !Shown("LevelFail") && Data.ShouldStart);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Data.CurrentLevelNo);
    }

    /// <summary>
    /// The uiManager menu loads scenes by name, which the stub prints as LoadLevel lines. Pause
    /// toggles timeScale between 0 and 1, and Home after a pause sets it back to 1.
    /// </summary>
    [Fact]
    public void SceneMenuLoadsScenesQuitsAndTogglesTime()
    {
        scene.Press("uiManager", "Play");
        scene.Press("uiManager", "Home");
        Assert.Equal(new[] { 1, 1 }, new[] { Count("LoadLevel Game"), Count("LoadLevel Main") });
        scene.Press("uiManager", "Pause");
        Assert.Equal(0, Time.timeScale);
        scene.Press("uiManager", "Pause");
        Assert.Equal(1, Time.timeScale);
        scene.Press("uiManager", "Pause");
        scene.Press("uiManager", "Home");
        Assert.Equal(1, Time.timeScale);
        Assert.True(PressQuits("uiManager", "qquit"));
    }

    /// <summary>
    /// On level 1 the Road texture scrolls 0.5 units a second of game time. The pointer at (540,
    /// 1500) is above the stubbed screen's centre at (540, 960), and the pointer gun turns to 90
    /// degrees. The Marker sits at screen point (540, 576), 8 units below the camera at 48 pixels a
    /// unit. In 0.5 seconds the Spinner moves 5 units right and its y angle changes by 315 degrees,
    /// modulo 360. Pressing L hides two lives and M hides the last one.
    /// </summary>
    [Fact]
    public void TheRoadScrollsThePointerGunAimsTheMarkerFollowsAndKeysHideLives()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 1);
        StartLevel(1);
        scene.Wait(1);
        Renderer road = GameObject.Find("Road").GetComponent<Renderer>();
        Assert.Equal(Time.time * 0.5f, road.material.mainTextureOffset.y, 3);
        Input.mousePosition = new Vector3(540, 1500, 0);
        GameObject spinner = GameObject.Find("Spinner");
        float x = spinner.transform.position.x, turn = spinner.transform.eulerAngles.y;
        scene.Wait(0.5f);
        Assert.Equal(90, GameObject.Find("PointerGun").transform.eulerAngles.z, 2);
        Assert.Equal(new Vector3(540, 576, 0).ToString(), GameObject.Find("Marker").transform.position.ToString());
        Assert.Equal(x + 5, spinner.transform.position.x, 2);
        Assert.Equal((turn + 315) % 360, spinner.transform.eulerAngles.y, 1);
        Input.keysDown.Add(KeyCode.L);
        scene.Wait(0.02f);
        Assert.True(!Shown("Life1") && !Shown("Life2") && Shown("Life3"));
        Input.keysDown.Add(KeyCode.M);
        scene.Wait(0.02f);
        Assert.False(Shown("Life3"));
    }
}
