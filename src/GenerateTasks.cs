/*
 * Assigns task types to the TaskAction components under this object, either randomly from seeded
 * counts or from a hand-made pattern for the current level. CleanBorder fills the shared
 * taskActionInScene list and must run before MixElements, SetAction and SetTasksObjects, which all
 * read it. The random path, SetTasks, seeds System.Random from the Builder so equal seeds give
 * equal layouts. It shuffles the list, then places window tasks on random floors under a per-floor
 * cap and external tasks in list order. The manual path runs from Start and gives each action the
 * type of the pattern entry at its position.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

public class GenerateTasks : MonoBehaviour
{
    [SerializeField]
    private List<TaskAction.TASK_TYPE> taskType = new List<TaskAction.TASK_TYPE>();
    [SerializeField]
    private List<int> tasksCount = new List<int>();

    private List<TaskAction> taskActionInScene;
    [SerializeField]
    private float borderLimit;
    private System.Random rnd;
    [SerializeField]
    private int tasksOnFloor = 2;

    public List<TaskAction.TASK_TYPE> TaskType
    {
        get
        {
            return taskType;
        }

        set
        {
            taskType = value;
        }
    }

    public List<int> TasksCount
    {
        get
        {
            return tasksCount;
        }

        set
        {
            tasksCount = value;
        }
    }

    [SerializeField]
    private List<TaskAction.TASK_TYPE> finalLevelConditions;
    [SerializeField]
    private List<int> finalLevelConditionsCount;

    public List<TaskAction.TASK_TYPE> FinalLevelConditions
    {
        get
        {
            return finalLevelConditions;
        }

        set
        {
            finalLevelConditions = value;
        }
    }

    public List<int> FinalLevelConditionsCount
    {
        get
        {
            return finalLevelConditionsCount;
        }

        set
        {
            finalLevelConditionsCount = value;
        }
    }

    public int TasksOnFloor
    {
        get
        {
            return tasksOnFloor;
        }
    }


    [ContextMenu("SetTasks")]
    public void SetTasks()
    {
        // A new generator per call restarts the sequence, so repeated calls with the same seed
        // repeat the layout.
        rnd = new System.Random(GetComponent<Builder>().RandomSeed);
        CleanBorder(borderLimit);
        MixElements();
        SetAction();
        if (Application.isEditor)
            SetTasksObjects();
    }
    // Use this for initialization
    void Start()
    {
        SetManualAction();
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void CleanBorder(float border)
    {
        taskActionInScene = new List<TaskAction>();
        TaskAction[] taskActions = gameObject.GetComponentsInChildren<TaskAction>();

        foreach (TaskAction tsk in taskActions)
        {
            if (Mathf.Abs(tsk.gameObject.transform.position.x) > border)
            {
                DestroyImmediate(tsk.gameObject);
            }
        }
        // The array still holds the destroyed entries; Unity compares them equal to null, which is
        // why later loops test for null.
        taskActionInScene.AddRange(taskActions);
    }

    void MixElements()
    {
        for (int i = 0; i < taskActionInScene.Count; i++)
        {
            TaskAction tmp = taskActionInScene[i];
            taskActionInScene.RemoveAt(i);
            // Each element is taken out and reinserted at a random index of the shortened list,
            // drawn from the seeded generator so the order is reproducible.
            taskActionInScene.Insert(rnd.Next(taskActionInScene.Count), tmp);
        }
    }
    void SetAction()
    {
        List<TaskAction> exTasks = new List<TaskAction>();
        List<TaskAction> winTasks = new List<TaskAction>();
        List<List<TaskAction>> winTasksSort = new List<List<TaskAction>>();
        List<TaskAction> exporchTask = new List<TaskAction>();
        List<TaskAction> winporchTask = new List<TaskAction>();
        Builder builder = GetComponent<Builder>();
        int curTaskExt = 0;
        int curTaskWin = 0;
        for (int i = 0; i < taskActionInScene.Count; i++)
        {
            // Only Window and External tags are used; actions with any other tag stay unassigned.
            if (taskActionInScene[i] != null && taskActionInScene[i].tag == "Window")
            {
                winTasks.Add(taskActionInScene[i]);
            }
            else if (taskActionInScene[i] != null && taskActionInScene[i].tag == "External")
            {
                exTasks.Add(taskActionInScene[i]);
            }
        }
        #region Срты Действий
        winTasksSort = SortByHeight(winTasks, builder.Floors);
        #endregion

        for (int i = 0; i < taskType.Count; i++)
        {
            // Types that CheckType rejects go to External actions; the rest go to windows.
            if (CheckType(taskType[i]))
            {
                for (int j = 0; j < tasksCount[i]; j++)
                {
                    // Tasks beyond the room left on the floors are not placed.
                    if (!winTasksSort.Exists(f => CheckFloor(f, tasksOnFloor) && f.Exists(t => t.Type == TaskAction.TASK_TYPE.NONE)))
                    {
                        break;
                    }
                    // A random floor and slot are drawn. A full floor or an occupied slot sets j
                    // back one, so the same task is retried with a new draw. The guard above stops
                    // retrying once no floor has both room and a free slot.
                    int floor = rnd.Next(0, winTasksSort.Count);
                    int task = rnd.Next(0, winTasksSort[floor].Count);
                    if (winTasksSort[floor].Count > 0 && CheckFloor(winTasksSort[floor], tasksOnFloor))
                    {
                        if (winTasksSort[floor][task].Type == TaskAction.TASK_TYPE.NONE)
                        {
                            winTasksSort[floor][task].Type = taskType[i];
                        }
                        else
                        {
                            j--;
                        }
                    }
                    else
                    {
                        floor = rnd.Next(0, winTasksSort.Count);
                        j--;
                    }
                }
            }
            else
            {
                for (int j = 0; j < tasksCount[i]; j++)
                {
                    // External actions are filled in shuffled order across all external types, so
                    // the combined counts must not exceed the number of External actions.
                    exTasks[curTaskExt].Type = taskType[i];
                    curTaskExt++;
                }
            }
        }

    }

    void SetManualAction()
    {
        CleanBorder(borderLimit);
        PlayerSavesManager svm = FindObjectOfType<PlayerSavesManager>();
        LevelsSettings ls = GetComponentInParent<LevelsSettings>();
        // Uses the saved current level as an index into the manual levels, so that entry must
        // exist.
        List<LevelsSettings.PatternAction> pt = ls.LevelsManual[svm.CurrentLevel].actionObjects;
        TaskAction[] taskActions = gameObject.GetComponentsInChildren<TaskAction>();
        for (int i = 0; i < taskActions.Length; i++)
        {
            for (int j = 0; j < pt.Count; j++)
            {
                // Unity's Vector3 equality allows only a tiny tolerance, so a pattern position has
                // to match the action's world position almost exactly; unmatched actions keep
                // their type.
                if (taskActions[i].transform.position == pt[j].patternPos)
                {
                    taskActions[i].Type = pt[j].typeAction;
                    // Each matched action's audio component is told its type and reloads its clip,
                    // so every matched action must carry an ActionObjectAudio.
                    ActionObjectAudio audio = taskActions[i].GetComponent<ActionObjectAudio>();
                    audio.TypeObj = pt[j].typeAction;
                    audio.LoadAudio();
                    break;
                }
            }
        }
    }

    public void SetManualAction(int _levelNumber, LevelsSettings _levelSettings)
    {
        CleanBorder(borderLimit);
        _levelSettings = GetComponentInParent<LevelsSettings>();
        List<LevelsSettings.PatternAction> pt = _levelSettings.LevelsManual[_levelNumber].actionObjects;
        TaskAction[] taskActions = gameObject.GetComponentsInChildren<TaskAction>();

        for (int i = 0; i < taskActions.Length; i++)
        {

            for (int j = 0; j < pt.Count; j++)
            {
                if (taskActions[i].transform.position == pt[j].patternPos)
                {

                    // Unlike the parameterless version, only the type is set here; no audio is
                    // loaded.
                    taskActions[i].Type = pt[j].typeAction;
                    break;
                }
            }
        }
    }

    void LoadLevelData()
    {
        PlayerSavesManager svm = FindObjectOfType<PlayerSavesManager>();
        LevelsSettings ls = GetComponentInParent<LevelsSettings>();
        // Lists are reference types, so these fields share the lists held in the level settings.
        taskType = ls.Levels[svm.CurrentLevel].objectType;
        tasksCount = ls.Levels[svm.CurrentLevel].objectCount;
        tasksOnFloor = ls.Levels[svm.CurrentLevel].tasksOnFloor;
    }

    private bool CheckType(TaskAction.TASK_TYPE type)
    {
        bool check = true;
        // These types are the external ones; every other value, including NONE, counts as a window
        // type.
        if (type == TaskAction.TASK_TYPE.FixAds ||
            type == TaskAction.TASK_TYPE.ClosePipe ||
            type == TaskAction.TASK_TYPE.BirdsOnACable ||
            type == TaskAction.TASK_TYPE.StaticUFO ||
            type == TaskAction.TASK_TYPE.DinamicUFO ||
            type == TaskAction.TASK_TYPE.PowerLines ||
            type == TaskAction.TASK_TYPE.PowerLinesBroken ||
            type == TaskAction.TASK_TYPE.SeaGull ||
            type == TaskAction.TASK_TYPE.Cloud ||
            type == TaskAction.TASK_TYPE.EagleAtack)
        {
            check = false;
        }
        return check;
    }

    private List<List<TaskAction>> SortByHeight(List<TaskAction> tasks, int floors)
    {
        List<List<TaskAction>> tasksSort = new List<List<TaskAction>>();
        for (int i = 0; i < floors; i++)
        {
            tasksSort.Add(new List<TaskAction>());
        }
        for (int i = 0; i < tasks.Count; i++)
        {
            TaskAction tsk = tasks[i];
            Transform tr = tsk.GetComponent<Transform>();
            // Each floor is 3 units tall, so y 7.5 gives floor 2. A y below 0, or at or above 3
            // times floors, gives an index outside the list.
            int flr = (int)Mathf.Floor(tr.position.y / 3);
            tasksSort[flr].Add(tsk);

        }
        return tasksSort;
    }

    bool CheckFloor(List<TaskAction> tsk, int taskCount)
    {
        bool check = true;
        int counter = 0;
        for (int i = 0; i < tsk.Count; i++)
        {
            if (tsk[i].Type != TaskAction.TASK_TYPE.NONE)
            {
                counter++;
                // Returns false as soon as taskCount assigned actions are seen; with taskCount 2,
                // a floor with two typed actions is full.
                if (counter >= taskCount)
                {
                    return false;
                }
            }
        }
        return check;
    }

    [ContextMenu("DestroyBulding")]
    public void DestroyBulding()
    {
        // Iterates backward because DestroyImmediate removes the child at once and would shift
        // later indices.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    public void SetTasksObjects()
    {
        for (int i = 0; i < taskActionInScene.Count; i++)
        {
            if (taskActionInScene[i] != null)
            {
                taskActionInScene[i].InstInEditor();
            }
        }
    }
}
