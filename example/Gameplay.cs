using System;
using System.Linq;
using UnityEngine;
using static Build;
using static TaskAction.TASK_TYPE;

/// <summary>
/// "GameplayScene": the level with its building and tasks, the cradle, the HUD and the panels, as
/// the level designer set them, and the building prefabs.
/// </summary>
public static class Gameplay
{
    public const float FloorHeight = 3f;

    /// <summary>
    /// Each building prefab is one floor; its action objects stand this high above its origin
    /// and this far in front of it.
    /// </summary>
    public static readonly Vector3[] Slots = { new Vector3(0f, 4.5f, -1f), new Vector3(-1.2f, 4.5f, -1f), new Vector3(1.5f, 4.5f, -1f) };

    static readonly string[] slotNames = { "ActionObjectCenter", "ActionObjectLeft", "ActionObjectExternal" };

    public static readonly Vector3 BuildingOffset = new Vector3(0f, -3f, 0.75f);

    /// <summary>
    /// World position of an action slot on a floor.
    /// </summary>
    public static Vector3 SlotPosition(int floor, int slot) => BuildingOffset + new Vector3(0f, floor * FloorHeight, 0f) + Slots[slot];

    static LevelsSettings.PatternAction Task(TaskAction.TASK_TYPE type, int floor, int slot)
    {
        return new LevelsSettings.PatternAction
        {
            typeAction = type, patternPos = SlotPosition(floor, slot),
            parentPosition = BuildingOffset + new Vector3(0f, floor * FloorHeight, 0f)
        };
    }

    static LevelsSettings.LevelDataStructManual Manual(int floors, TaskAction.TASK_TYPE[] goals, params LevelsSettings.PatternAction[] tasks)
    {
        return new LevelsSettings.LevelDataStructManual
        {
            floors = floors,
            building = Enumerable.Range(0, floors).Select(i => new LevelsSettings.PatternBuilding
            {
                patternName = "SM_Bld_Apartment_0" + (i % 3 + 1),
                patternPos = BuildingOffset + new Vector3(0f, i * FloorHeight, 0f)
            }).ToList(),
            actionObjects = tasks.ToList(),
            finalLevelConditions = goals.ToList(),
            finalLevelConditionsCount = goals.Select(g => 1).ToList()
        };
    }

    static LevelsSettings.LevelDataStruct Generated(int seed, int floors, TaskAction.TASK_TYPE[] goals)
    {
        return new LevelsSettings.LevelDataStruct
        {
            randomSeed = seed, floors = floors, porch = 2, patternCount = floors, tasksOnFloor = 1,
            objectType = goals.ToList(), objectCount = goals.Select(g => 1).ToList(),
            finalLevelConditions = goals.ToList(), finalLevelConditionsCount = goals.Select(g => 1).ToList()
        };
    }

    public static readonly TaskAction.TASK_TYPE[] FirstGoals = { WashWindow, SaveFromFire, ExtinguishFire };
    public static readonly TaskAction.TASK_TYPE[] LastGoals = { WashWindow };

    public static LevelsSettings.LevelDataStructManual[] ManualLevels() => new[]
    {
        Manual(3, FirstGoals, Task(WashWindow, 0, 0), Task(StaticUFO, 0, 2), Task(SaveFromFire, 1, 0), Task(ExtinguishFire, 2, 0)),
        Manual(2, LastGoals, Task(WashWindow, 1, 0)),
    };

    static GameObject[] buildings;

    public static void RegisterPrefabs()
    {
        buildings = Enumerable.Range(1, 3).Select(i => Host.MakeAsset(() => Building("SM_Bld_Apartment_0" + i))).ToArray();
    }

    static GameObject Building(string name)
    {
        var root = Obj(name);
        Add<MeshRenderer>(root);
        for (int i = 0; i < Slots.Length; i++)
        {
            var slot = Obj(slotNames[i], root.transform, Slots[i].x, Slots[i].y, Slots[i].z);
            slot.tag = i == 2 ? "External" : "Window";
            Add<AudioSource>(slot);
            Add<ActionObjectAudio>(slot);
            Add<TaskAction>(slot, "type", NONE);
            Image("Progress", slot.transform).enabled = false;
        }
        return root;
    }

