// 宿主：用游戏自己的组件组出各个场景（场景不写成文件），把 Config.URL 指向本机的服务器，交给替身的控制台播放器
using System;
using System.IO;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code. Register maps each scene name to a builder method, and the builder
/// creates GameObjects, adds the game's components and fills their fields right after AddComponent,
/// so the values are in place by the time Start runs.
/// </summary>
public static class Scenes
{
    /// <summary>登记场景并把服务器地址指向本机（GAME_SERVER_URL，默认 http://127.0.0.1:20000）</summary>
    public static void Register()
    {
        // The server address comes from the GAME_SERVER_URL environment variable and falls back to
        // a fixed local address; it is set here, before any scene is added or loaded.
        Config.URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:20000";
        SceneManager.AddScene("Loadout", Loadout);
        // RUNNER and RUNNER2 share one builder and differ only in the flag passed to
        // MapKeeper.isMusicStage; LoadoutState loads RUNNER by default.
        SceneManager.AddScene("RUNNER", () => Run(false));
        SceneManager.AddScene("RUNNER2", () => Run(true));
        SceneManager.AddScene("Editor", Editor);
    }

    /// <summary>
    /// Creates a GameObject with an optional parent, local x and y (z is always 0), layer and tag.
    /// SetParent with worldPositionStays false keeps the coordinates relative to the parent;
    /// without a parent the object sits at the scene root. The layer and tag are set only when
    /// given.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string layer = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        if (layer != null) go.layer = LayerMask.NameToLayer(layer);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>
    /// Adds a collider of type T and sets its trigger flag. A BoxCollider2D gets size w by h, a
    /// CircleCollider2D gets radius w / 2 with h ignored, and any other Collider2D gets only the
    /// trigger flag.
    /// </summary>
    static T Box<T>(GameObject go, float w, float h, bool trigger) where T : Collider2D
    {
        T c = go.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is BoxCollider2D box) box.size = new Vector2(w, h);
        if (c is CircleCollider2D circle) circle.radius = w / 2;
        return c;
    }

    /// <summary>
    /// Adds a Button on a new child and wires call to its click. The button is returned so the
    /// caller can add further listeners, which run in the order added.
    /// </summary>
    static Button Button(GameObject parent, string name, UnityEngine.Events.UnityAction call)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        button.onClick.AddListener(call);
        return button;
    }

    // 常驻：存档、多语言、音乐、游戏起点
    static void Keeper()
    {
        // Loadout and Run call this, but Editor does not. All the components share one object, so
        // when an earlier LocalizationManager instance still exists, its Awake ends up destroying
        // this whole GameKeeper, taking the other components with it.
        GameObject go = Obj("GameKeeper");
        go.AddComponent<RecordManager>();
        go.AddComponent<LocalizationManager>();
        go.AddComponent<AudioSource>();
        go.AddComponent<MusicPlayer>();
        go.AddComponent<GameKeeper>();
    }

    static GameObject MainCamera()
    {
        // The MainCamera tag lets Camera.main, which EditorController uses, find this camera; at z
        // -10 it stays ten units behind the objects Obj places at z 0.
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    /// <summary>
    /// Builds the main menu: the keeper, a camera, and a canvas holding LoadoutView, LoadoutBG, the
    /// opening overlay and the menu buttons, then a LoadoutState that receives the view and
    /// background and opens both in its Start.
    /// </summary>
    static void Loadout()
    {
        Keeper();
        MainCamera();
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        LoadoutView view = Obj("LoadoutView", canvas).AddComponent<LoadoutView>();
        LoadoutBG bg = Obj("LoadoutBG", canvas).AddComponent<LoadoutBG>();
        bg.titleData = Resources.Load<TitleData>("Data/TitleData");
        // 开场：序章（繁体中文由 Prologue.Show 换上）；关闭按钮记下开场并收起
        GameObject opening = Obj("Opening", canvas);
        Prologue prologue = Obj("Prologue", opening).AddComponent<Prologue>();
        prologue.prologue = Obj("prologue", prologue.gameObject).AddComponent<Text>();
        prologue.prologue.text = "它,是离家出走的大灰狼阿烈先生\n它,是鸡吉村里最闪亮的活宝小鸡小吉\n\n一场毫无征兆的瘟疫带走了鸡吉村所有的鸡" +
                                 "\n小吉成了唯一的幸存者\n\n命运的齿轮悄然转动\n带来了二人不期而遇的邂逅\n\n唯有通力合作\n才能逃离噩梦般的鸡吉村";
        Button(opening, "closeOpeningButton", view.CloseOpeningScene).onClick.AddListener(() => opening.SetActive(false));
        // Opening.Start decides on the first frame whether this overlay stays visible, so prologue
        // must be assigned before then.
        opening.AddComponent<Opening>().prologue = prologue;
        Obj("TestData").AddComponent<TestData>();
        // 主界面的按钮，如场景里接好的那样（商店、货币、称号、成就在这部分里没有界面，无广告要付费：不接）
        Button(view.gameObject, "startButton", view.StartGame);
        Button(view.gameObject, "musicStageButton", view.OpenMusicStageView);
        Button(view.gameObject, "bagButton", view.OpenBag);
        Button(view.gameObject, "chestShopButton", view.OpenChestShopView);
        Button(view.gameObject, "gradeButton", view.OpenGradeView);
        Button(view.gameObject, "scoreAddButton", view.OpenScoreAddtion);
        Button(view.gameObject, "goalButton", view.OpenGoalView);
        Button(view.gameObject, "dailyGoalButton", view.OpenDailyGoalView);
        Button(bg.gameObject, "settingButton", bg.OpenSetting);
        LoadoutState state = Obj("LoadoutState").AddComponent<LoadoutState>();
        state.loadoutView = view;
        state.loadoutBG = bg;
    }

    static void Run(bool musicStage)
    {
        Keeper();
        MainCamera().AddComponent<CameraControl>();
        Obj("Background").AddComponent<BackgroundManager>();

        GameObject runnerObj = Obj("Runner", null, -3, 0);
        runnerObj.AddComponent<AudioSource>();
        Runner runner = runnerObj.AddComponent<Runner>();
        runner.Alie = Runner(runnerObj, "Alie", -1.25f, 0.8f, 1.5f, "AlieHeart");
        // Each ground check sits 0.05 below its body. Alie's box is 1.5 high, so its bottom is at
        // -0.75 and the check at -0.8; Xiaoji's box is 0.8 high, with bottom -0.4 and check -0.45.
        runner.groundCheckOfAlie = Obj("GroundCheckAlie", runner.Alie, 0, -0.8f).transform;
        runner.alieTransform = Obj("AlieSpine", runner.Alie).transform;
        runner.Xiaoji = Runner(runnerObj, "Xiaoji", -0.1f, 0.6f, 0.8f, "XiaojiHeart");
        runner.groundCheckOfXiaoji = Obj("GroundCheckXiaoji", runner.Xiaoji, 0, -0.45f).transform;
        GameObject xiaojiSpine = Obj("XiaojiSpine", runner.Xiaoji);
        xiaojiSpine.AddComponent<SkeletonAnimation>();
        runner.xiaojiRenderer = xiaojiSpine.AddComponent<MeshRenderer>();
        runner.xiaojiSpine = xiaojiSpine.AddComponent<XiaojiSpineScript>();
        runner.runnerView = Obj("RunnerView", runnerObj, 0, -1).transform;
        runner.whatIsGround = LayerMask.GetMask("Ground");
        runner.whatIsCharacter = LayerMask.GetMask("Character");

        GameObject keeperObj = Obj("MapKeeper");
        keeperObj.AddComponent<ObstacleController>();
        MapKeeper keeper = keeperObj.AddComponent<MapKeeper>();
        keeper.runner = runner;
        keeper.mapRoot = Obj("Map").transform;
        keeper.isMusicStage = musicStage;

        GameObject pepperObj = Obj("Pepper", null, 0, 10, "Enemy", "Pepper");
        pepperObj.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Box<BoxCollider2D>(pepperObj, 0.6f, 0.6f, false);
        GameObject pepperSpine = Obj("runningPepperObj", pepperObj);
        pepperSpine.AddComponent<SkeletonAnimation>();
        pepperSpine.AddComponent<FlyingPepperSpine>().fly = "fly";
        keeper.pepper = pepperObj.AddComponent<EnemyPepper>();
        // The checks sit just outside the 0.6 box. The ground check at -0.35 is 0.05 below the
        // bottom edge at -0.3, and the front check at x -0.4 is 0.1 left of the side edge.
        keeper.pepper.groundCheck = Obj("GroundCheck", pepperObj, 0, -0.35f).transform;
        keeper.pepper.frontCheck = Obj("FrontCheck", pepperObj, -0.4f, 0).transform;
        keeper.pepper.whatIsGround = LayerMask.GetMask("Ground");

        // 区域：掉出死亡区、右侧生成、左侧回收、捣蛋精灵
        GameObject dead = Obj("DeadZone");
        Box<BoxCollider2D>(dead, 40, 12, true);
        dead.AddComponent<DeadZoneDetector>();
        GameObject spawn = Obj("SpawnZone", null, 7.5f, 0);
        Box<BoxCollider2D>(spawn, 0.5f, 12, true);
        spawn.AddComponent<MapCoinSpawnZone>();
        spawn.AddComponent<DecorationSpawn>();
        spawn.AddComponent<HostageSpawn>();
        spawn.AddComponent<MapChestSpawn>();
        spawn.AddComponent<MapFragmentSpawn>();
        GameObject recycle = Obj("RecycleZone", null, -12, 0);
        Box<BoxCollider2D>(recycle, 0.5f, 12, true);
        recycle.AddComponent<DecorationRecycleZone>();
        recycle.AddComponent<MapChestRecycle>();
        GameObject tricky = Obj("TrickySprite", null, 4, 0);
        Box<BoxCollider2D>(tricky, 0.5f, 12, true);
        Obj("UpCircle", tricky).AddComponent<Animator>();
        Obj("Thunder", tricky).AddComponent<Animator>();
        // C# evaluates the left side first, so TrickySpriteTrigger is added before
        // TrickySpriteController, and the controller is then stored in the trigger's field.
        tricky.AddComponent<TrickySpriteTrigger>().trickySprite = tricky.AddComponent<TrickySpriteController>();
    }

    /// <summary>
    /// Builds one character: a body with a dynamic Rigidbody2D and a solid w by h box on the
    /// Character layer, plus a child heart with a 0.3 trigger box on the same layer, tagged
    /// heartTag.
    /// </summary>
    static GameObject Runner(GameObject parent, string name, float y, float w, float h, string heartTag)
    {
        GameObject go = Obj(name, parent, 0, y, "Character");
        go.AddComponent<Rigidbody2D>();
        Box<BoxCollider2D>(go, w, h, false);
        Box<BoxCollider2D>(Obj(name + "Heart", go, 0, 0, "Character", heartTag), 0.3f, 0.3f, true);
        return go;
    }

    /// <summary>
    /// Builds the level editor without the keeper. EditorItems, EditorEvents, EditorController and
    /// GenerateStage get their prefabs and masks from Resources, followed by test objects and a
    /// hidden button panel.
    /// </summary>
    static void Editor()
    {
        MainCamera();
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        EditorItems items = Obj("EditorItems").AddComponent<EditorItems>();
        items.ItemWinePrefab = Resources.Load<GameObject>("Prefabs/Editor/ItemWine");
        items.ItemKnifePrefab = Resources.Load<GameObject>("Prefabs/Editor/ItemKnife");
        items.ItemPepperPrefab = Resources.Load<GameObject>("Prefabs/Editor/ItemPepper");
        items.ItemGinsengPrefab = Resources.Load<GameObject>("Prefabs/Editor/ItemGinseng");
        items.ItemDirtPrefab = Resources.Load<GameObject>("Prefabs/Editor/ItemDirt");
        items.WhatIsItem = LayerMask.GetMask("Item");
        items.cameraSlider = Obj("cameraSlider", canvas).AddComponent<Slider>();
        // EditorController sets the camera x to the slider value divided by 10, so this range
        // moves the camera from 0 to 100.
        items.cameraSlider.maxValue = 1000;
        EditorEvents events = Obj("EditorEvents").AddComponent<EditorEvents>();
        events.canvas = canvas.GetComponent<Canvas>();
        events.eventTextPrefab = Resources.Load<GameObject>("Prefabs/Editor/EventText").GetComponent<Text>();
        events.eventPointerPrefab = Resources.Load<GameObject>("Prefabs/Editor/EventPointer");
        EditorController controller = Obj("EditorController").AddComponent<EditorController>();
        controller.ObstacleFlamesPrefab = Resources.Load<GameObject>("Prefabs/Editor/ObstacleFlames");
        controller.ObstacleWaterPrefab = Resources.Load<GameObject>("Prefabs/Editor/ObstacleWater");
        controller.ObstacleVinePrefab = Resources.Load<GameObject>("Prefabs/Editor/ObstacleVine");
        controller.WhatIsObstacle = LayerMask.GetMask("Obstacle");
        GenerateStage generate = Obj("GenerateStage").AddComponent<GenerateStage>();
        generate.stage01 = Resources.Load<StageData>("Data/Stage01");

        // 编辑器的试验品：收集道具、小吉跳跃、关卡按钮列、显示/隐藏面板、置前
        Obj("ItemController").AddComponent<ItemController>();
        // The platform is centred at y -3 and is 1 high, so its top is -2.5. TestXiaoji at -2.2
        // with a 0.6 box has its bottom at -2.5, so it rests on the platform, and its ground check
        // at -0.4 sits 0.1 below that edge.
        GameObject platform = Obj("TestPlatform", null, 0, -3, "Character");
        Box<BoxCollider2D>(platform, 20, 1, false);
        GameObject xiaoji = Obj("TestXiaoji", null, 0, -2.2f, "Default", "Runner");
        xiaoji.AddComponent<Rigidbody2D>();
        Box<BoxCollider2D>(xiaoji, 0.6f, 0.6f, false);
        xiaoji.AddComponent<XiaojiScript>().groundCheck = Obj("GroundCheck", xiaoji, 0, -0.4f).transform;
        GameObject wine = Obj("TestWine", null, 0, -1f);
        Box<BoxCollider2D>(wine, 0.5f, 0.5f, true);
        CollectItemTrigger trigger = wine.AddComponent<CollectItemTrigger>();
        trigger.ItemType = "WINE";
        trigger.setOriginalPosX(0);
        Obj("StageList", canvas).AddComponent<ScrollViewContentController>().StageButtonPrefab = Resources.Load<GameObject>("Prefabs/Editor/StageButton");
        // 显示/隐藏的面板：放道具、事件，保存与生成关卡（要参数的障碍物用 click）
        GameObject panel = Obj("Panel", canvas);
        panel.SetActive(false);
        Button(panel, "wineButton", items.AddItemVine);
        Button(panel, "knifeButton", items.AddItemKnife);
        Button(panel, "pepperButton", items.AddItemPepper);
        Button(panel, "stormButton", events.addEventStorm);
        Button(panel, "stormStopButton", events.addEventStopStorm);
        Button(panel, "eclipseButton", events.addEventEclipse);
        Button(panel, "eclipseStopButton", events.addEventEclipseStop);
        Button(panel, "saveButton", controller.SaveStage);
        Button(panel, "generateButton", generate.gennerateStage01);
        Obj("ShowPanelButton", canvas).AddComponent<Button>().gameObject.AddComponent<ShowOrHidePanel>().myPanel = panel;
        Obj("FrontPanel", canvas).AddComponent<ComeToFront>();
    }
}

