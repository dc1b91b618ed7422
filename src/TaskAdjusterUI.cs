/*
 * Builds the level's task panel. LoadData finds the PlayerManager and has it load its task data.
 * It then spawns one taskBlank copy per final level condition, using the sprite named after that
 * task type, and writes progress into each copy's Text. The three PlayerManager lists are read as
 * parallel lists that share one index. ShowComplitedTasks only rewrites the stored texts, so it
 * can run again to refresh the counts.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TaskAdjusterUI : MonoBehaviour
{
    //заготовка под быстрый UI 
    [SerializeField]
    GameObject taskBlank;
    // Менеджер данных задач
    PlayerManager tasksData;
    //иконки
    [SerializeField]
    List<Sprite> taskSprits;
    // у Ui уже заспавнены
    List<GameObject> tasksConditonUI;
    Dictionary<TaskAction.TASK_TYPE, Text> tasksText = new Dictionary<TaskAction.TASK_TYPE, Text>();



    public void LoadData()
    {
        tasksData = FindObjectOfType<PlayerManager>();
        tasksData.LoadTasksData();
        ToPlaceTasksUI();
        ShowComplitedTasks();
    }

    private void ToPlaceTasksUI()
    {
        for (int i = 0; i < tasksData.FinalLevelConditions.Count; i++)
        {
            GameObject taskUI = Instantiate<GameObject>(taskBlank, transform);
            Image condition = taskUI.GetComponentInChildren<Image>();
            // If no sprite is named after the task type, SearchByName returns -1 and this index
            // throws.
            condition.sprite = taskSprits[SearchByName(tasksData.FinalLevelConditions[i])];
            condition.preserveAspect = true;
            Text statUI = taskUI.gameObject.GetComponentInChildren<Text>();
            // Add throws on a repeated task type, and tasksText is not cleared, so LoadData can
            // run only once per instance.
            tasksText.Add(tasksData.FinalLevelConditions[i], statUI);
        }
    }
    /// <summary>
    /// ПОиск индекса TaskType в списки иконок
    /// </summary>
    private int SearchByName(TaskAction.TASK_TYPE taskType)
    {
        int res = -1;
        for (int i = 0; i < taskSprits.Count; i++)
        {
            if (taskSprits[i].name == taskType.ToString())
            {
                res = i;
                return res;
            }
        }
        return res;
    }

    public void ShowComplitedTasks()
    {
        List<TaskAction.TASK_TYPE> taskTypes = tasksData.FinalLevelConditions;
        List<int> finalFixedTasks = tasksData.FinalLevelConditionsCount;
        List<int> currentTasks = tasksData.CurrentFinalLevelConditionsCount;
        // The outer loop repeats the whole inner pass once per stored text, writing the same
        // values each time.
        for (int j = 0; j < tasksText.Count; j++)
        {
            for (int i = 0; i < taskTypes.Count; i++)
            {
                if (tasksText.ContainsKey(taskTypes[i]))
                {
                    Text stat;
                    tasksText.TryGetValue(taskTypes[i], out stat);
                    // For example, current 2 of 5 shows 2/5, and current 7 of 5 shows 5/5 in
                    // green.
                    if (currentTasks[i] < finalFixedTasks[i])
                    {
                        stat.text = currentTasks[i].ToString() + "/" + finalFixedTasks[i].ToString();
                    }
                    else if (currentTasks[i] >= finalFixedTasks[i])
                    {
                        stat.text = finalFixedTasks[i].ToString() + "/" + finalFixedTasks[i].ToString();
                        stat.color = Color.green;

                    }
                }
            }
        }
    }
}