    public static void Scene()
    {
        var camera = Obj("Main Camera", null, 0f, 0f, -10f);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        var cameraController = camera.AddComponent(Type.GetType("CameraController, Game"));
        Set(cameraController, "deltaPos", 1f);
        Set(cameraController, "smooth", 0.1f);
        Set(cameraController, "speed", 0.1f);
        Set(cameraController, "showLevelTime", 2f);
        var dirt = Image("Dirt", camera.transform);
        dirt.color = new Color(1f, 1f, 1f, 0f);
        Add<FadeDirt>(dirt.gameObject);
        Add<Light>(Obj("Directional Light"), "intensity", 1.5f);
        var hud = Obj("HUD").transform;
        Slider("Slider", hud, 100f);
        Label("LevelScore", hud, "0");
        Add<PlayerSavesManager>(Obj("Saves"));

        var level = Obj("Level");
        Add<LevelsSettings>(level,
            "levels", new[] { Generated(7, 3, FirstGoals), Generated(11, 2, LastGoals) },
            "levelsManual", ManualLevels());
        var merits = Enum.GetValues(typeof(TaskAction.TASK_TYPE)).Cast<TaskAction.TASK_TYPE>()
            .Select(t => new TaskMeritData.TaskMerit { typeMerit = t, rewardSize = t == SaveFromFire ? 30 : 10, taskTime = t == SaveFromFire ? 3 : 2 })
            .ToArray();
        Add<TaskMeritData>(level, "tasksMerit", merits);
        var building = Obj("Building", level.transform);
        Add<Builder>(building, "basisList", buildings, "exitObect", Host.MakeAsset(Exit), "sizeBasis", new Vector2(4f, FloorHeight),
            "floors", 3, "porch", 2, "patternCount", 3, "randomSeed", 7);
        Add<GenerateTasks>(building, "borderLimit", 3.5f, "tasksOnFloor", 1, "taskType", FirstGoals, "tasksCount", new[] { 1, 1, 1 },
            "finalLevelConditions", FirstGoals, "finalLevelConditionsCount", new[] { 1, 1, 1 });
        Add<SaveLevelDesign>(building);
        var background = Obj("AudioBackground");
        Add<AudioSource>(background);
        Add<AudioBackground>(background, "audioClips", new[] { Named<AudioClip>("Theme1"), Named<AudioClip>("Theme2"), Named<AudioClip>("Theme3") });

        var canvas = Obj("Canvas").transform;
        var singleStick = Panel("SingleStick", canvas, false);
        var dualStick = Panel("DualStick", canvas, false);

        var mechanism = Obj("Mechanism", null, 0f, -3f, 0f);
        var cradle = Obj("Cradle", mechanism.transform);
        Add<CradleController>(cradle, "minCradlePosition", -3.5f, "moveFrameSize", new Vector3(1f, 0.5f, 0f));
        var settings = new SettingsCradleController.ControllerSettings
        {
            singleControll = true, speedMax = 1.5f, maxAngle = 10f, rotateSpeed = 0.8f, horisontalSpeed = 0.9f, up = 0.1f, down = -0.1f
        };
        var dual = settings;
        dual.singleControll = false;
        Add<SettingsCradleController>(cradle, "controlles", new[] { settings, dual }, "singleStickControll", singleStick, "dualStickContrll", dualStick);
        Add<LoadPlayerData>(cradle);
        Add<AudioSource>(cradle);
        Add<CradleAudio>(cradle);
        Menus.ShopData(cradle.transform);
        Obj("StartLineLeft", cradle.transform, -1f, 0.2f, 0f);
        Obj("StartLineRight", cradle.transform, 1f, 0.2f, 0f);
        var ropes = Obj("Ropes", cradle.transform);
        Add<CradleRopes>(ropes, "ropeLeftEnd", Rope("RopeLeft", ropes.transform, -1f), "ropeRightEnd", Rope("RopeRight", ropes.transform, 1f));
        foreach (var side in new[] { -1, 1 })
        {
            var border = Obj(side < 0 ? "BorderLeft" : "BorderRight", mechanism.transform, side * 1.5f, 1f, 0f);
            Add<BoxCollider>(border, "isTrigger", true, "size", new Vector3(0.6f, 4f, 4f));
            Add<TrigerBorder>(border, "borderImage", Panel(border.name + "Panel", canvas));
        }

        Add<TaskAdjusterUI>(Obj("TasksPanel", canvas), "taskBlank", Host.MakeAsset(TaskBlank),
            "taskSprits", Enum.GetNames(typeof(TaskAction.TASK_TYPE)).Select(n => Named<Sprite>(n)).ToArray());
        var capacity = Obj("CapacityPanel", canvas);
        Add<CradleCapcityUI>(capacity,
            "ImagesCradleCapacity", new[] { Named<Sprite>("Capacity2"), Named<Sprite>("Capacity3"), Named<Sprite>("Capacity4") },
            "ImagesCradleLosePeople", new[] { Named<Sprite>("Lost2"), Named<Sprite>("Lost3"), Named<Sprite>("Lost4") },
            "saveHuman", Image("SavedImage", capacity.transform), "lostHuman", Image("LostImage", capacity.transform),
            "background", Image("CapacityBackground", capacity.transform),
            "saveHumanSl", Slider("SavedSlider", capacity.transform, 1f), "lostHumanSl", Slider("LostSlider", capacity.transform, 1f));

        var lost = Add<LostGame>(Obj("LostGame", canvas));
        var lossPanel = Panel("LossPanel", lost.transform, false);
        Set(lost, "panelLoss", lossPanel);
        Set(lost, "scoreText", Label("LossScore", lossPanel.transform, "0"));
        Set(lost, "adsContinueButton", Button("ContinueAd", lossPanel.transform));
        Set(lost, "descriptionButton", Label("ContinueAdText", lossPanel.transform, "Watch an ad to continue"));
        Button("Replay", lossPanel.transform, lost.ReplayLevel);

        var win = Add<WinLevel>(Obj("WinLevel", canvas), "bonusMultiplayer", 2);
        var winPanel = Panel("WinPanel", win.transform, false);
        Set(win, "panelWin", winPanel);
        Set(win, "scoreText", Label("WinScore", winPanel.transform, "0"));
        Set(win, "debugText", Label("AdsDebug", winPanel.transform, ""));
        Set(win, "ads2xCoinsButton", Button("DoubleCoins", winPanel.transform));
        Button("Exit", winPanel.transform, win.SaveResultAndExit);
        Label("GameIsWinText", Obj("GameIsWin", canvas).transform, "Every level is passed!");

        var sos = Button("SOS", canvas);
        Add<SOSButton>(sos.gameObject, "coolDown", 5f, "hideImage", Image("SOSCooldown", sos.transform), "singleStick", singleStick, "dualStick", dualStick);
        Add<Hint_FirstTask>(Obj("HintFirstTask", canvas), "hintPanels", Enumerable.Range(0, 3).Select(i => Hint("HintPanel" + i, canvas)).ToArray());
        Add<Hint_CadleCapacity>(Obj("HintCapacity", canvas), "hintPanels", new[] { Hint("CapacityHintPanel", canvas) });
        Add<AlnotixAds>(Obj("Ads"));
    }

    static GameObject Hint(string name, Transform canvas)
    {
        var panel = Panel(name, canvas, false);
        Label(name.Replace("Panel", "Text"), panel.transform, name);
        return panel;
    }

    static GameObject Rope(string name, Transform parent, float x)
    {
        var rope = Obj(name, parent, x, 0f, 0f);
        Add<LineRenderer>(rope);
        return rope;
    }

    static GameObject Exit()
    {
        var exit = Obj("Exit");
        exit.tag = "Finish";
        Add<BoxCollider>(exit, "isTrigger", true, "size", new Vector3(3f, 1f, 3f));
        return exit;
    }

    static GameObject TaskBlank()
    {
        var blank = Obj("Task");
        Image("Icon", blank.transform);
        Label("Count", blank.transform, "");
        return blank;
    }
}
