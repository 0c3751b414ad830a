// The host's stand-in for the Unity scene and prefab files: it builds the objects the scripts
// expect, with their fields wired as the editor would, blank placeholder art and the scene's
// HOTweenComponent tweens. It holds no rule of the game.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The index into this array is the scene number n that Scene uses for its per-scene arrays and
    /// Menu uses for its prices. Each name also forms the prefab key "scene/" + name that
    /// GameRunCtrl loads from nowScene.
    /// </summary>
    static readonly string[] sceneNames = { "Countryside", "Arctic", "Desert" };

    static CarData[] Cars()
    {
        // Each call returns a new array of new CarData objects, so Load and Menu hold separate
        // copies. The names also form the "car/" prefab keys.
        return new[]
        {
            Car("Alien Jeep", 0, "4WD", 30, 50, 5, 9),
            Car("Mud Truck", 300, "STABILITY", 28, 45, 6, 10),
            Car("Sand Buggy", 600, "NOS", 35, 60, 5, 8),
        };
    }

    static CarData Car(string name, int price, string special, float speedMin, float speedMax, float oilMin, float oilMax)
    {
        // Only name, price, special, the max speed range and the oil range differ per car; every
        // other range and the four cut values are shared. The special string becomes the fourth
        // slot UpgradeCtrl shows and sells.
        return new CarData
        {
            name = name, price = price, speicialProp = special,
            maxSpeedMin = speedMin, maxSpeedMax = speedMax, motoSpeedMin = 40, motoSpeedMax = 80,
            carTorqueMin = 300, carTorqueMax = 600, carWheelFrictionMin = 0.5f, carWheelFrictionMax = 1,
            wheelDamperMin = 1, wheelDamperMax = 3, nosTimeMin = 3, nosTimeMax = 6,
            oilSpeedMin = oilMin, oilSpeedMax = oilMax, downForceMin = 100, downForceMax = 300,
            wheel4Min = 0, wheel4Max = 1, engineCut = 4, suspensionCut = 3, tiresCut = 3, speicialCut = 2,
        };
    }

    /// <summary>Registers the prefabs and loads the menu scene.</summary>
    public static void Load()
    {
        // These keys are the paths passed to Resources.Load: Window loads "other/window",
        // GameMainCtrl loads "other/gamerun", and GameRunCtrl loads the car and scene keys.
        Engine.Prefab("other/blackcover", BlackCover);
        Engine.Prefab("other/window", Window);
        Engine.Prefab("other/barrier", () => new GameObject("Barrier"));
        Engine.Prefab("other/gamerun", GameRun);
        // Every car key maps to the same CarRig factory, so the rigs do not differ by car.
        foreach (CarData c in Cars()) Engine.Prefab("car/" + c.name, CarRig);
        for (int i = 0; i < sceneNames.Length; i++)
        {
            // Copying i gives each lambda its own index. A for-loop variable is one shared
            // variable, so lambdas capturing i would all see 3 after the loop and index past
            // sceneNames.
            int n = i;
            Engine.Prefab("scene/" + sceneNames[i], () => Scene(n));
        }
        Engine.Build(Menu);
    }

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        // Position is set after parenting, so x and y are local to the parent: Bar at (0, 8) under
        // SoundBar at (-15, 9) ends up at (-15, 17).
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(string name, Transform parent, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    static tk2dTextMesh Text(string name, Transform parent, string text, float x = 0, float y = 0)
    {
        tk2dTextMesh t = Add<tk2dTextMesh>(name, parent, x, y);
        t.text = text;
        return t;
    }

    static tk2dSprite Sprite(string name, Transform parent, string sprite, float x = 0, float y = 0)
    {
        tk2dSprite s = Add<tk2dSprite>(name, parent, x, y);
        s.SetSprite(sprite);
        return s;
    }

    static tk2dButton Button(string name, Transform parent, string label, float x = 0, float y = 0)
    {
        tk2dButton b = Add<tk2dButton>(name, parent, x, y);
        // The label is a tk2dTextMesh on the button's own object. Host.Show prints it from there,
        // and Menu, Window and GameRun fetch their label texts the same way.
        b.gameObject.AddComponent<tk2dTextMesh>().text = label;
        return b;
    }

    static HOTweenComponent.TweenData Tween(GameObject on, string id, object target, string property, object end, float seconds, GameObject receiver = null, string message = null)
    {
        // An existing HOTweenComponent is reused, so all tweens on one object share one list.
        // Several entries may share an id, as the two "pauseShow" tweens on PauseMenu do.
        HOTweenComponent c = on.GetComponent<HOTweenComponent>() ?? on.AddComponent<HOTweenComponent>();
        HOTweenComponent.TweenData d = new HOTweenComponent.TweenData { id = id, target = target, property = property, endValue = end, duration = seconds, receiver = receiver, message = message };
        c.tweens.Add(d);
        return d;
    }

    static GameObject Menu()
    {
        // MainCamera sits at the origin, so Host counts menu objects within 20 of x 0 and 12 of y
        // 0 as on screen.
        Add<Camera>("MainCamera", null);
        GameMainCtrl main = Add<GameMainCtrl>("GameMain", null);
        StartUICtrl ui = Add<StartUICtrl>("Menu", null);
        main.startUICtrl = ui;

        StartCoverCtrl cover = Add<StartCoverCtrl>("StartCover", ui.transform);
        cover.gameObject.AddComponent<StartCover>();
        cover.playButton = Button("PlayButton", cover.transform, "PLAY");
        ui.startCover = cover;

        SelectUICtrl select = Add<SelectUICtrl>("SelectUI", ui.transform);
        ui.selectUICtrl = select;
        // Tag1 to Tag3 sit at x -6, 0 and 6 along the top, at y 9.
        for (int i = 0; i < 3; i++) select.tagList.Add(Sprite("Tag" + (i + 1), select.transform, "tag" + (i + 1), -6 + 6 * i, 9));
        select.nextButton = Button("NextButton", select.transform, "Next", 15, -9);
        select.nextButtonText = select.nextButton.GetComponent<tk2dTextMesh>();
        select.upButton = Button("UpButton", select.transform, "Exit", -15, -9);
        select.upButtonText = select.upButton.GetComponent<tk2dTextMesh>();
        select.leftButton = Button("LeftButton", select.transform, "<", -18, 0);
        select.rightBution = Button("RightButton", select.transform, ">", 18, 0);
        select.nameL = Text("NameL", select.transform, "", -7, -6);
        select.nameR = Text("NameR", select.transform, "", 7, -6);
        // MainPage is an empty transform; the three pages below are its children, so moving it
        // moves all of them.
        select.mainPage = Obj("MainPage", select.transform).transform;

        // Pages sit 20 units apart; the menu slides MainPage down by 20 a page.
        select.carSelect = Add<CarSelect>("CarSelect", select.mainPage);
        select.carSelect.MaxCount = 1;
        CarData[] cars = Cars();
        for (int i = 0; i < cars.Length; i++)
        {
            string n = "Car" + (i + 1);
            // Cards go two per pair of columns. x = -7 + 14*(i%2) + 30*(i/2) gives -7, 7 and then
            // 23 for the third, past the 20-unit edge Host.OnScreen allows around a camera at the
            // origin.
            CarSelectSprite card = Add<CarSelectSprite>(n, select.carSelect.transform, -7 + 14 * (i % 2) + 30 * (i / 2), 0);
            // The tk2dButton lets Host's tap, hold and release commands reach the card by its
            // name.
            card.gameObject.AddComponent<tk2dButton>();
            card.cardata = cars[i];
            card.carName = cars[i].name;
            card.price = cars[i].price;
            card.pricetext = Text(n + "Price", card.transform, "", 0, -3);
            card.lockSprite = Sprite(n + "Lock", card.transform, "lock");
            card.selectSprite = Sprite(n + "Select", card.transform, "nochoosed");
            card.carSpriteList.Add(Sprite(n + "Picture", card.transform, "car" + (i + 1)));
            select.carSelect.list.Add(card);
        }

        select.sceneSelect = Add<SceneSelectCtrl>("SceneSelect", select.mainPage, 0, 20);
        select.sceneSelect.MaxCount = 1;
        // Prices follow sceneNames order: Countryside 0, Arctic 200, Desert 400.
        int[] prices = { 0, 200, 400 };
        for (int i = 0; i < sceneNames.Length; i++)
        {
            string n = "Scene" + (i + 1);
            SceneSelectSprite card = Add<SceneSelectSprite>(n, select.sceneSelect.transform, -7 + 14 * (i % 2) + 30 * (i / 2), 0);
            card.gameObject.AddComponent<tk2dButton>();
            card.sceneName = sceneNames[i];
            card.price = prices[i];
            card.windowImage = Sprite(n + "Picture", card.transform, "scene" + (i + 1));
            card.lockSprite = Sprite(n + "Lock", card.transform, "lock");
            card.selectSprite = Sprite(n + "Select", card.transform, "nochoosed");
            card.text = Text(n + "Text", card.transform, "", 0, -3);
            select.sceneSelect.list.Add(card);
        }

        select.upgrade = Add<UpgradeCtrl>("Upgrade", select.mainPage, 0, 40);
        for (int i = 0; i < 4; i++)
        {
            tk2dButton b = Button("Upgrade" + (i + 1), select.upgrade.transform, "", -12 + 8 * i, 0);
            select.upgrade.buttons.Add(b);
            // buttons and texts are filled in the same order, so UpgradeCtrl's index i pairs
            // button i with texts[i] and with its i-th slot type.
            select.upgrade.texts.Add(b.GetComponent<tk2dTextMesh>());
        }

        SetSound sound = Add<SetSound>("SoundBar", select.transform, -15, 9);
        sound.gameObject.AddComponent<tk2dButton>();
        sound.icon = Sprite("SoundIcon", sound.transform, "gear").gameObject;
        sound.bar = Obj("Bar", sound.transform, 0, 8);
        // Bar sits 8 above the icon and holds the sound button 3 below it and the music button 6
        // below it, each with a "close" sprite child.
        sound.sound = Button("SoundButton", sound.bar.transform, "", 0, -3);
        sound.sclose = Sprite("SoundOff", sound.sound.transform, "close");
        sound.music = Button("MusicButton", sound.bar.transform, "", 0, -6);
        sound.mclose = Sprite("MusicOff", sound.music.transform, "close");
        return main.gameObject;
    }

    static GameObject BlackCover()
    {
        BlackCover cover = Add<BlackCover>("BlackCover", null);
        // The cover is a root object with a "black" sprite and two text lines.
        cover.gameObject.AddComponent<tk2dSprite>().SetSprite("black");
        cover.t1 = Text("CoverText1", cover.transform, "Loading");
        cover.t2 = Text("CoverText2", cover.transform, "...", 0, -2);
        return cover.gameObject;
    }

    static GameObject Window()
    {
        Window w = Add<Window>("Window", null);
        w.gameObject.AddComponent<tk2dSprite>().SetSprite("window");
        w.text = Text("WindowText", w.transform, "", 0, 2);
        // OK sits at x -4 and Cancel at x 4, both 3 below centre, with blank labels that Window
        // fills.
        w.okButton = Button("WindowOk", w.transform, "", -4, -3);
        w.okText = w.okButton.GetComponent<tk2dTextMesh>();
        w.cancelButton = Button("WindowCancel", w.transform, "", 4, -3);
        w.cancelText = w.cancelButton.GetComponent<tk2dTextMesh>();
        return w.gameObject;
    }

    static GameObject GameRun()
    {
        GameRunCtrl run = Add<GameRunCtrl>("GameRun", null);
        // The HUD rides on the camera rig, which follows the car.
        run.gameRunCameraCtrl = Add<GameRunCameraCtrl>("CameraRig", run.transform);
        Transform hud = run.gameRunCameraCtrl.transform;
        // Once a run is built there are two cameras, and Host.Screen picks whichever comes last in
        // Engine.Objects. GameRunCameraCtrl sets this camera's size from zoomMax.
        run.gameRunCameraCtrl.runCamera = Add<Camera>("RunCamera", hud);
        run.distanceText = Text("Distance", hud, "0m", 0, 9);
        run.iconText = Text("RunCoins", hud, "", 12, 9);
        run.gasButton = Button("GasButton", hud, "GAS", 15, -9);
        run.brakeButton = Button("BrakeButton", hud, "BRAKE", -15, -9);
        run.motoArrow = Sprite("MotoArrow", hud, "arrow", -5, -9).transform;
        run.nosArrow = Sprite("NosArrow", hud, "arrow", 0, -9).transform;
        // GameRunCtrl turns each arrow to 90 - 180 * value / full, so a full reading points at
        // -90, half at 0 and empty at 90. FuelArrow is the oil gauge.
        run.oilArrow = Sprite("FuelArrow", hud, "arrow", 5, -9).transform;
        // The fill tween ends at -90 degrees, the angle NosArrowCtrl gives when time equals
        // nosTime.
        Tween(run.nosArrow.gameObject, "fillnos", run.nosArrow, "localRotation", Quaternion.Euler(0, 0, -90), 0.5f);

        run.showBouns = Add<ShowBouns>("Bonus", hud);
        run.showBouns.text = Text("BonusText", run.showBouns.transform, "");
        run.spriteCtrl = Add<SpriteCtrl>("Banner", hud, -25, 9);
        run.spriteCtrl.text = Text("BannerText", run.spriteCtrl.transform, "");
        run.spriteCtrl.eye = Sprite("BannerEye", run.spriteCtrl.transform, "eye").transform;

        GameRunPause pause = Add<GameRunPause>("Pause", hud);
        pause.pauseButton = Button("PauseButton", hud, "||", 15, 9);
        pause.pauseImage = pause.pauseButton.gameObject.AddComponent<tk2dSprite>();
        pause.blackbg = Sprite("PauseBackground", pause.transform, "black").gameObject;
        // Zero scale makes Host.OnScreen treat the background as off screen until something scales
        // it up.
        pause.blackbg.transform.localScale = new Vector3(0, 0, 0);
        pause.monster = Sprite("Monster", pause.transform, "monster", 7, -10).gameObject;
        Tween(pause.monster, "pausemonstershow", pause.monster.transform, "localScale", new Vector3(1, 1, 1), 0.5f);
        // The hide tween squashes y to 0; once reached, Host.Show no longer lists the monster or
        // the eye under it.
        Tween(pause.monster, "pausemonsterhide", pause.monster.transform, "localScale", new Vector3(1, 0, 1), 0.5f);
        MonsterEye eye = Add<MonsterEye>("MonsterEye", pause.monster.transform, 0, 2);
        eye.gameObject.AddComponent<tk2dSprite>().SetSprite("monstereye");
        // Closing squeezes the eye to a tenth of its height; the tween names the eye and
        // "DelayEye" as receiver and message.
        Tween(eye.gameObject, "eyeclose", eye.transform, "localScale", new Vector3(1, 0.1f, 1), 0.2f, eye.gameObject, "DelayEye");
        pause.pausemenu = Obj("PauseMenu", pause.transform);
        Tween(pause.pausemenu, "pauseShow", pause.pausemenu.transform, "localRotation", Quaternion.Euler(0, 0, 0), 0.5f);
        // Of the two "pauseShow" tweens, only the scale one carries GameRunPause and "ShowOver";
        // "pauseHide" carries "HideOver".
        Tween(pause.pausemenu, "pauseShow", pause.pausemenu.transform, "localScale", new Vector3(1, 1, 1), 0.5f, pause.gameObject, "ShowOver");
        Tween(pause.pausemenu, "pauseHide", pause.pausemenu.transform, "localScale", new Vector3(0, 0, 0), 0.5f, pause.gameObject, "HideOver");
        pause.resumeButton = Button("ResumeButton", pause.pausemenu.transform, "RESUME", 0, 3);
        pause.restartButton = Button("RestartButton", pause.pausemenu.transform, "RESTART", 0, 0);
        pause.exitButton = Button("ExitButton", pause.pausemenu.transform, "EXIT", 0, -3);
        return run.gameObject;
    }

    static WheelCollider Wheel(string name, Transform car, Rigidbody body, float x)
    {
        // Wheels hang 1 below the car's origin and start grounded; Host's ground command changes
        // isGrounded on them.
        WheelCollider wheel = Add<WheelCollider>(name, car, x, -1);
        wheel.isGrounded = true;
        Sprite(name + "Picture", wheel.transform, "wheel");
        SmokFx smoke = Add<SmokFx>(name + "Smoke", wheel.transform);
        smoke.system = smoke.gameObject.AddComponent<ParticleSystem>();
        smoke.wheel = wheel;
        RockFx dirt = Add<RockFx>(name + "Dirt", wheel.transform);
        dirt.h = dirt.gameObject.AddComponent<ParticleEmitter>();
        dirt.c = dirt.gameObject.AddComponent<ParticleAnimator>();
        // Dirt fades from opaque white to fully transparent white.
        dirt.c.colorAnimation = new[] { new Color(1, 1, 1, 1), new Color(1, 1, 1, 0) };
        dirt.wheel = wheel;
        dirt.body = body;
        return wheel;
    }

    /// <summary>One car rig serves every car; its values come from the chosen CarData.</summary>
    static GameObject CarRig()
    {
        Car car = Add<Car>("Car", null);
        Rigidbody body = car.gameObject.AddComponent<Rigidbody>();
        body.mass = 10;
        car.gameObject.AddComponent<tk2dSprite>().SetSprite("car");
        // The inner wheels sit at x 2 and -2 and the outer pair at 2.5 and -2.5. Every wheel's
        // dirt effect shares the car's Rigidbody.
        car.lwheel = Wheel("FrontWheel", car.transform, body, 2);
        car.rwheel = Wheel("RearWheel", car.transform, body, -2);
        car.lwheelb = Wheel("FrontWheelB", car.transform, body, 2.5f);
        car.rwheelb = Wheel("RearWheelB", car.transform, body, -2.5f);

        car.nos = Add<NosCtrl>("Rocket", car.transform, 0, 1);
        car.nos.rocket = Sprite("RocketBody", car.nos.transform, "rocket").gameObject;
        // The fire sits 1 left of the rocket body, as its child.
        car.nos.fire = Add<ParticleSystem>("RocketFire", car.nos.rocket.transform, -1, 0);

        car.diver = Obj("Driver", car.transform, 0, 1);
        Sprite("DriverBody", car.diver.transform, "diver1");
        Head head = Add<Head>("Head", car.diver.transform, 0, 1);
        head.gameObject.AddComponent<tk2dSprite>().SetSprite("diver1head");
        // The head has its own Rigidbody, tied by the Neck hinge. JointBreak also gets the Arm
        // hinge and the head body in its lists.
        Rigidbody headBody = head.gameObject.AddComponent<Rigidbody>();
        JointBreak neck = Add<JointBreak>("Neck", car.diver.transform, 0, 0.5f);
        neck.head = head;
        neck.headjoin = neck.gameObject.AddComponent<HingeJoint>();
        neck.headjoin.connectedBody = headBody;
        neck.joinList = new List<HingeJoint> { Add<HingeJoint>("Arm", car.diver.transform) };
        neck.bodyList = new List<Rigidbody> { headBody };
        return car.gameObject;
    }

    static RageSpline Spline(GameObject on, params float[] xy)
    {
        RageSpline line = on.AddComponent<RageSpline>();
        // Numbers are read as x, y pairs, and pair i becomes point i/2; a trailing odd number is
        // ignored. The start road (0,0, 40,0, 80,5, 100,0) becomes four points.
        for (int i = 0; i + 1 < xy.Length; i += 2) line.AddPoint(i / 2, new Vector3(xy[i], xy[i + 1], 0));
        on.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
        return line;
    }

    static Item Pickup(string name, string kind, Transform piece, float x, float y)
    {
        Item item = Add<Item>(name, piece, x, y);
        // The kind is written to item.name and is also the sprite name. Only "icon" gets a number
        // text, starting at "0".
        item.name = kind;
        item.gameObject.AddComponent<tk2dSprite>().SetSprite(kind);
        if (kind == "icon") item.number = Text(name + "Value", item.transform, "0");
        Tween(item.gameObject, "eat", item.transform, "localScale", new Vector3(1.5f, 1.5f, 1), 0.3f);
        // "eat" grows the item to 1.5 times its size over 0.3 s. "dispose" fades its sprite to
        // alpha 0, which Host.Show leaves out.
        Tween(item.gameObject, "dispose", item.GetComponent<tk2dSprite>(), "color", new Color(1, 1, 1, 0), 0.3f);
        return item;
    }

    /// <summary>One scene layout serves every scene; only the scene's values differ.</summary>
    static GameObject Scene(int n)
    {
        SceneSetting scene = Add<SceneSetting>(sceneNames[n], null);
        // Each per-scene array is indexed by n in sceneNames order: n = 2, Desert, gives friction
        // 0.4, gravity -25 and coin value 15. Only Arctic, n = 1, has smoke instead of rock.
        scene.friction = new[] { 0.5f, 0.1f, 0.4f }[n];
        scene.gravity = new[] { -30f, -30f, -25f }[n];
        scene.iconvalue = new[] { 5, 10, 15 }[n];
        scene.issmoke = n == 1;
        scene.isrock = n != 1;
        scene.rockColor = n == 2 ? new Color(0.9f, 0.7f, 0.4f, 1) : new Color(0.4f, 0.3f, 0.2f, 1);
        scene.sceneData = scene.gameObject.AddComponent<tk2dSpriteCollectionData>();
        scene.style = new RageSplineStyle();
        scene.road = new Material { name = "road" + n };
        scene.mou = new Material { name = "mountain" + n };
        // GameRunCtrl puts the car at FirstPoint, (10, 3) in the scene, and measures distance from
        // its x.
        scene.firstPoint = Obj("FirstPoint", scene.transform, 10, 3).transform;

        GameObject start = Obj("StartRoad", scene.transform);
        scene.roadList.Add(Spline(start, 0, 0, 40, 0, 80, 5, 100, 0));
        start.AddComponent<Huan>();
        for (int i = 0; i < 5; i++)
        {
            // Five random pieces sit 100 below the scene, each with a one-point spline and min/max
            // ranges. Their lines go into randomlist.
            GameObject piece = Obj("random", scene.transform, 0, -100);
            RomdamRoad r = piece.AddComponent<RomdamRoad>();
            r.line = Spline(piece, 0, 0);
            r.count = 5;
            r.minPoint = new Vector2(15, -10);
            r.maxPoint = new Vector2(25, 10);
            r.minoutCtrl = new Vector2(2, -2);
            r.maxoutCtrl = new Vector2(5, 2);
            r.sprilist = new List<tk2dSprite>();
            r.spriteName = new[] { "tree", "rock" };
            scene.randomlist.Add(r.line);
        }
        // The custom piece sits 200 below with its own four-point spline. Its road component holds
        // a coin, a nos and a gas pickup at x 20, 40 and 60.
        GameObject custom = Obj("CustomRoad", scene.transform, 0, -200);
        scene.cutomlist.Add(Spline(custom, 0, 0, 30, 0, 60, 5, 90, 0));
        road pickups = custom.AddComponent<road>();
        pickups.items.Add(Pickup("Coin", "icon", custom.transform, 20, 2));
        pickups.items.Add(Pickup("Nos", "nos", custom.transform, 40, 4));
        pickups.items.Add(Pickup("Gas", "gas", custom.transform, 60, 7));

        Rigidbody plank = Add<Rigidbody>("Plank1", scene.transform, 60, 5);
        Bridge bridge = Add<Bridge>("Plank2", scene.transform, 66, 5);
        // Plank2 is hinged to Plank1, 6 units to its left. LockPoint at x 70 gets a kinematic
        // LockBody and Plank1 as its target body.
        bridge.gameObject.AddComponent<HingeJoint>().connectedBody = plank;
        LockBodyInit lockPoint = Add<LockBodyInit>("LockPoint", scene.transform, 70, 5);
        lockPoint.lockobj = Add<Rigidbody>("LockBody", scene.transform).gameObject;
        lockPoint.lockobj.rigidbody.isKinematic = true;
        lockPoint.targrtBody = plank;
        return scene.gameObject;
    }
}
