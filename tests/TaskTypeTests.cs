/*
 * Checks, for every value of the task-type enum, whether one task of that type at the first window
 * is completed and scored after four seconds of play. A helper rebuilds the gameplay scene from
 * scratch for each type. It rewrites the first manual level so it holds only that task, lets one
 * frame pass, moves the object named Mechanism to the origin and runs the clock. The test then
 * compares the outcome against two fixed lists.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TaskAction.TASK_TYPE;
using Object = UnityEngine.Object;

public class TaskTypeTests : GameTest
{
    /// <summary>
    /// The level with one task of the given type at the first window, the player held there.
    /// </summary>
    static TaskAction PlayTaskAtFirstWindow(TaskAction.TASK_TYPE type, float seconds)
    {
        // Resetting the host on every call keeps scene and score state from one type leaking into
        // the next.
        Host.Reset();
        Debug.Output = System.IO.TextWriter.Null;
        Scenes.Register();
        Load("MainMenueScene");
        Host.LoadScene("GameplayScene");
        var manual = Find<LevelsSettings>().LevelsManual;
        var level = manual[0];
        // The first manual level's task list is replaced with a single pattern at slot (0, 0), so
        // only that task exists.
        level.actionObjects = new[] { new LevelsSettings.PatternAction { typeAction = type, patternPos = Gameplay.SlotPosition(0, 0) } }.ToList();
        manual[0] = level;
        Host.Frame();
        // First throws if no task sits exactly at slot (0, 0).
        var task = Object.FindObjectsOfType<TaskAction>().First(t => t.transform.position == Gameplay.SlotPosition(0, 0));
        GameObject.Find("Mechanism").transform.position = new Vector3(0f, 0f, 0f);
        Host.Run(seconds);
        return task;
    }

    [Fact]
    public void EveryTaskTypeIsSetUpAndTheWindowTasksComplete()
    {
        var completing = new[]
        {
            WashWindow, BeatMan, ExtinguishFire, ExtinguishFume, SaveFromFire, SaveFromFume, SaveFromFalling, ReplaceGlass,
            SaveSuicide, DropeObjects, TaskAction.TASK_TYPE.BalloonExplosion, ClosePipe, SaveCat, FixAntenna, Fight
        };
        // BeatMan and DropeObjects are expected to complete yet leave LevelScore at zero.
        var scoring = completing.Except(new[] { BeatMan, DropeObjects });
        foreach (TaskAction.TASK_TYPE type in Enum.GetValues(typeof(TaskAction.TASK_TYPE)))
        {
            var task = PlayTaskAtFirstWindow(type, 4f);
            // A destroyed Unity object compares equal to null, so a null task means it completed.
            // For example, WashWindow must come back null, and a type outside the list must still
            // exist.
            Assert.True(completing.Contains(type) == (task == null), type + " completed: " + (task == null));
            Assert.True(scoring.Contains(type) == (Find<PlayerLevelScore>().LevelScore > 0), type + " scored");
        }
    }
}
