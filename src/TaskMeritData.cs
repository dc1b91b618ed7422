/*
 * Exposes an inspector-filled list pairing task types with reward sizes and times; the property
 * returns the list itself, not a copy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TaskMeritData : MonoBehaviour {

    [Serializable]
    public struct TaskMerit
    {
        public TaskAction.TASK_TYPE typeMerit;
        public int rewardSize;
        public int taskTime;
    }

    [SerializeField]
    List<TaskMerit> tasksMerit;
    public List<TaskMerit> TasksMerit
    {
        get
        {
            return tasksMerit;
        }
    }
}
