/*
 * Plays runs through the host's commands: taps, held pedals, waits, moved cars, forced ground
 * contact and spin, and messages sent to named objects. Tests start a run from the menu, often
 * drive to the pickups, then check GameRunCtrl, the car's bodies and wheels, screen text, sounds
 * and saved PlayerPrefs, including the return to the upgrade page when a run ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    static Rigidbody Body { get { return Find<Rigidbody>("Car"); } }

    [Fact]
    public void RunStartsWithTheChosenCarsValues()
    {
        Open("Sand BuggyisLock=1");
        Menu();
        // The unlocked card of the new page is chosen.
        Do("tap RightButton", "wait 1");
        Assert.Equal("Sand Buggy", Main.nowCarData.name);
        Do("tap NextButton", "wait 1", "tap NextButton", "wait 1", "tap NextButton", "wait 1.5");
        Assert.Equal(35, Run.maxSpeed);
        Assert.Equal(8, Run.oilSpeed);
        Assert.Equal(3, Run.nosTime);
        Assert.Equal(40, Find<Car>("Car").motoSpeed);
        Assert.Equal(new Vector3(10, 3, 0), Body.transform.position);
        Assert.Equal(new Vector3(10, 3, 0), Find<Transform>("CameraRig").position);
        string s = Screen();
        Assert.Contains("Distance: 0m", s);
        Assert.Contains("BannerText: Level1:goal / 200m", s);
    }

    [Fact]
    public void PedalsRevTheEngineAndTheSpeedIsCapped()
    {
        StartRun();
        Do("hold GasButton", "wait 1");
        // Holding gas drives the rear wheel with 40 and swings the rev needle to between 50 and 80
        // degrees.
        Assert.Equal(1, Run.ctrlDir);
        Assert.Equal(40, Find<WheelCollider>("RearWheel").motorTorque);
        Assert.InRange(Run.motoArrow.localRotation.eulerAngles.z, 50, 80);
        Body.velocity = new Vector3(100, 0, 0);
        Engine.Frame();
        // A velocity of 100 is cut back to the car's top speed of 30 within one frame.
        Assert.Equal(30, Body.velocity.magnitude, 3);
        Do("ground Car false", "wait 0.2");
        Assert.True(Body.angularVelocity.z > 0);
        Do("release GasButton");
        Assert.Equal(0, Run.ctrlDir);
    }

    [Fact]
    public void BrakeStopsThenReversesAfterAFifthOfASecond()
    {
        StartRun();
        WheelCollider front = Find<WheelCollider>("FrontWheel");
        Do("hold BrakeButton");
        // Brake grips the front wheel at once with 10; after 0.1 s the motor is off, and after 0.3
        // s, past the fifth of a second, it drives backwards with -40.
        Assert.Equal(10, front.brakeTorque);
        Do("wait 0.1");
        Assert.Equal(0, front.motorTorque);
        Do("wait 0.2");
        Assert.Equal(-40, front.motorTorque);
    }

    [Fact]
    public void FuelRunsOutAndEndsTheRunOnTheUpgradePage()
    {
        StartRun();
        // ReachPickups leaves the car at x 600 with the custom piece's coin, fuel and nitro
        // pickups in reach.
        ReachPickups();
        Do("wait 5");
        // Five seconds leave the tank under 60, a fuel pickup refills it past 99, and 11.2 s more
        // empties it.
        Assert.True(Run.oil < 60);
        Do("send Gas OnTriggerEnter", "wait 0.02");
        Assert.True(Run.oil > 99);
        Do("wait 11.2");
        Assert.True(Run.gameover);
        Assert.Equal("The fuel is used up!", Text("BonusText"));
        Do("wait 5");
        // Five seconds after game over the run object is gone and the upgrade page, whose Next
        // reads Start, is back.
        Assert.Null(GameObject.Find("GameRun"));
        Assert.Equal("Start", Text("NextButton"));
    }

    [Fact]
    public void CoinsAndBonusesAreCounted()
    {
        StartRun();
        ReachPickups();
        Assert.Equal("5", Text("CoinValue"));
        Do("send Coin OnTriggerEnter", "send Coin OnTriggerEnter");
        // Each coin counts 5; the second message to the same coin adds nothing.
        Assert.Equal(5, Main.iconNumber);
        Assert.Contains("sounds: moto, geticon\n", Screen());
        // 1.2 s airborne with a spin of 20 and then a landing earn Flip+30 first and Air Time+5
        // 0.7 s later: 5 + 30 + 5 = 40 coins, saved at once.
        Do("ground Car false", "spin Car 20", "wait 1.2", "ground Car true", "spin Car 0", "wait 0.1");
        Assert.Equal("Flip+30", Text("BonusText"));
        Do("wait 0.7");
        Assert.Equal("Air Time+5", Text("BonusText"));
        Assert.Contains("sounds: hitroad, showbouns2\n", Screen());
        Assert.Equal(40, Main.iconNumber);
        Assert.Equal("40", Text("RunCoins"));
        Assert.Equal(40, PlayerPrefs.GetInt("iconNumber", 0));
    }

    [Fact]
    public void PickupsAreIgnoredAfterGameOver()
    {
        StartRun();
        ReachPickups();
        Run.gameover = true;
        Do("send Nos OnTriggerEnter", "send Coin OnTriggerEnter");
        Assert.Equal(0, Run.nosTotle);
        Assert.Equal(0, Main.iconNumber);
    }

    [Fact]
    public void NitroBoostsAndQueuedPickupsRunOneAtATime()
    {
        StartRun();
        ReachPickups();
        NosCtrl nos = Find<NosCtrl>("Rocket");
        Do("send Nos OnTriggerEnter", "wait 1.2");
        Assert.True(nos.isRuning);
        // While the nitro runs the top speed is 70 and the run camera widens to size 12.
        Assert.Equal(70, Find<Car>("Car").maxSpeed);
        Assert.Equal(12, Find<Camera>("RunCamera").orthographicSize, 3);
        Assert.Contains("nosstart, nos, fly", Screen());
        // With nosRuning set, one nitro waits in NosCount; once the first boost ends it leaves the
        // queue and starts, as the nosend, nosstart sounds show.
        Run.nosRuning = true;
        Do("wait 0.1");
        Assert.Equal(1, nos.NosCount);
        Do("wait 3");
        Assert.False(nos.isRuning);
        Do("wait 1");
        Assert.Equal(0, nos.NosCount);
        Assert.True(nos.istart);
        Assert.Contains("nosend, nosstart", Screen());
    }

    [Fact]
    public void DistanceCompletesLevelsAndKeepsTheBest()
    {
        StartRun();
        Do("move Car 215 3", "wait 0.1");
        // 215 minus the start x of 10 gives 205 m, past level 1's 200 m goal, so level becomes 2
        // and 205 is saved as the best.
        Assert.Equal("205m", Text("Distance"));
        Assert.Equal(2, Run.level);
        Assert.Equal(205, PlayerPrefs.GetInt("CountrysideBest", 0));
        Do("wait 2");
        Assert.Equal("Level1\nCompleted:\n200m", Text("BannerText"));
        Assert.Equal(1, PlayerPrefs.GetInt("CountrysideLevel", 0));
        Do("wait 2");
        Assert.Equal("Level2:goal\n400m", Text("BannerText"));
        Assert.DoesNotContain("New Record!", Screen() + Text("BannerText"));
    }

    [Fact]
    public void NewRecordShowsOnceWhenThereWasOne()
    {
        Open("CountrysideBest=100");
        StartRun();
        // With a saved best of 100, reaching 110 m and then 130 m shows New Record! once and
        // stores 130.
        Do("move Car 120 3", "wait 0.1", "move Car 140 3", "wait 1.5");
        Assert.Equal("New Record!", Text("BannerText"));
        Assert.Equal(130, PlayerPrefs.GetInt("CountrysideBest", 0));
        Do("wait 2");
        Assert.DoesNotContain("New Record!", Screen());
    }

    [Fact]
    public void RoadIsAddedAheadAndDroppedBehind()
    {
        StartRun();
        SceneSetting scene = Run.scene;
        for (int x = 100; x <= 3000; x += 100)
        {
            Do("move Car " + x + " 3", "wait 0.1");
            // The last piece must end at least 108 ahead of the car and the first no more than 108
            // behind, so road is added ahead and old pieces are dropped.
            Assert.True(scene.roadList.Last().GetPositionWorldSpace(scene.roadList.Last().GetPointCount() - 1).x >= x + 108);
            Assert.True(scene.roadList[0].GetPositionWorldSpace(scene.roadList[0].GetPointCount() - 1).x >= x - 108);
        }
        Assert.Contains(scene.randomlist, r => !r.GetComponent<RomdamRoad>().isUse);
    }

    [Fact]
    public void HarderPiecesAndLessFuelAfterEachCustomPiece()
    {
        StartRun();
        SceneSetting scene = Run.scene;
        // After showItemCount random pieces comes a custom one.
        scene.showItemCount = 2;
        scene.nowItemCount = 0;
        for (int i = 0; i < 3; i++) scene.StartCoroutine(scene.AddNewRoad());
        Assert.Equal(new[] { "random", "random", "CustomRoad" }, scene.roadList.Skip(scene.roadList.Count - 3).Select(r => r.gameObject.name));
        Assert.Equal(0.99f, scene.gasPercent);
        scene.jian = 0.5f;
        scene.randomlist[0].GetComponent<RomdamRoad>().maxPoint.y = 149.5f;
        scene.nowItemCount = scene.showItemCount;
        scene.StartCoroutine(scene.AddNewRoad());
        // Each custom piece takes jian from gasPercent and adds it to the random pieces'
        // maxPoint.y: 0.99 - 0.5 = 0.49 and 149.5 + 0.5 = 150.
        Assert.Equal(0.49f, scene.gasPercent, 3);
        Assert.Equal(150, scene.randomlist[0].GetComponent<RomdamRoad>().maxPoint.y);
        Assert.Equal("CustomRoad", scene.roadList.Last().gameObject.name);
        scene.nowItemCount = scene.showItemCount;
        scene.StartCoroutine(scene.AddNewRoad());
        // A further 0.5 off 0.49 would go below zero; gasPercent ends at 0.2 instead.
        Assert.Equal(0.2f, scene.gasPercent);
    }

    [Fact]
    public void HeadHitAndNeckBreakEndTheRun()
    {
        StartRun();
        // The head hit lowers the neck's break torque to 0.7; the neck breaking then ends the run,
        // shows the dead head and moves the driver under GameRun.
        Do("send Head OnCollisionEnter", "wait 0.02");
        Assert.Equal(0.7f, Find<HingeJoint>("Neck").breakTorque);
        Do("send Neck OnJointBreak", "wait 0.02");
        Assert.True(Run.gameover);
        Assert.Equal("diver1heardead", Find<tk2dSprite>("Head").spriteName);
        Assert.Equal("GameRun", Find<Transform>("Driver").parent.gameObject.name);
        Assert.Contains("dead", Screen());
        // With no engine sound the car still caps its speed after the crash.
        Find<Car>("Car").motoAudio = null;
        Body.velocity = new Vector3(100, 0, 0);
        Engine.Frame();
        Assert.Equal(30, Body.velocity.magnitude, 3);
        Do("wait 5");
        Assert.Equal("Start", Text("NextButton"));
    }

    [Fact]
    public void PauseFreezesAndResumeRestartExitWork()
    {
        StartRun();
        Do("tap PauseButton", "wait 1");
        // Pause stops time and sound and keeps the fuel still over a further second; Resume brings
        // both back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioController.globalVolume);
        Assert.True(Run.ispause);
        float oil = Run.oil;
        Assert.Contains("ResumeButton: RESUME", Screen());
        Do("wait 1");
        Assert.Equal(oil, Run.oil);
        Do("tap ResumeButton", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioController.globalVolume);
        Assert.False(Run.ispause);
        Assert.DoesNotContain("ResumeButton", Screen());

        GameRunCtrl first = Run;
        Do("tap PauseButton", "wait 1", "tap RestartButton", "wait 1.5");
        // Restart builds a new run controller, unpaused, with the level 1 banner again.
        Assert.NotSame(first, Run);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("ResumeButton", Screen());
        Assert.Contains("BannerText: Level1:goal / 200m", Screen());

        Do("tap PauseButton", "wait 1", "tap ExitButton", "wait 2");
        Assert.Null(GameObject.Find("GameRun"));
        Assert.Equal("Start", Text("NextButton"));
    }

    [Fact]
    public void SceneEffectsFollowTheScene()
    {
        StartRun();
        WheelCollider wheel = Find<WheelCollider>("FrontWheel");
        wheel.rpm = 50;
        Body.velocity = new Vector3(4, 0, 0);
        Do("wait 0.02");
        // A front wheel turning at 50 rpm while the car moves at 4 throws dirt backwards in this
        // scene's dirt colour.
        Assert.True(Find<ParticleEmitter>("FrontWheelDirt").emit);
        Assert.Equal(-6, Find<ParticleEmitter>("FrontWheelDirt").localVelocity.x, 3);
        Assert.Equal(0.4f, Find<ParticleAnimator>("FrontWheelDirt").colorAnimation[1].r);
        Assert.Equal(6, Find<Transform>("Plank2").localScale.x, 3);
        Assert.Equal(Find<Rigidbody>("Plank1"), Find<HingeJoint>("LockBody").connectedBody);
        Assert.False(Find<Rigidbody>("LockBody").isKinematic);
        Assert.Same(Run.scene.mou, Find<Renderer>("StartRoad").materials[0]);
        Assert.Same(Run.scene.road, Find<Renderer>("StartRoad").materials[1]);

        Do("tap PauseButton", "wait 10");
        // Ten seconds of pause still shrink the monster's eye, so its animation runs at time scale
        // 0.
        Assert.True(Find<Transform>("MonsterEye").localScale.y < 1);
    }

    [Fact]
    public void SmokeRisesOnlyWhereTheSceneHasIt()
    {
        Open("ArcticIsLock=1");
        Menu();
        Do("tap NextButton", "wait 1", "tap Scene2", "tap NextButton", "wait 1", "tap NextButton", "wait 1.5");
        Assert.Equal(0.1f + 0.5f, Find<WheelCollider>("FrontWheel").forwardFriction.stiffness, 3);
        Do("hold GasButton", "wait 0.1");
        Assert.True(Find<ParticleSystem>("RearWheelSmoke").enableEmission);
        Find<WheelCollider>("RearWheel").rpm = 300;
        Do("wait 0.02");
        // Gas makes the rear wheel smoke, and the smoke stops once the wheel turns at 300 rpm.
        Assert.False(Find<ParticleSystem>("RearWheelSmoke").enableEmission);
    }
}
