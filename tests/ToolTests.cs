/*
 * Drives the level tools with the scene opened in edit mode and checks what they leave behind.
 * Building generation and task placement are checked to repeat for one seed, and a saved design to
 * load back to the same layout. Further tests cover the edit-mode previews, the save manager's
 * progress and coin tools, and the generic JSON file helper's round trip, deletion and unreadable
 * files. Layout turns every task child into one string of position and type, so two builds can be
 * compared as text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ToolTests : GameTest
{
    /// <summary>
    /// The level scene opened in the editor: nothing plays, the tools are called by hand.
    /// </summary>
    static Builder OpenInEditor()
    {
        // These flags make the scene behave as if opened in the editor without play mode.
        Application.isEditor = true;
        Application.isPlaying = false;
        Host.LoadScene("GameplayScene");
        return Object.FindObjectOfType<Builder>();
    }

    /// <summary>
    /// The string follows child order, so two layouts match only when the same tasks come out in
    /// the same order.
    /// </summary>
    static string Layout(Builder builder) => string.Join(";", builder.GetComponentsInChildren<TaskAction>()
        .Select(t => t.transform.position + " " + t.Type));

    [Fact]
    public void GeneratedLevelRepeatsForOneSeed()
    {
        var builder = OpenInEditor();
        var tasks = builder.GetComponent<GenerateTasks>();
        Menu(builder, "GenerateBuilding");
        // The generated building is expected to hold six direct children whose names start with
        // SM_Bld.
        Assert.Equal(6, Enumerable.Range(0, builder.transform.childCount).Count(i => builder.transform.GetChild(i).name.StartsWith("SM_Bld")));
        Menu(tasks, "SetTasks");
        string first = Layout(builder);
        var typed = builder.GetComponentsInChildren<TaskAction>().Where(t => t.Type != TaskAction.TASK_TYPE.NONE).ToList();
        // The floor index is y divided by 3 and truncated, so y = 4.5 gives floor 1. Exactly one
        // typed task must land on each of floors 0, 1 and 2.
        Assert.Equal(new[] { 0, 1, 2 }, typed.Select(t => (int)(t.transform.position.y / 3f)).OrderBy(f => f));
        // The fire task is expected to carry an instantiated fire effect child.
        Assert.NotNull(typed.Single(t => t.Type == TaskAction.TASK_TYPE.ExtinguishFire).transform.Find("FX_Fire(Clone)"));
        // No task may lie more than 3.5 units from the centre along x.
        Assert.DoesNotContain(builder.GetComponentsInChildren<TaskAction>(), t => Mathf.Abs(t.transform.position.x) > 3.5f);

        Menu(builder, "DestroyBulding");
        Assert.Equal(0, builder.transform.childCount);
        Menu(builder, "GenerateBuilding");
        Menu(tasks, "SetTasks");
        // Rebuilding with the unchanged seed must give exactly the first layout string.
        Assert.Equal(first, Layout(builder));

        // A floor without windows takes no task, and a task with no room left is not placed.
        Menu(builder, "DestroyBulding");
        Menu(builder, "GenerateBuilding");
        // Every window-tagged task on floor 1 is removed, so that floor has no window left to take
        // a task.
        foreach (var window in builder.GetComponentsInChildren<TaskAction>().Where(t => t.CompareTag("Window") && (int)(t.transform.position.y / 3f) == 1))
        {
            // DestroyImmediate is used because the scene is not playing, and deferred Destroy does
            // not run in edit mode.
            Object.DestroyImmediate(window.gameObject);
        }
        Menu(tasks, "SetTasks");
        // Floor 1 gets no task, and the floors are 0 and 2 only, so the task meant for it is not
        // moved elsewhere.
        Assert.Equal(new[] { 0, 2 }, builder.GetComponentsInChildren<TaskAction>().Where(t => t.Type != TaskAction.TASK_TYPE.NONE)
            .Select(t => (int)(t.transform.position.y / 3f)).OrderBy(f => f));
    }

    [Fact]
    public void SavedLevelDesignIsLoadedBack()
    {
        var builder = OpenInEditor();
        var design = builder.GetComponent<SaveLevelDesign>();
        Menu(builder, "GenerateBuilding");
        Menu(builder.GetComponent<GenerateTasks>(), "SetTasks");
        string generated = Layout(builder);
        Menu(design, "SaveLevelManual");
        var levels = Object.FindObjectOfType<LevelsSettings>();
        // The six building pieces are counted by matching the length of a sample piece name.
        Assert.Equal(6, levels.LevelsManual[0].building.Count(b => b.patternName.Length == "SM_Bld_Apartment_01".Length));
        // The seed is set to 99 so SaveLevel can be seen storing it into the first entry of
        // Levels.
        Build.Set(builder, "randomSeed", 99);
        Menu(design, "SaveLevel");
        Assert.Equal(99, levels.Levels[0].randomSeed);

        Menu(design, "DestroyBulding");
        Assert.Equal(0, builder.transform.childCount);
        // Loading the edited level must rebuild the same layout that was generated before saving.
        Menu(builder, "LoadEditedLevel");
        Assert.Equal(generated, Layout(builder));
        Menu(builder.GetComponent<GenerateTasks>(), "DestroyBulding");
        Assert.Equal(0, builder.transform.childCount);
    }

    [Fact]
    public void EditModeSpawnsDropsAndBorders()
    {
        OpenInEditor();
        var drop = Object.Instantiate(Resources.Load<GameObject>("Borders/DropeObject"));
        drop.GetComponent<DropeObject>().ForEditMode();
        Assert.Equal("Bucket(Clone)", drop.transform.GetChild(0).name);
        var border = Object.Instantiate(Resources.Load<GameObject>("Borders/WindowBorder"));
        border.GetComponent<WindowBorder>().ForEditMode();
        Assert.Equal(1, border.transform.childCount);
        Application.isEditor = false;
        drop.GetComponent<DropeObject>().ForEditMode();
        Assert.Equal(1, drop.transform.childCount);
    }

    [Fact]
    public void SaveToolsSetLevelCleanAndGiveMoney()
    {
        // The manager is created with setLevelSave set to 4, the value SetLevelManagment is
        // expected to apply.
        var saves = Build.Add<PlayerSavesManager>(new GameObject("Saves"), "setLevelSave", 4);
        Menu(saves, "SetLevelManagment");
        Assert.Equal(4, saves.CurrentLevel);
        Assert.Equal(1, saves.OpenedLevels[4]);
        Menu(saves, "GiveMoney");
        Menu(saves, "GiveMoney");
        // Two calls starting from zero coins give 2000, so each call is expected to add 1000.
        Assert.Equal(2000, saves.PlayerCoins);
        Menu(saves, "CleanSavesManagment");
        Assert.Equal(0, saves.PlayerCoins);
        Assert.Equal(0, saves.CurrentLevel);
    }

    [Fact]
    public void FileToolSavesLoadsAndDeletes()
    {
        // A fresh temporary directory keeps each file test from seeing another's files.
        string dir = Directory.CreateTempSubdirectory().FullName;
        var file = new FileTool<Localization.DataLanguage>(dir, "english");
        var data = new Localization.DataLanguage();
        data.Init("English", new[] { new Localization.TranslatableText { id = "play", translatabaleText = "Play" } });
        file.Save(data);
        var loaded = file.Load();
        Assert.Equal("English", loaded.language);
        Assert.Equal("Play", loaded.FindText("play"));
        file.DeleteFile();
        // With no extension given, the file is expected to be the name plus .json.
        Assert.False(File.Exists(Path.Combine(dir, "english.json")));
        // Load is expected to return null once the file is gone.
        Assert.Null(file.Load());
    }

    [Fact]
    public void FileToolGivesDefaultForBadJson()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "broken.txt"), "{ not json");
        // Content that does not parse as JSON is expected to load as null, here with a custom
        // extension.
        Assert.Null(new FileTool<Localization.DataLanguage>(dir, "broken", ".txt").Load());
    }
}
