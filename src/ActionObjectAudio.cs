/*
 * Plays one object's sounds through its AudioSource: an optional looping idle clip, a looping
 * action clip and a one-shot completion clip. The caller sets TypeObj and then calls LoadAudio,
 * which loads clips from Resources by task type and removes the AudioSource when the type ends up
 * with no clip at all. The play methods share two flags so that a loop already running is not
 * restarted on every call. Each play method checks the source and its clip for null, so it does
 * nothing for a type without that sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionObjectAudio : MonoBehaviour
{
	/// <summary>
	/// Chooses the clip set in LoadAudio; changing it afterwards has no effect until LoadAudio runs
	/// again.
	/// </summary>
	private TaskAction.TASK_TYPE typeObj;
    private TaskAction actionObect;

    public TaskAction.TASK_TYPE TypeObj
    {
        get
        {
            return typeObj;
        }

        set
        {
            typeObj = value;
        }
    }

    private AudioSource audioSource;

	private AudioClip audioIdle;
	private AudioClip audioAction;
	private AudioClip audioComplete;
	private List<AudioClip> levelAdudio = new List<AudioClip>();

	/// <summary>
	/// Each flag is set by its own loop and cleared by the other loop and by the completion sound.
	/// The play methods read them to skip a restart, so calling a play method every frame keeps one
	/// continuous loop instead of restarting the clip from its beginning.
	/// </summary>
	private bool idleIsPlaying = false;
	private bool actionIsPlaying = false;

	// Use this for initialization
	void Start ()
	{
        audioSource = GetComponent<AudioSource> ();

    }

	// Update is called once per frame
	void Update ()
	{

	}

	public void PlayAudioIdle()
	{
		if (audioSource != null && idleIsPlaying == false && audioIdle != null)
		{
			audioSource.clip = audioIdle;
			audioSource.loop = true;
			audioSource.Play ();
			idleIsPlaying = true;
			actionIsPlaying = false;
		}
	}

	public void PlayAudioAction()
	{
		if (audioSource != null && actionIsPlaying == false && audioAction != null) 
		{
			audioSource.clip = audioAction;
			audioSource.loop = true;
			audioSource.Play ();
			actionIsPlaying = true;
			idleIsPlaying = false;
		}
	}

	/// <summary>
	/// Plays once because loop is turned off, and clears both flags so that a later idle or action
	/// call starts its loop again.
	/// </summary>
	public void PayAudioComplete()
	{
		if (audioSource != null && audioComplete != null) 
		{
			Debug.Log (audioComplete.name);
			audioSource.clip = audioComplete;
			audioSource.loop = false;
			audioSource.Play ();
			actionIsPlaying = false;
			idleIsPlaying = false;
		}

	}
	/// <summary>
	/// Stop leaves both flags as they are, so a following call for the same loop is skipped until
	/// the other loop or the completion sound clears its flag.
	/// </summary>
	public void AudioStop()
	{
		if (audioSource != null) 
		{
			audioSource.Stop ();
		}

	}

	/// <summary>
	/// Expects TypeObj to be set already, and fetches the source itself so it also works when
	/// called before Start. Only some cases assign audioComplete; the others leave the value it
	/// already held, which on a fresh component is null.
	/// </summary>
	public void LoadAudio()
	{
        audioSource = GetComponent<AudioSource>();
        actionObect = GetComponent<TaskAction>();

        switch (typeObj)
        {
            // This case and the two extinguish cases share the same action loop but use different
            // completion clips.
            case TaskAction.TASK_TYPE.BalloonExplosion:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/ExtinguishAction");
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete5");
                break;

            case TaskAction.TASK_TYPE.Battery:
                audioIdle = null;
                audioAction = null;
                // The source is disabled here, and with audioComplete still null the check at the
                // end then destroys it as well.
                audioSource.enabled = false;
                break;

            case TaskAction.TASK_TYPE.BeatMan:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/BeatManAction");
                break;

            case TaskAction.TASK_TYPE.BirdsOnACable:
                audioIdle = null;
                audioAction = null;
                break;

            case TaskAction.TASK_TYPE.ClosePipe:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/ClosePipeAction");
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete1");
                break;

            case TaskAction.TASK_TYPE.Cloud:
                audioIdle = null;
                audioAction = null;
                break;

            case TaskAction.TASK_TYPE.DinamicUFO:
                audioIdle = null;
                audioAction = null;
                break;

            case TaskAction.TASK_TYPE.DropeObjects:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/CloseWindowAction");
                audioComplete = null;
                break;

            case TaskAction.TASK_TYPE.ExtinguishFire:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/ExtinguishAction");
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete3");
                break;

            case TaskAction.TASK_TYPE.ExtinguishFume:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/ExtinguishAction");
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete3");
                break;

            case TaskAction.TASK_TYPE.FixAds:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/FixAdsAction");
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete4");
                break;

            case TaskAction.TASK_TYPE.FixAntenna:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/FixAntennaAction");
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete2");
                break;

            case TaskAction.TASK_TYPE.Fight:
                audioIdle = null;
                audioAction = Resources.Load<AudioClip>("Audio/FightAction");
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete4");
                break;

            case TaskAction.TASK_TYPE.PowerLines:
                audioIdle = null;
                audioAction = null;
                break;
            case TaskAction.TASK_TYPE.PowerLinesBroken:
                audioIdle = null;
                audioAction = null;
                break;

            case TaskAction.TASK_TYPE.ReplaceGlass:
                audioIdle = null;
                audioAction = null;
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete5");
                break;

            case TaskAction.TASK_TYPE.SaveCat:
                audioIdle = null;
                audioAction = null;
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete2");
                break;

            case TaskAction.TASK_TYPE.SaveFromFalling:
                audioIdle = null;
                audioAction = null;
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete4");
                break;

            case TaskAction.TASK_TYPE.SaveFromFire:
                audioIdle = null;
                audioAction = null;
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete2");
                break;

            case TaskAction.TASK_TYPE.SaveFromFume:
                audioIdle = null;
                audioAction = null;
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete1");
                break;

            case TaskAction.TASK_TYPE.SaveSuicide:
                audioIdle = null;
                audioAction = null;
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete3");
                break;

            case TaskAction.TASK_TYPE.SeaGull:
                audioIdle = null;
                audioAction = null;
                break;

            case TaskAction.TASK_TYPE.StaticUFO:
                audioIdle = null;
                audioAction = null;
                break;

           case TaskAction.TASK_TYPE.WashWindow:
                audioIdle = null;
                audioAction = null;
                audioComplete = Resources.Load<AudioClip>("Audio/TaskComplete1");
                break;

            default:                
                audioIdle = null;
                audioAction = null;
                audioComplete = null;
                break;

        }
        // When no clip is set, the AudioSource is destroyed at once. Unity's null comparison then
        // treats the field as null, so every play method and AudioStop fall through their checks.
        // Example: Cloud clears idle and action, and on a fresh component audioComplete is still
        // null, so its source is removed.
        if (audioIdle == null && audioAction == null && audioComplete == null)
        {
            DestroyImmediate(audioSource);
        }
	}
}