/// <summary>宿主这边的开场：里外界面载入时，还没记下开场就显示序章（Prologue.Show），记下了就收起</summary>
public class Opening : MonoBehaviour
{
    public Prologue prologue;

    /// <summary>
    /// Runs once: it hides the overlay when the OPENING guide is already marked complete; otherwise
    /// the overlay stays active and Prologue.Show runs.
    /// </summary>
    void Start()
    {
        gameObject.SetActive(!PlayerData.instance.IsGuideComplete(Config.GuideType.OPENING));
        if (gameObject.activeSelf) prologue.Show();
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // Save data goes to ALIE_SAVE_DIR or to a save folder under the working directory.
        // CreateDirectory does nothing when the folder already exists, and both steps happen
        // before any scene is built.
        Application.persistentDataPath = Environment.GetEnvironmentVariable("ALIE_SAVE_DIR") ?? Path.Combine(Environment.CurrentDirectory, "save");
        Directory.CreateDirectory(Application.persistentDataPath);
        // Register runs before LoadScene so the scene names and the server address are set. The
        // first argument picks the scene, and Loadout is used when there is none.
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Loadout");
        Host.Step(2);
        Console.Write(ConsolePlayer.Show());
        ConsolePlayer.Run(Console.In, Console.Out);
    }
}
