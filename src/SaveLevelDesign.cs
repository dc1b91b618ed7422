/*
 * Captures the level built under this object as LevelsSettings data, from the component's context
 * menu in the Unity inspector. SaveLevel stores the generator parameters read from Builder and
 * GenerateTasks. SaveLevelManual instead records each placed building piece and action object
 * found in the child hierarchy. Both hand their result to the LevelsSettings on this object or an
 * ancestor, keyed by the Builder's LevelNumber, and DestroyBulding clears the children.
 */
using System.Collections.Generic;
using UnityEngine;

public class SaveLevelDesign : MonoBehaviour {

    [ContextMenu("SaveLevel")]
    public void SaveLevel() {
        // Builder and GenerateTasks must sit on this same object and LevelsSettings on it or an
        // ancestor, otherwise the reads below hit a null reference.
        var b = GetComponent<Builder>();
        var g = GetComponent<GenerateTasks>();
        var data = new LevelsSettings.LevelDataStruct();
        var levels = GetComponentInParent<LevelsSettings>();

        data.randomSeed = b.RandomSeed;
        data.floors = b.Floors;
        data.porch = b.Porch;
        data.patternCount = b.PatternCount;
        data.objectType = g.TaskType;
        data.objectCount = g.TasksCount;
        data.finalLevelConditions = g.FinalLevelConditions;
        data.finalLevelConditionsCount = g.FinalLevelConditionsCount;
        data.tasksOnFloor = g.TasksOnFloor;

        levels.SaveLevel(data, b.LevelNumber);
    }

    [ContextMenu("SaveLevelManual")]
    public void SaveLevelManual() {
        var levels = GetComponentInParent<LevelsSettings>();
        var data = new LevelsSettings.LevelDataStructManual();
        var building = new List<LevelsSettings.PatternBuilding>();
        var action = new List<LevelsSettings.PatternAction>();
        // This holds this object and its active descendants in hierarchy order, so both saved
        // lists follow that order.
        var objects = GetComponentsInChildren<Transform>();
        var b = GetComponent<Builder>();
        var g = GetComponent<GenerateTasks>();

        for(int i = 0; i < objects.Length; i++) {
            string itemName = objects[i].name;
            // Names are matched by substring and the building test runs first, so a name holding
            // both markers is saved as a building. The "(Clone)" suffix given to instantiated
            // copies is removed from the stored name.
            if(itemName.Contains("SM_Bld_Apartment_0")) {
                var pb = new LevelsSettings.PatternBuilding();
                pb.patternName = itemName.Replace("(Clone)", string.Empty);
                pb.patternPos = objects[i].transform.position;
                pb.patternRot = objects[i].transform.eulerAngles;
                building.Add(pb);
            }
            else if(itemName.Contains("ActionObject")) {
                var pa = new LevelsSettings.PatternAction();
                // An action object needs a TaskAction component and a parent, and its parent's
                // world position is stored alongside its own world position and Euler rotation.
                pa.typeAction = objects[i].GetComponent<TaskAction>().Type;
                pa.parentPosition = objects[i].parent.transform.position;
                pa.patternPos = objects[i].transform.position;
                pa.patternRot = objects[i].transform.eulerAngles;
                action.Add(pa);
            }

        }
        data.floors = b.Floors;
        data.building = building;
        data.actionObjects = action;
        data.finalLevelConditions = g.FinalLevelConditions;
        data.finalLevelConditionsCount = g.FinalLevelConditionsCount;

        levels.SaveLevelManual(data, b.LevelNumber);
    }


    [ContextMenu("DestroyBulding")]
    public void DestroyBulding() {
        // Walks children backwards, since removing one shifts the indices of the rest.
        for(int i = transform.childCount - 1; i >= 0; i--) {
            // DestroyImmediate is used because Destroy is not allowed outside play mode, where the
            // context menu also runs.
            DestroyImmediate(transform.GetChild(i).gameObject);
        }

    }
}
