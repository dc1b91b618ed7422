/*
 * Checks the gameplay level: the building and task slots the builder lays out, how saved
 * character, cradle and control choices shape the scene, and how the cradle moves and completes
 * window tasks. Each test loads scenes through the GameTest helpers, then drives the sticks and
 * the host clock. Objects are found by name or by slot position. Saved values are written through
 * PlayerSavesManager after the main menu loads and before the gameplay scene loads, so the level
 * reads them as it starts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Returns null when no task sits at the position. Unity's Vector3 == allows a small tolerance.
    /// </summary>
    static TaskAction TaskAt(Vector3 position) => Object.FindObjectsOfType<TaskAction>().FirstOrDefault(t => t.transform.position == position);

    [Fact]
    public void BuilderBuildsTheLayoutAndTasksGetTheirTypes()
    {
        StartLevel();
        var building = GameObject.Find("Building").transform;
        // Keeps only the children named like apartment floors, in child order.
        var floors = Enumerable.Range(0, building.childCount).Select(building.GetChild).Where(t => t.name.StartsWith("SM_Bld_Apartment_0")).ToList();
        Assert.Equal(new[] { "SM_Bld_Apartment_01(Clone)", "SM_Bld_Apartment_02(Clone)", "SM_Bld_Apartment_03(Clone)" }, floors.Select(f => f.name));
        // The third floor found sits 6 units above BuildingOffset.
        Assert.True(floors[2].position == Gameplay.BuildingOffset + new Vector3(0f, 6f, 0f));
        Assert.StartsWith("mat_", floors[0].GetComponent<Renderer>().sharedMaterial.name);
        Assert.Contains(Enumerable.Range(0, building.childCount), i => building.GetChild(i).name.StartsWith("roof_"));
        // The finish marker's height (10.2) and the cradle's upper limit (10.5) are compared to
        // three decimal places.
        Assert.Equal(10.2f, GameObject.FindGameObjectWithTag("Finish").transform.position.y, 3);
        Assert.Equal(10.5f, Field<float>(Find<CradleController>(), "maxCradlePosition"), 3);

        // SlotPosition(0, 0) holds the wash task and SlotPosition(0, 2) a static UFO, while
        // SlotPosition(1, 1) is left with type NONE.
        var wash = TaskAt(Gameplay.SlotPosition(0, 0));
        Assert.Equal(TaskAction.TASK_TYPE.WashWindow, wash.Type);
        Assert.Equal(TaskAction.TASK_TYPE.StaticUFO, TaskAt(Gameplay.SlotPosition(0, 2)).Type);
        Assert.Equal(TaskAction.TASK_TYPE.NONE, TaskAt(Gameplay.SlotPosition(1, 1)).Type);
        Assert.Equal("TaskComplete1", Field<AudioClip>(wash.GetComponent<ActionObjectAudio>(), "audioComplete").name);
        // The static UFO task has no AudioSource, only a MainUFO child.
        Assert.Null(TaskAt(Gameplay.SlotPosition(0, 2)).GetComponent<AudioSource>());
        Assert.NotNull(TaskAt(Gameplay.SlotPosition(0, 2)).transform.Find("MainUFO(Clone)"));
    }

    [Fact]
    public void SavedCharacterAndCradleAreLoadedWithTheirData()
    {
        Load("MainMenueScene");
        // The choices are saved after the menu has loaded and before gameplay, so the level is
        // built with character 1 and cradle 1.
        var saves = new PlayerSavesManager();
        saves.TypeCharacter = 1;
        saves.TypeCradle = 1;
        Load("GameplayScene");
        var player = Player;
        Assert.Equal("Character_Tourist(Clone)", player.name);
        Assert.Equal("Cradle", player.transform.parent.name);
        Assert.NotNull(player.GetComponent<PlayerLevelScore>());
        // Character 1 brings 150 health. The HUD slider takes 150 as its maximum only after one
        // more frame.
        Assert.Equal(150f, player.GetComponent<PlayerHealth>().CurrentHealth);
        Host.Frame();
        Assert.Equal(150f, GameObject.Find("HUD/Slider").GetComponent<Slider>().maxValue);
        Assert.NotNull(GameObject.Find("Cradle").transform.Find("Cradle_02(Clone)"));
        // Cradle 1 holds 3, and the SavedSlider maximum matches that capacity.
        Assert.Equal(3, Find<CradleData>().MaxCradleCapacity);
        Assert.Equal(3f, GameObject.Find("SavedSlider").GetComponent<Slider>().maxValue);
        // The left rope's second point is set to the StartLineLeft position.
        Assert.True(GameObject.Find("RopeLeft").GetComponent<LineRenderer>().positions[1] == GameObject.Find("StartLineLeft").transform.position);

        var counters = GameObject.Find("TasksPanel").GetComponentsInChildren<Text>();
        // There is one counter and one icon per task type, in the order wash, save from fire and
        // extinguish fire, and each type needs one task.
        Assert.Equal(new[] { "0/1", "0/1", "0/1" }, counters.Select(t => t.text));
        var icons = GameObject.Find("TasksPanel").GetComponentsInChildren<Image>().Select(i => i.sprite.name);
        Assert.Equal(new[] { "WashWindow", "SaveFromFire", "ExtinguishFire" }, icons);

        var camera = GameObject.Find("Main Camera").transform;
        Host.Run(1f);
        // The camera first looks at the point (0, 5, 0). The check compares unit vectors within
        // 0.01.
        Assert.True(Vector3.Distance((new Vector3(0f, 5f, 0f) - camera.position).normalized, camera.forward) < 0.01f);
        Host.Run(3f);
        // Four seconds in, the camera has dropped below -2 and turned to face the player, within a
        // looser 0.05.
        Assert.True(camera.position.y < -2f);
        Assert.True(Vector3.Distance((Player.transform.position - camera.position).normalized, camera.forward) < 0.05f);
    }

    [Fact]
    public void SingleStickMovesTiltsAndAnimatesTheCradle()
    {
        StartLevel();
        Assert.True(Shown("SingleStick"));
        Assert.False(Shown("DualStick"));
        var mechanism = GameObject.Find("Mechanism").transform;
        var cradle = GameObject.Find("Cradle");
        // The mechanism is pushed one unit in z to show that the cradle's local z stays 0.
        mechanism.position += new Vector3(0f, 0f, 1f);
        Stick(1f);
        Stick(0.5f, "HorizontalLeft");
        // With the stick up and half right, after 1 s the mechanism is at -1.5. In the dual test
        // one stick alone leaves it at -3. The cradle has slid past x 0.4 and tilted 2.5 degrees,
        // which reads as 357.5.
        Host.Run(1f);
        Assert.Equal(-1.5f, mechanism.position.y, 1);
        Assert.Equal(0f, cradle.transform.localPosition.z);
        Assert.True(cradle.GetComponent<AudioSource>().isPlaying);
        Assert.True(cradle.transform.localPosition.x > 0.4f);
        Assert.Equal(360f - 2.5f, cradle.transform.eulerAngles.z, 1);
        Assert.Equal(2.5f, Player.GetComponent<Animator>().GetFloat("Speed"), 1);
        // While moving, the second particle system's start speed is 8.
        Assert.Equal(8f, cradle.GetComponentsInChildren<ParticleSystem>()[1].startSpeed, 3);
        Assert.NotEqual(0f, GameObject.Find("PropellerLeft").transform.localEulerAngles.z);
        // Releasing the stick stops the motor sound within 0.2 s.
        Stick(0f);
        Host.Run(0.2f);
        Assert.False(cradle.GetComponent<AudioSource>().isPlaying);
        // Held down for 3 s, the cradle ends between -3.5 and -3.6, and the sound stays off while
        // it moves down.
        Stick(-1f);
        Host.Run(3f);
        Assert.True(cradle.transform.position.y < -3.5f && cradle.transform.position.y > -3.6f);
        Assert.False(cradle.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void DualControlNeedsBothSticks()
    {
        Load("MainMenueScene");
        new PlayerSavesManager().PlayerControll = "Dual";
        Load("GameplayScene");
        Assert.True(Shown("DualStick"));
        Assert.False(Shown("SingleStick"));
        var mechanism = GameObject.Find("Mechanism").transform;
        // With only the left stick up the mechanism stays at -3. With both sticks up it reaches
        // -1.5 in a second.
        Stick(1f);
        Host.Run(1f);
        Assert.Equal(-3f, mechanism.position.y, 3);
        Stick(1f, "VerticalRight");
        Host.Run(1f);
        Assert.Equal(-1.5f, mechanism.position.y, 1);
        var audio = GameObject.Find("Cradle").GetComponent<AudioSource>();
        Assert.True(audio.isPlaying);
        // Sticks pushed apart tilt the cradle without moving it.
        Stick(-1f, "VerticalRight");
        Host.Run(0.2f);
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void HoldingStillAtAWindowCompletesItsTask()
    {
        StartLevel();
        var wash = TaskAt(Gameplay.SlotPosition(0, 0));
        var audio = wash.GetComponent<AudioSource>();
        var slot = wash.transform;
        Assert.NotNull(slot.Find("SM_Bld_Apartment_01_WindowDirt01(Clone)"));
        Lift(2f);
        // Steps frames until the destroyed task compares equal to null. The cap of 150 frames
        // makes a task that never finishes fail the assert instead of looping forever.
        for (int i = 0; i < 150 && wash != null; i++)
        {
            Host.Frame();
        }
        Assert.True(wash == null);
        Host.Frame();
        // One frame later the dirty window model has been swapped for the clean one.
        Assert.Null(slot.Find("SM_Bld_Apartment_01_WindowDirt01(Clone)"));
        Assert.NotNull(slot.Find("SM_Bld_Apartment_01_Window02(Clone)"));
        Assert.Equal(10, Find<PlayerLevelScore>().LevelScore);
        // The score is 10 at once, but its label only shows 10 after a further second.
        Assert.NotEqual("10", TextOf("LevelScore"));
        Host.Run(1f);
        Assert.Equal("10", TextOf("LevelScore"));
        var counter = GameObject.Find("TasksPanel").GetComponentsInChildren<Text>()[0];
        Assert.Equal("1/1", counter.text);
        // The wash counter turns to 1/1 in green, the slot's audio plays the completion clip and
        // the first hint panel appears.
        Assert.Equal(Color.green, counter.color);
        Assert.Equal("TaskComplete1", audio.clip.name);
        Assert.True(audio.isPlaying);
        Assert.True(Shown("HintPanel1"));

        // The hint is hidden by hand. Another 2 s lift and a 4 s wait bring the score to 40, and
        // the hint does not come back.
        GameObject.Find("HintPanel1").SetActive(false);
        Lift(2f);
        Host.Run(4f);
        Assert.Equal(40, Find<PlayerLevelScore>().LevelScore);
        Assert.False(Shown("HintPanel1"));
    }

    [Fact]
    public void LeavingATaskEarlyResetsItsProgress()
    {
        StartLevel();
        var wash = TaskAt(Gameplay.SlotPosition(0, 0));
        Lift(2f);
        Host.Run(0.3f);
        var bar = wash.GetComponentInChildren<Image>();
        // 0.3 s after the lift, the progress bar is shown and already past 0.4.
        Assert.True(bar.enabled && bar.fillAmount > 0.4f);
        // Moving down hides the bar, resets the private currentTime to 0 and awards no score.
        Stick(-1f);
        Host.Run(1f);
        Assert.False(bar.enabled);
        Assert.Equal(0f, Field<float>(wash, "currentTime"));
        Assert.Equal(0, Find<PlayerLevelScore>().LevelScore);
    }
}
