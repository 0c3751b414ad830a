/*
 * Drives the menu through the host's text commands and checks what it shows and saves: the title,
 * the car and scene pages, purchases, page steps and the exit prompt, upgrades, sound switches and
 * CarData's upgrade arithmetic. Several tests seed coins or levels through Open's PlayerPrefs
 * string, then read both screen text and stored keys, which join a car or scene name to a suffix
 * with no separator.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void TitleOpensTheMenu()
    {
        Do("wait 2");
        Assert.Contains("PlayButton: PLAY", Screen());
        Do("tap PlayButton", "wait 2.5");
        string s = Screen();
        Assert.DoesNotContain("PlayButton", s);
        Assert.Contains("NameL: Alien Jeep", s);
        Assert.Contains("Car1Select: [choosed]", s);
    }

    [Fact]
    public void CarPagesShowTheirNamesAndTheLastHasOne()
    {
        Menu();
        Do("tap RightButton", "wait 1");
        Assert.Equal("Sand Buggy", Text("NameL"));
        // The second car page holds only Sand Buggy, so its right name is empty.
        Assert.Equal("", Text("NameR"));
        // Both cards of the page are locked, so the choice stays.
        Assert.Equal("Alien Jeep", Main.nowCarData.name);
        Do("tap LeftButton", "wait 1");
        Assert.Equal("Mud Truck", Text("NameR"));
    }

    [Fact]
    public void UnlockingACarTakesItsPriceAndShortCoinsGetAnAlert()
    {
        Open("iconNumber=400");
        Menu();
        Do("tap Car2");
        Assert.StartsWith("Unlock Mud Truck?\nUnlock cost:300 coins", Text("WindowText"));
        Do("tap WindowCancel");
        Assert.Null(GameObject.Find("WindowMenu"));
        Assert.True(Find<CarSelectSprite>("Car2").isLock);
        Do("tap Car2", "tap WindowOk");
        // 400 coins less the 300 price leaves 100; the purchase also chooses the car and stores 1
        // under the car name plus isLock.
        Assert.Equal(100, Main.iconNumber);
        Assert.Equal(1, PlayerPrefs.GetInt("Mud TruckisLock", 0));
        Assert.Equal("Mud Truck", Main.nowCarData.name);

        Do("tap RightButton", "wait 1", "tap Car3");
        // With 100 coins the alert asks for 500 more and offers only OK, and neither the coins nor
        // the lock change.
        Assert.EndsWith("You need 500 more coins", Text("WindowText"));
        Assert.Null(GameObject.Find("WindowCancel"));
        Do("tap WindowOk");
        Assert.Equal(100, Main.iconNumber);
        Assert.True(Find<CarSelectSprite>("Car3").isLock);
    }

    [Fact]
    public void UnlockingASceneShowsItsLevelAndBest()
    {
        Open("iconNumber=300");
        Menu();
        Do("tap NextButton", "wait 1");
        Assert.Equal("cost:200 coins", Text("Scene2Text"));
        Do("tap Scene2", "tap WindowOk");
        // 300 less the scene's 200 leaves 100; once bought, the card swaps its price for the level
        // goal and best distance.
        Assert.Equal(100, Main.iconNumber);
        Assert.Equal("Arctic", Main.nowScene);
        Assert.Equal("Level 1:goal 200m\nBest:0m", Text("Scene2Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("ArcticIsLock", 0));
        Do("tap RightButton", "wait 1");
        Assert.Equal("Desert", Text("NameL"));
        Assert.Equal("", Text("NameR"));
        Assert.Equal("Arctic", Main.nowScene);
    }

    [Fact]
    public void MenuStepsForthAndBackAndExitAsks()
    {
        Menu();
        Do("tap NextButton", "wait 1");
        // Up leads back a page and is labelled with that page; on the car page it offers Exit
        // instead, and on the last page Next reads Start.
        Assert.Equal("Vehicle", Text("UpButton"));
        Do("tap NextButton", "wait 1");
        Assert.Equal("Start", Text("NextButton"));
        Assert.Equal("Scene", Text("UpButton"));
        Do("tap UpButton", "wait 1", "tap UpButton", "wait 1");
        Assert.Equal("Exit", Text("UpButton"));
        Do("tap UpButton");
        Assert.Equal("Exit Game?", Text("WindowText"));
        Do("tap WindowCancel");
        Assert.Null(GameObject.Find("WindowMenu"));
        Do("key Escape");
        Assert.Equal("Exit Game?", Text("WindowText"));
        // OK on the exit prompt is the one tap here for which Host.Do returns false.
        Assert.False(Host.Do("tap WindowOk"));
    }

    [Fact]
    public void UpgradeTakesLevelTimesHundredCoins()
    {
        Open("iconNumber=150");
        Menu();
        Do("tap NextButton", "wait 1", "tap NextButton", "wait 1");
        // Each upgrade costs its current level times 100, so 100 at level 1; 4WD has 3 levels
        // against the engine's 5.
        Assert.Equal("ENGINE\nLevel 1/5\n100 coins", Text("Upgrade1"));
        Assert.Equal("4WD\nLevel 1/3\n100 coins", Text("Upgrade4"));
        Do("tap Upgrade1", "tap WindowOk");
        Assert.Equal(50, Main.iconNumber);
        Assert.Equal("ENGINE\nLevel 2/5\n200 coins", Text("Upgrade1"));
        // 150 less 100 leaves 50, and the new level is saved under the car name plus engineLevel.
        Assert.Equal(2, PlayerPrefs.GetInt("Alien JeepengineLevel", 0));

        Do("tap Upgrade1");
        // Level 2 costs 200, so 50 coins fall 150 short and the OK alert changes nothing.
        Assert.EndsWith("You need 150 more coins", Text("WindowText"));
        Do("tap WindowOk");
        Assert.Equal(50, Main.iconNumber);
    }

    [Fact]
    public void UpgradeAtMaxDoesNothing()
    {
        Open("iconNumber=1000;Alien JeepengineLevel=5");
        Menu();
        Do("tap NextButton", "wait 1", "tap NextButton", "wait 1");
        Assert.Equal("ENGINE\nLevel 5/5\nMAX", Text("Upgrade1"));
        Do("tap Upgrade1");
        Assert.Null(GameObject.Find("WindowMenu"));
        Assert.Equal(1000, Main.iconNumber);
    }

    [Fact]
    public void SoundSettingsSwitchAndAreSaved()
    {
        Menu();
        Do("tap SoundBar", "wait 1", "tap MusicButton", "tap SoundButton");
        Assert.True(AudioController.musicPaused);
        Assert.False(AudioController.isSoundEffectOn);
        Assert.Equal(0, PlayerPrefs.GetInt("ismusicon", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("issoundon", 1));
        Assert.Contains("MusicOff: [close]", Screen());
        Do("tap MusicButton");
        Assert.False(AudioController.musicPaused);
        Assert.Equal(1, PlayerPrefs.GetInt("ismusicon", 0));
    }

    [Fact]
    public void ProgressIsKeptAcrossStarts()
    {
        string file = Path.GetTempFileName();
        Engine.PrefsFile(file);
        Main.iconNumber = 300;
        Menu();
        // Main.iconNumber is set directly to 300 and buying Car2 spends all of it, so the reload
        // from the same file should see 0.
        Do("tap Car2", "tap WindowOk", "tap SoundBar", "wait 1", "tap MusicButton");

        Engine.Reset();
        Engine.PrefsFile(file);
        Scenes.Load();
        Do("wait 2");
        File.Delete(file);
        Assert.Equal(0, Main.iconNumber);
        Assert.False(Find<CarSelectSprite>("Car2").isLock);
        Assert.False(AudioController.isMusicOn);
        Assert.True(AudioController.musicPaused);
    }

    [Fact]
    public void CarDataUpgradesStepEachStatAndShareTheSpecialLevel()
    {
        CarData d = new CarData
        {
            name = "T", maxSpeedMin = 30, maxSpeedMax = 50, motoSpeedMin = 40, motoSpeedMax = 80, carWheelFrictionMin = 0.5f,
            carWheelFrictionMax = 1, wheelDamperMin = 1, wheelDamperMax = 3, wheel4Max = 1, oilSpeedMin = 4, oilSpeedMax = 8,
            nosTimeMin = 3, nosTimeMax = 6, engineCut = 4, tiresCut = 5, suspensionCut = 2, speicialCut = 4,
        };
        // With nothing saved for T, LoadData starts each stat at its first level; fuel use starts
        // at its max, 8.
        d.LoadData();
        Assert.Equal(8, d.oilSpeed);
        Main.iconNumber = 1000;
        foreach (string type in new[] { "ENGINE", "TIRES", "SUSPENSION", "4WD", "FUEL" })
        {
            d.buyType = type;
            d.Upgrade();
        }
        // 4WD and FUEL share the special level: 100 each for ENGINE, TIRES, SUSPENSION and 4WD at
        // level 1, then 200 for FUEL at special level 2, 600 in all.
        Assert.Equal(400, Main.iconNumber);
        // Each upgrade steps a stat by (max - min) / cut: speed 30 + 20/4 = 35, motor 40 + 40/4 =
        // 50, friction 0.5 + 0.5/5 = 0.6, damper 1 + 2/2 = 2, four-wheel 1/4, fuel 8 - 4/4 = 7.
        Assert.Equal(35, d.maxSpeed);
        Assert.Equal(50, d.motoSpeed);
        Assert.Equal(0.6f, d.carWheelFriction, 3);
        Assert.Equal(2, d.wheelDamper);
        Assert.Equal(0.25f, d.wheel4);
        Assert.Equal(7, d.oilSpeed);
        Assert.Equal(3, d.speicialLevel);
        // NOS reads the shared special level, an unknown type gives -1, and the max level is the
        // cut plus one.
        Assert.Equal(3, d.ReadLevel("NOS"));
        Assert.Equal(2, d.ReadLevel("TIRES"));
        Assert.Equal(-1, d.ReadLevel("WINGS"));
        Assert.Equal(5, d.ReadMaxLevel("ENGINE"));
        Assert.Equal(3, d.ReadMaxLevel("SUSPENSION"));
        Assert.Equal(5, d.ReadMaxLevel("NOS"));

        CarData saved = new CarData { name = "T" };
        saved.LoadData();
        Assert.Equal(35, saved.maxSpeed);
        Assert.Equal(7, saved.oilSpeed);
        Assert.Equal(2, saved.engineLevel);
        Assert.Equal(3, saved.speicialLevel);
    }
}
