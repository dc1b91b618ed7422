/*
 * Holds per-level data in two lists, one for randomly generated levels and one for hand-placed
 * ones, and lets callers read them or replace an entry by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelsSettings : MonoBehaviour
{
    [SerializeField]
    private List<LevelDataStruct> levels;
    [SerializeField]
    private List<LevelDataStructManual> levelsManual;

    [System.Serializable]
    public struct LevelDataStruct
    {
        public int randomSeed;
        public int floors;
        public int porch;
        public int patternCount;
        public int tasksOnFloor;
        /// <summary>
        /// objectType and objectCount are parallel: objectCount[i] is how many actions get
        /// objectType[i]. The final-condition lists pair up the same way.
        /// </summary>
        public List<TaskAction.TASK_TYPE> objectType;
        public List<int> objectCount;
        public List<TaskAction.TASK_TYPE> finalLevelConditions;
        public List<int> finalLevelConditionsCount;
    }
    [System.Serializable]
    public struct LevelDataStructManual
    {
        public int floors;
        public List<PatternBuilding> building;
        public List<PatternAction> actionObjects;
        public List<TaskAction.TASK_TYPE> finalLevelConditions;
        public List<int> finalLevelConditionsCount;
    }
    [System.Serializable]
    public struct PatternAction
    {
        public TaskAction.TASK_TYPE typeAction;
        /// <summary>
        /// Must equal the action object's world position for the manual pass in GenerateTasks to
        /// give it typeAction.
        /// </summary>
        public Vector3 patternPos;
        public Vector3 patternRot;
        public Vector3 parentPosition;
    }
    [System.Serializable]
    public struct PatternBuilding
    {
        public string patternName;
        public Vector3 patternPos;
        public Vector3 patternRot;
    }

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }

    public List<LevelDataStruct> Levels
    {
        get
        {
            return levels;
        }
    }

    public List<LevelDataStructManual> LevelsManual
    {
        get
        {
            return levelsManual;
        }
    }

    public void SaveLevel(LevelDataStruct element, int number)
    {
        // Replaces an existing entry; number must already be a valid index, since the list is not
        // extended.
        levels[number] = element;
    }

    public void SaveLevelManual(LevelDataStructManual element, int number)
    {
        levelsManual[number] = element;

    }
}
