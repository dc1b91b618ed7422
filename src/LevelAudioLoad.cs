/*
 * Looks through every TaskAction on this object and its children, and for each one of type
 * BalloonExplosion loads an AudioClip from the Resources path Text/textFile01.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelAudioLoad : MonoBehaviour
{
    List<AudioClip> audioClips;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void LoadAudioInScene()
    {
        TaskAction[] tasks = gameObject.GetComponentsInChildren<TaskAction>();
        for (int i = 0; i < tasks.Length; i++)
        {
            if (tasks[i].Type == TaskAction.TASK_TYPE.BalloonExplosion)
            {
                AudioClip audioFile = Resources.Load<AudioClip>("Text/textFile01");
            }
        }
    }
}
