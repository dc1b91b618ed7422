/*
 * Holds the current level's completion conditions and reacts when the player reaches the finish.
 * Awake loads the task UI and camera data and hides the game-complete panel. Start copies the
 * level's conditions from LevelsSettings, indexed by the saved level, and creates zeroed progress
 * counters that other code raises through CurrentFinalLevelConditionsCount. Entering a Finish
 * trigger while alive, with every condition met and the level not yet completed, advances the
 * saved level. It then shows either the level win panel or, past the last level, the game-complete
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerManager : MonoBehaviour
{
    [SerializeField]
    private List<TaskAction.TASK_TYPE> finalLevelConditions;
    [SerializeField]
    private List<int> finalLevelConditionsCount;
    private List<int> currentFinalLevelConditionsCount;
    private List<int> hintsFirstTask;

    private PlayerSavesManager saveManager;
    private LevelsSettings conditionsCompletion;
    private PlayerHealth ph;
    private GameObject panelGameIsWin;

    private bool levelComplete;
    private List<int> tutorialHintFirstTask;

    private GameObject arrow;
    private void Awake()
    {
        FindObjectOfType<TaskAdjusterUI>().LoadData();//Должен идти первым

        FindObjectOfType<CameraController>().LoadData();

        // GameObject.Find only sees active objects, so the panel must start active; it is hidden
        // here and reopened by CheckGameComplete.
        panelGameIsWin = GameObject.Find("GameIsWin");

        if (panelGameIsWin != null)
        {
            panelGameIsWin.SetActive(false);
        }

    }
    // Start is called before the first frame update
    void Start()
    {

        LoadTasksData();
        ph = GetComponent<PlayerHealth>();
        // saveManager is assigned in LoadTasksData, which must run before this line.
        hintsFirstTask = saveManager.HintFirstTask;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Взаимодействие с финишем
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // CheckTasks runs first and may open hint 2 even when a later condition fails.
        if (other.CompareTag("Finish")
            && CheckTasks()
           && levelComplete == false
           && ph.CurrentHealth > 0)
        {
            WinLevel winTabloPanel = FindObjectOfType<WinLevel>();//Экран победы
            // CheckGameComplete reads CurrentLevel after NextLevel has run.
            saveManager.NextLevel();//Улучшение текущего левела для загрузки след
            // Keeps a second trigger entry from advancing the level again.
            levelComplete = true;
            if (CheckGameComplete() == false)
            {
                winTabloPanel.ShowPanel();
            }
        }
    }
    /// <summary>
    /// Требования для выполнения левела
    /// </summary>
    public List<TaskAction.TASK_TYPE> FinalLevelConditions
    {
        get { return finalLevelConditions; }
    }
    /// <summary>
    /// Соответственное количество событий для соответствующего испольнонного задания
    /// </summary>
    public List<int> CurrentFinalLevelConditionsCount
    {
        get { return currentFinalLevelConditionsCount; }
        set { currentFinalLevelConditionsCount = value; }
    }
    public List<int> FinalLevelConditionsCount
    {
        get { return finalLevelConditionsCount; }
    }
    /// <summary>
    /// Подгружает задания для панели "Задания"
    /// </summary>
    public void LoadTasksData()//Загрузка манагера
    {
        saveManager = FindObjectOfType<PlayerSavesManager>();
        conditionsCompletion = FindObjectOfType<LevelsSettings>();//Настрйоки Левелов

        // These fields now refer to the level's own List objects, replacing any inspector values.
        finalLevelConditions = conditionsCompletion.Levels[saveManager.CurrentLevel].finalLevelConditions;
        finalLevelConditionsCount = conditionsCompletion.Levels[saveManager.CurrentLevel].finalLevelConditionsCount;

        // Progress counters start at 0, one per level condition.
        currentFinalLevelConditionsCount = new List<int>(finalLevelConditions.Count);
        for (int i = 0; i < finalLevelConditions.Count; i++)
        {
            currentFinalLevelConditionsCount.Add(0);
        }
    }
    bool CheckTasks()
    {
        var check = false;
        // Each counter must reach its required count: required [3, 1] with current [3, 0] fails at
        // index 1. With no conditions the result is true.
        for (int i = 0; i < currentFinalLevelConditionsCount.Count; i++)
        {
            if (finalLevelConditionsCount[i] > currentFinalLevelConditionsCount[i])
            {
                check = false;
                return check;
            }

        }
        check = true;

        // Because ShowArrowPointer also calls CheckTasks, this hint check runs on every call.
        if (check && TutorialHintFirstTask(2) == false)//Последнее действие
        {
            FindObjectOfType<Hint_FirstTask>().OpenHint(2);
        }
        return check;

    }
    public void ShowArrowPointer()
    {
        saveManager = FindObjectOfType<PlayerSavesManager>();
        // The pointer only appears below level 3, and it is instantiated once; later calls keep
        // the existing arrow.
        if (CheckTasks() && saveManager.CurrentLevel < 3)
        {
            GameObject arrowObject = Resources.Load<GameObject>("Props/ExitPointer");
            if (arrow == null)
            {
                arrow = Instantiate(arrowObject);
            }
        }

    }
    public bool TutorialHintFirstTask(int numberHint)
    {
        hintsFirstTask = saveManager.HintFirstTask;
        var result = false;
        // Only an entry equal to 1 counts as already shown.
        if (hintsFirstTask[numberHint] == 1)
        {
            result = true;
        }
        return result;
    }
    private bool CheckGameComplete()//Вызывается в PlayerManager
    {
        var levelSettings = FindObjectOfType<LevelsSettings>();
        var win = false;
        Debug.Log(levelSettings.LevelsManual.Count + " " + saveManager.CurrentLevel);
        // Example: with 10 levels, reaching CurrentLevel 10 means every level is done.
        if (levelSettings.LevelsManual.Count <= saveManager.CurrentLevel)
        {
            panelGameIsWin.SetActive(true);
            win = true;
            Debug.Log("ИГры пройдена");
        }
        return win;
    }
}
