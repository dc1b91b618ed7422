/*
 * Checks the level's decoration scripts in a started level. It checks the background theme chosen
 * per level, also under a German culture, and a billboard light that flickers until its flag is
 * cleared. It also checks room tinting, a pendulum line, a cable's turn and move, a basis material
 * on a whole tree, an FPS counter and where a tube sits beside a slot. Scripts are attached with
 * Build.Add, given field names with their values, and time passes through Host.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class DecorTests : GameTest
{
    [Fact]
    public void BackgroundMusicFollowsTheLevel()
    {
        StartLevel();
        var audio = GameObject.Find("AudioBackground").GetComponent<AudioSource>();
        Assert.Equal("Theme3", audio.clip.name);
        Assert.True(audio.isPlaying);
        Assert.Null(audio.GetComponent<PlayerSavesManager>());
        StartLevel(1);
        Assert.Equal("Theme1", GameObject.Find("AudioBackground").GetComponent<AudioSource>().clip.name);
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so the theme must come out the same when
        // culture-sensitive formatting or parsing changes; the finally puts the culture back so
        // later tests in the process are unaffected.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            StartLevel(1);
            Assert.Equal("Theme1", GameObject.Find("AudioBackground").GetComponent<AudioSource>().clip.name);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void BillboardFlickersUntilItsAdsAreFixed()
    {
        StartLevel();
        var billboard = Object.Instantiate(Resources.Load<GameObject>("Props/SM_Prop_Billboard_01"));
        var light = billboard.GetComponentInChildren<Light>();
        // Half a second first so the flicker is under way; then five samples 0.02 s apart must
        // show more than one distinct intensity.
        Host.Run(0.5f);
        var seen = Enumerable.Range(0, 5).Select(i => { Host.Run(0.02f); return light.intensity; }).Distinct().Count();
        Assert.True(seen > 1);
        // With Flick cleared, the light is expected to settle at exactly 1 within 0.1 s.
        billboard.GetComponent<BilboardLight>().Flick = false;
        Host.Run(0.1f);
        Assert.Equal(1f, light.intensity);
    }

    [Fact]
    public void DecorScriptsDoTheirPart()
    {
        StartLevel();
        var room = new GameObject("Room");
        // Each part carries a MeshRenderer so RoomColor has a material to tint away from white.
        var parts = new[] { "Walls", "Plint", "Floor" }.Select(n => { var go = new GameObject(n); go.AddComponent<MeshRenderer>(); return go; }).ToArray();
        Build.Add<RoomColor>(room, "walls", parts[0], "plint", parts[1], "floor", parts[2]);

        var pendulum = new GameObject("Pendulum");
        pendulum.AddComponent<LineRenderer>();
        var rope = new[] { new GameObject("Top").transform, new GameObject("Bob").transform };
        // The bob sits at (1, -2, 0), and the line's second point is expected to land exactly
        // there.
        rope[1].position = new Vector3(1f, -2f, 0f);
        Build.Add<Pendulum>(pendulum, "ropeElemets", rope);

        var cable = new GameObject("Cable");
        cable.transform.position = new Vector3(-2f, 0f, 0f);
        cable.AddComponent<RotateCable>();

        var basis = new GameObject("Basis");
        basis.AddComponent<MeshRenderer>();
        // The porch is a child of the basis, so GetComponentsInChildren later yields both
        // renderers and both must share the given material.
        new GameObject("Porch").AddComponent<MeshRenderer>().transform.SetParent(basis.transform);
        var mat = new Material { name = "mat_3" };
        basis.AddComponent<BuildBasis>().BasisMaterial(mat);

        var fps = Build.Add<FPSmetr>(new GameObject("FPS"), "fpsText", new GameObject("FpsText").AddComponent<Text>());
        Host.Run(0.1f);

        Assert.NotEqual(Color.white, parts[0].GetComponent<Renderer>().material.color);
        Assert.True(pendulum.GetComponent<LineRenderer>().positions[1] == new Vector3(1f, -2f, 0f));
        // The cable is expected to face Euler (270, 270, 90) within 0.01 and to move from x -2 to
        // x 2.
        Assert.True(Vector3.Distance(Quaternion.Euler(270f, 270f, 90f) * Vector3.up, cable.transform.up) < 0.01f);
        Assert.Equal(2f, cable.transform.position.x);
        Assert.All(basis.GetComponentsInChildren<Renderer>(), r => Assert.Same(mat, r.sharedMaterial));
        Host.Run(2f);
        // After two more seconds the counter text must parse as an integer between 50 and 51.
        Assert.InRange(int.Parse(Field<Text>(fps, "fpsText").text), 50, 51);
    }

    [Fact]
    public void PipeTurnsToItsSideOfTheBuilding()
    {
        StartLevel();
        // The tube is parented to the TaskAction standing at slot (0, 1); PutObject must give it a
        // negative z scale, mirroring it, while at slot (0, 2) it must sit at local x -0.3
        // instead.
        var left = Object.Instantiate(Resources.Load<GameObject>("Borders/Tube"), Object.FindObjectsOfType<TaskAction>()
            .First(t => t.transform.position == Gameplay.SlotPosition(0, 1)).transform);
        left.GetComponent<Tube>().PutObject();
        Assert.True(left.transform.localScale == new Vector3(0.1f, 0.1f, -0.1f));
        var right = Object.Instantiate(Resources.Load<GameObject>("Borders/Tube"), Object.FindObjectsOfType<TaskAction>()
            .First(t => t.transform.position == Gameplay.SlotPosition(0, 2)).transform);
        right.GetComponent<Tube>().PutObject();
        Assert.Equal(-0.3f, right.transform.localPosition.x, 3);
    }
}
