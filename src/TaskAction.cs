/*
 * Runs one interactive task slot on a building: at start it picks window prefab names and offsets
 * from the parent object's name, reads the task's duration from the merit table, and spawns the
 * props, trigger collider and exclamation mark for its TASK_TYPE. While a living player stays
 * inside the trigger, progress time builds up and fills a child Image, and leaving the trigger
 * resets it. Once progress reaches 1, Update runs the completion visuals, counts the task toward
 * level conditions, adds the score reward and then removes this component. Spawned children stay
 * in actionObject1 and actionObject2 between setup and completion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects an ActionObjectAudio on the same object, an Image somewhere among its children, a parent
/// transform, a scene object named "Cradle" with CradleData, and one PlayerManager and one
/// TaskMeritData in the scene; Start dereferences each of these without null checks.
/// </summary>
public class TaskAction : MonoBehaviour
{
    /// <summary>
    /// Seconds needed to finish, copied from the merit table by SetTaskTime; it stays 0 when no
    /// table row matches the type.
    /// </summary>
    private float taskTime;
    /// <summary>
    /// Progress time gathered while the player stands in the trigger; AbortTask sets it back to 0,
    /// so leaving means starting over.
    /// </summary>
    private float currentTime;
    /// <summary>
    /// Set once the progress ratio reaches 1; Update reacts to it on the next frame.
    /// </summary>
    private bool actionIsComplete;
    /// <summary>
    /// Set by most completion cases; while true, OnTriggerStay ignores the player and Update skips
    /// completion.
    /// </summary>
    private bool fullComplete;

    /// <summary>
    /// Chosen per instance in the Inspector; every setup, completion, timing and reward lookup
    /// branches on this value.
    /// </summary>
    [SerializeField]
    private TASK_TYPE type;



    /// <summary>
    /// Progress bar; its fillAmount holds currentTime / taskTime. It is only assigned in Start.
    /// </summary>
    private Image imgProcess;
    /// <summary>
    /// Holds the capacity counters that decide whether a character rescue can start.
    /// </summary>
    private GameObject cradle;
    private GameObject player;
    /// <summary>
    /// First spawned child of the task (effect, prop, character or window, depending on the type);
    /// completion often destroys or changes it.
    /// </summary>
    private GameObject actionObject1;
    /// <summary>
    /// Second spawned child, usually the window or the character to rescue; rescue completions
    /// detach it from this object.
    /// </summary>
    private GameObject actionObject2;
    /// <summary>
    /// Holds the loaded prefab at first; AddExclamationMark replaces it with the spawned instance,
    /// and later hides act on that instance.
    /// </summary>
    private GameObject exclamationMark;
    /// <summary>
    /// The player's PlayerManager; it holds the level-condition counters and the arrow and tutorial
    /// helpers used after completion.
    /// </summary>
    private PlayerManager taskCounter;
    private WalkController playerWalk;
    private CradleData cradleData;
    /// <summary>
    /// Prefab names under Resources/Windows for the intact, dirty and broken window; SettingBasis
    /// fills them from the parent's name.
    /// </summary>
    private string windowName;
    private string windowNameDirt;
    private string windowNameBroken;


    /// <summary>
    /// Local offsets for the spawned objects, also set by SettingBasis; they stay zero when the
    /// parent name matches none of its branches.
    /// </summary>
    private Vector3 windowPos;
    private Vector3 windowOpenPos;
    private Vector3 saveFromFirePos;
    private Vector3 gangstaPos;
    private Vector3 saveCatPos;

    /// <summary>
    /// Rows of type, duration and reward; duration takes the last matching row, and rewards take
    /// the first.
    /// </summary>
    private List<TaskMeritData.TaskMerit> taskData;


    private Material blinkMaterial;

    /// <summary>
    /// Plays the idle, action and completion sounds as the task moves between states.
    /// </summary>
    private ActionObjectAudio actionObjectAudio;

    /// <summary>
    /// Unity serializes enum fields by their integer value, so inserting or reordering members
    /// changes which task existing scenes and the merit table rows point to.
    /// </summary>
    public enum TASK_TYPE       //Тип задачи 
    {
        Window,             //Выполняет ли задание оконо           
        WashWindow,        //Задание связанно с мойкой окна
        BeatMan,            // Задание связанно с побитым человеком
        ExtinguishFire,   //Задание связанно с пожаром
        ExtinguishFume,     //Задание связанно c дымом
        SaveFromFire,       //Спасение человека из дыма
        SaveFromFume,
        SaveFromFalling,
         ReplaceGlass,
         SaveSuicide,
         DropeObjects,
         BalloonExplosion,
         ClosePipe,
         SaveCat,
         FixAntenna,
         FixAds,

         /* cet events. (windows) */
         BirdsOnACable,
         Cloud,
         StaticUFO,
         DinamicUFO,
         PowerLines,
         PowerLinesBroken,
         SeaGull,

         /* gangsta events. (windows) */
         GangstaShoot,
         WindowBorder,
         EagleAtack,
         CloudStatic,
         Fight,
         NONE,              // a slot with no task yet
         Battery,
        
    } 



    /// <summary>
    /// Order matters here: SettingBasis and the lookups of taskData, exclamationMark and imgProcess
    /// must all come before InitialConditions, which uses every one of them.
    /// </summary>
    private void Start() //Начало работы класса. Все необходимое для работы и подготовленные данные
    {

        // Fills the window names and offsets that InitialConditions reads.
        SettingBasis();

        // Assumes exactly one PlayerManager stays in the scene; PrepareCharacterInitial strips
        // copies from spawned characters for this reason.
        player = FindObjectOfType<PlayerManager>().gameObject;
        playerWalk = player.gameObject.GetComponent<WalkController>();
        
        // Needed by SetTaskTime right below and later by reward lookups.
        taskData = FindObjectOfType<TaskMeritData>().TasksMerit;
        // Only the prefab asset is loaded here; AddExclamationMark spawns the visible copy.
        exclamationMark = Resources.Load<GameObject>("Props/ExclamationMark");
        actionObjectAudio = GetComponent<ActionObjectAudio>();

        taskCounter = player.GetComponent<PlayerManager>();
        // Turns the player's manager on so the counters and hints used by CountExecution are
        // active.
        taskCounter.enabled = true;
        // Looked up by name, so renaming the cradle object breaks this lookup and the GetComponent
        // call below.
        cradle= GameObject.Find("Cradle");



        cradleData = cradle.GetComponent<CradleData>();

        // Takes the first Image found in the children; the SaveCat setup later moves it.
        imgProcess = GetComponentInChildren<Image>();
        SetTaskTime(type);
        InitialConditions(type);



        // Idle sound plays until the player enters the trigger.
        actionObjectAudio.PlayAudioIdle();
    }

    /// <summary>
    /// Editor-side setup that spawns the same props without the player, cradle, Image or
    /// exclamation prefab. Because exclamationMark stays null here, AddExclamationMark adds no
    /// mark, and SaveCat skips moving the Image.
    /// </summary>
    public void InstInEditor()
    {
        taskData= FindObjectOfType<TaskMeritData>().TasksMerit;
        SettingBasis();
        SetTaskTime(type);
        InitialConditions(type);
    }


    /// <summary>
    /// Changing Type after setup only changes later branching; props already spawned for the old
    /// type remain.
    /// </summary>
    public TASK_TYPE Type { get => type; set => type = value; }

    /// <summary>
    /// Completion runs on the frame after StartTask sets actionIsComplete, and not inside the
    /// physics callback.
    /// </summary>
    private void Update()
    {

        if (actionIsComplete && !fullComplete) //Если задача выполнена но не полностью
        {
            CompletionTask(type); //Выполняем конец задачи
            actionObjectAudio.AudioStop();
            actionObjectAudio.PayAudioComplete();
            // Removing the component stops any further trigger handling; the spawned children
            // remain in the scene. Removal happens whichever completion case ran, including types
            // that never set fullComplete.
            Destroy(GetComponent<TaskAction>()); //убираем класс и закрывает все лишнее
        }
    }


    /// <summary>
    /// Runs each physics step while a collider overlaps the trigger. Only colliders with
    /// PlayerHealth and health above 0 count, and nothing happens after fullComplete.
    /// </summary>
    private void OnTriggerStay(Collider other) //Если игрок находится по близости
    {
        PlayerHealth saved = other.GetComponent<PlayerHealth>();
  
        if (saved!=null && !fullComplete&&saved.CurrentHealth>0) //Выполнить задачу если игрок не выполнил ее ранее+
        { 
            // Uses the player's WalkController cached in Start and tells it which task animation
            // to play, passing the enum name as a string.
            playerWalk.Action = true;
            playerWalk.SpecActonName = type.ToString();
            playerWalk.SpecActionState = true;
            // Rescue tasks need free cradle space: with capacity 2 and current 1 the rescue
            // proceeds, and at 2 the capacity hint opens instead and no progress builds up.
            if (SaveCharacterTask() && cradleData.CurrentCradleCapacity < cradleData.MaxCradleCapacity)
            {
                StartTask(true, cradleData); 
            }
            else if (SaveCharacterTask()&& cradleData.CurrentCradleCapacity >= cradleData.MaxCradleCapacity)
            {
                // Searched again on every physics step while the cradle is full; the scene must
                // contain a Hint_CadleCapacity.
                Hint_CadleCapacity hintPanel= FindObjectOfType<Hint_CadleCapacity>();
                hintPanel.OpenHint(0);
            }
            else if(!SaveCharacterTask())
            {
                // Non-rescue tasks ignore cradle capacity.
                StartTask(false, cradleData);
            }
            
        }
    }

    /// <summary>
    /// Any object with a PlayerManager leaving the trigger cancels progress, even if it was already
    /// counting down.
    /// </summary>
    private void OnTriggerExit(Collider other) //если игрок отошел
    {
        PlayerManager player = other.GetComponent<PlayerManager>();
        if (player != null)
        {
            // This local shadows the cached field; it reads the WalkController from the object
            // that left.
            WalkController playerWalk = other.GetComponent<WalkController>();
            playerWalk.Action = false;
            // Drops accumulated time to 0 and hides the bar; the task stays available for a new
            // attempt.
            AbortTask(); // Отменить задачу
            actionObjectAudio.PlayAudioIdle();
        }
    }




    /// <summary>
    /// Called once per physics step from OnTriggerStay, so progress only grows while the player
    /// stays inside. The saveCharacter flag decides whether finishing uses a cradle slot.
    /// </summary>
    void StartTask(bool saveCharacter, CradleData cradleData) //код для старта задачи
    {
        // Restarted on every call, including after completion, until the component is removed.
        actionObjectAudio.PlayAudioAction();

        if (!actionIsComplete) // если задача еще не выполнена
        {
            // Adds this step's delta time to the running total.
            currentTime += Time.deltaTime;

            // Example: taskTime 3 and 1.5 seconds gathered give s = 0.5, a half-filled bar. When
            // taskTime is 0, the first positive step gives an infinite ratio, so the task finishes
            // at once.
            float s = currentTime / taskTime;
            imgProcess.enabled = true;
            imgProcess.fillAmount = s;

            // Fires once per task, because the actionIsComplete guard above blocks later passes.
            if (s >= 1)
            {
                actionIsComplete = true; // обновляем статус задачи

                // Hides the task's exclamation mark as soon as progress is full.
                AddExclamationMark(false, 0);
                
                if (saveCharacter)
                {
                    // Takes one cradle slot for the rescued character; OnTriggerStay compares this
                    // count with the maximum.
                    cradleData.CurrentCradleCapacity += 1;
                }
            }
        }
    }

    /// <summary>
    /// Clears progress and the walk controller's action flags so the player's animation leaves the
    /// task state.
    /// </summary>
    void AbortTask() //Если игрок не закончил выполнять задачу
    {
        currentTime = 0;
        imgProcess.enabled = false;
        playerWalk.Action = false;
        playerWalk.SpecActonName = type.ToString();
        playerWalk.SpecActionState = false;
    }


    /// <summary>
    /// Spawns everything a task type needs under this object, using the offsets from SettingBasis.
    /// Interactive types also add a trigger BoxCollider and usually an exclamation mark; the
    /// decorative window events near the end add neither. Types without a case spawn nothing.
    /// </summary>
    void InitialConditions(TASK_TYPE type) // Изначальные подготовления для задач
    {
        switch (type)
        {
            
            case TASK_TYPE.Window:
                // An "External" tag skips the window, because only the else branch below spawns
                // it.
                if (gameObject.CompareTag("External"))
                {
                    //ничего
                }
                else
                InstantiateObject(windowName, "Windows/", windowPos, new Vector3(0, 0, 0),ref actionObject1);
                break;
            case TASK_TYPE.DropeObjects:
                // The dropping prop sits 0.2 units forward, with an open window above it.
                InstantiateObject("DropeObject", "Borders/", new Vector3(0, 0, -0.2f), new Vector3(0, 0, 0), ref actionObject1);
                InstantiateObject(windowName, "Windows/", windowOpenPos, new Vector3(0, 0, 0), ref actionObject2);
                AddBoxCollider(new Vector3(0, 0, 0), new Vector3(1, 1, 1));
                // Needs the DropeObject component on the prefab's root; GetComponent returning
                // null would throw here.
                actionObject1.GetComponent<DropeObject>().ForEditMode();
                break;
            case TASK_TYPE.WashWindow: 
                // The dirty window prefab is spawned now; CompletionTask destroys it and spawns
                // the clean one.
                actionObject1 = Resources.Load<GameObject>("Windows/" + windowNameDirt);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = windowPos;
                actionObject1.transform.localEulerAngles = new Vector3(0, 0, 0);

                // Trigger is shifted half a unit along z to sit in front of the window; its size
                // is left as Unity sets it.
                BoxCollider dirtyBox = gameObject.AddComponent<BoxCollider>();
                dirtyBox.isTrigger = true;
                dirtyBox.center = new Vector3(0, 0, 0.5f);
                AddExclamationMark(true, 0f);

                break;
            case TASK_TYPE.ReplaceGlass:
                actionObject1 = Resources.Load<GameObject>("Windows/" + windowNameBroken);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = windowPos;
                actionObject1.transform.localEulerAngles = new Vector3(0, 0, 0);

                BoxCollider brokenBox = gameObject.AddComponent<BoxCollider>();
                brokenBox.isTrigger = true;
                brokenBox.center = new Vector3(0, 0, 0.5f);
                AddExclamationMark(true, 0f);

                break;
            case TASK_TYPE.BalloonExplosion:

                // Spun 180 degrees around y to face the other way from the window.
                InstantiateObject("BalloonExplosion", "Borders/", new Vector3(0, -0.318f, 0), new Vector3(0, 180, 0), ref actionObject1);

                BoxCollider balloonCollider = gameObject.AddComponent<BoxCollider>();
                balloonCollider.isTrigger = true;
                balloonCollider.center = new Vector3(0, 0, 0.5f);
                AddExclamationMark(true,0f);

                break;
            case TASK_TYPE.FixAntenna:

                // The antenna collider uses the same offset as the antenna prop, so the trigger
                // sits on the prop.
                InstantiateObject("Antenna", "Props/", new Vector3(0,-1.17f, -0.125f), new Vector3(0, 0, 0), ref actionObject1);
                InstantiateObject(windowName, "Windows/", windowPos, new Vector3(0, 0, 0), ref actionObject2);
                AddBoxCollider(new Vector3(0, -1.17f, -0.125f), new Vector3(0.7f, 0.7f, 2));
                AddExclamationMark(true, 0f);

                break;

            case TASK_TYPE.FixAds:
                string ads = "SM_Prop_Billboard_01";
                actionObject1 = Resources.Load<GameObject>("Props/" + ads);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = new Vector3(0, 0, 0);
                actionObject1.transform.localEulerAngles = new Vector3(0, 0, 0);

                BoxCollider adsCollider = gameObject.AddComponent<BoxCollider>();
                adsCollider.isTrigger = true;
                // A larger trigger, 4.45 by 2.23, raised 1.8 to cover the billboard.
                adsCollider.center = new Vector3(0, 1.8f, 1.04f);
                adsCollider.size=new Vector3(4.45f, 2.23f, 1);

                AddExclamationMark(true, 0f);
                break;

            case TASK_TYPE.ClosePipe:
                string tube = "Tube";
                actionObject1 = Resources.Load<GameObject>("Borders/" + tube);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = new Vector3(-0.5f, 0f, 0.5f);
                actionObject1.transform.localEulerAngles = new Vector3(0, -90, 90);

                BoxCollider tubeCollider = gameObject.AddComponent<BoxCollider>();
                tubeCollider.isTrigger = true;
                tubeCollider.center = new Vector3(0, 0, 0.5f);

                AddExclamationMark(true,0f);
                // Requires a Tube component on the spawned prefab's root.
                actionObject1.GetComponent<Tube>().PutObject();

                break;


            case TASK_TYPE.ExtinguishFire:         //Инициализация всех необходимых данных для пожара 
                string burning = "FX_Fire";
                actionObject1 = Resources.Load<GameObject>("FX/" + burning);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = new Vector3(0, -0.9f, 0.5f);
                actionObject1.transform.localEulerAngles = new Vector3(0, 0, 0);


                BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
                boxCollider.isTrigger=true;
                boxCollider.center = new Vector3(0, 0, 0.5f);

               
                // Takes the first ParticleSystem among the fire prefab's children, so the prefab
                // needs at least one.
                actionObject1.GetComponentInChildren<ParticleSystem>().Play();

                // Fire and fume marks sit 0.45 further along z, at 0.8 instead of 0.35.
                AddExclamationMark(true,0.45f);

                break;
            case TASK_TYPE.ExtinguishFume:              //Тоже что и с огнем только для дыма
                InstantiateObject("FX_Fume", "FX/", new Vector3(0, -1.7f, 0.22f), new Vector3(17, 0, 0), ref actionObject1);

                BoxCollider boxCollider2 = gameObject.AddComponent<BoxCollider>();
                boxCollider2.isTrigger = true;
                boxCollider2.center = new Vector3(0, 0, 0.5f);

                actionObject1.GetComponentInChildren<ParticleSystem>().Play();

                AddExclamationMark(true,0.45f);

                break;
            case TASK_TYPE.BeatMan:         //Инициализация непосредственно персонажа для спасения
                // Uses the shorter character list, while other rescue setups use the full one.
                InstantiateObject(ChooseCharacterStandard(), "Characters/",new Vector3(0,-1.83f, -0.75f),new Vector3(0,0,0),ref actionObject1);
                InstantiateObject(windowName, "Windows/", windowOpenPos, new Vector3(0, 0, 0), ref actionObject2);

                
                AddBoxCollider(new Vector3(0,0,0), new Vector3(1,1,1));

                // Gives the character the HitPlayerWindow behaviour; it is added before
                // PrepareCharacterInitial strips the PlayerManager.
                actionObject1.AddComponent<HitPlayerWindow>();
                PrepareCharacterInitial(actionObject1);
                AddExclamationMark(true, 0f);

                break;
            case TASK_TYPE.SaveFromFire:
                // Picked first so the fire and the character come from one random choice per
                // setup.
                string Charact = ChooseCharacter();
                InstantiateObject("FX_Fire", "FX/", new Vector3(0,-1.6f,-0.7f),new Vector3(0,0,0),ref actionObject1);
                InstantiateObject(Charact, "Characters/", saveFromFirePos, new Vector3(0,0,0),ref actionObject2);
                PrepareCharacterInitial(actionObject2);

                Animator firesaved = actionObject2.GetComponent<Animator>();
                // Animator bool that keeps the trapped pose until completion clears it.
                firesaved.SetBool("FireClose", true);

                BoxCollider boxCollider3 = gameObject.AddComponent<BoxCollider>();
                boxCollider3.isTrigger = true;
                boxCollider3.center = new Vector3(0, 0, 0.5f);

                AddExclamationMark(true, 0f);
                actionObject1.GetComponentInChildren<ParticleSystem>().Play();

                break;
            case TASK_TYPE.SaveFromFume:
                InstantiateObject("FX_Fume","FX/", new Vector3(0, -1f, -0.7f), new Vector3(45, 0, 0), ref actionObject1);            
                InstantiateObject(ChooseCharacter(),"Characters/", saveFromFirePos,new Vector3(0, 0, 0), ref actionObject2);
                PrepareCharacterInitial(actionObject2);

                Animator fumeSaved = actionObject2.GetComponent<Animator>();
                fumeSaved.SetBool("FireClose", true);

                BoxCollider boxCollider4 = gameObject.AddComponent<BoxCollider>();
                boxCollider4.isTrigger = true;
                boxCollider4.center = new Vector3(0, 0, 0.5f);

                AddExclamationMark(true, 0f);
                actionObject1.GetComponentInChildren<ParticleSystem>().Play();

                break;

            case TASK_TYPE.SaveFromFalling:
                InstantiateObject("FX_Fire", "FX/", new Vector3(0, -1.6f, -0.7f), new Vector3(0, 0, 0), ref actionObject1);
                InstantiateObject(ChooseCharacter(), "Characters/",new Vector3(0,-1.45f,0.25f), new Vector3(0, 0, 0), ref actionObject2);
                PrepareCharacterInitial(actionObject2);

                Animator fallSaved = actionObject2.GetComponent<Animator>();
                // Falling rescue uses a different animator bool, which is cleared again on
                // completion.
                fallSaved.SetBool("EscapeFromFire",true);

                BoxCollider boxCollider5 = gameObject.AddComponent<BoxCollider>();
                boxCollider5.isTrigger = true;
                boxCollider5.center = new Vector3(0, 0, 0.5f);

                AddExclamationMark(true, 0f);
                break;
            case TASK_TYPE.SaveSuicide:

                actionObject1 = Resources.Load<GameObject>("Windows/" + windowName);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = windowPos;
                actionObject1.transform.localEulerAngles = new Vector3(0, 0, 0);

                InstantiateObject(ChooseCharacter(), "Characters/", new Vector3(0, -1.11f, 0.31f), new Vector3(0, 0, 0), ref actionObject2);
                PrepareCharacterInitial(actionObject2);

                Animator toSuicide = actionObject2.GetComponent<Animator>();
                // The prefab must have both an Animator and a CapsuleCollider, or the calls below
                // throw.
                CapsuleCollider person = actionObject2.GetComponent<CapsuleCollider>();

                person.isTrigger = true;

                toSuicide.SetBool("LiveOrNot", true);

                BoxCollider boxCollider6 = gameObject.AddComponent<BoxCollider>();
                boxCollider6.isTrigger = true;
                boxCollider6.center = new Vector3(0, 0, 0.5f);

                AddExclamationMark(true, 0f);
                break;

            case TASK_TYPE.SaveCat:
                // Faces the cat randomly at 0 or 180 degrees; its trigger uses the cat's own
                // position.
                InstantiateObject("Cat_01", "Animals/", saveCatPos, new Vector3(0, RandomRotate(0,180), 0), ref actionObject1);
                InstantiateObject(windowName, "Windows/", windowPos, new Vector3(0, 0, 0), ref actionObject2);
                AddBoxCollider(saveCatPos, new Vector3(0.5f, 0.5f, 1));
                AddExclamationMark(true, 0);
                

                // Only Start assigns imgProcess, so this move is skipped for the editor-time
                // setup. The bar is lifted 0.25 above the cat.
                if (Application.isPlaying)
                {
                    imgProcess.transform.localPosition = new Vector3(saveCatPos.x, saveCatPos.y + 0.25f, saveCatPos.z);
                }

                break;

            case TASK_TYPE.WindowBorder:

                actionObject1 = Resources.Load<GameObject>("Windows/" + windowName);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = windowPos;
                actionObject1.transform.localEulerAngles = new Vector3(0, 0, 0);

                // Border overlay spawned on top of the window, at the same offset.
                actionObject2 = Resources.Load<GameObject>("Borders/WindowBorder");
                actionObject2 = Instantiate(actionObject2, transform, false);
                actionObject2.transform.localPosition = windowPos;

                actionObject2.transform.localEulerAngles = new Vector3(0, 0, 0);
                actionObject2.GetComponent<WindowBorder>().ForEditMode();

                break;

            // Decorative event cases up to CloudStatic spawn only their prop, with no trigger or
            // mark.
            case TASK_TYPE.BirdsOnACable:  
                InstantiateObject("BirdsOnACable", "Borders/", new Vector3(2.4f, 1.3f, 0.86f), new Vector3(0, 0, 0), ref actionObject1);
                break;

            case TASK_TYPE.Cloud:
                InstantiateObject("Cloud", "Borders/", new Vector3(0, 0, 0.8f), new Vector3(0, 0, 0), ref actionObject1);
                break;
            case TASK_TYPE.StaticUFO:
                InstantiateObject("MainUFO", "Borders/", new Vector3(0, 2.5f, 0.86f), new Vector3(0, 0, 0), ref actionObject1);
                // The same UFO prefab is used for both UFO types; only this flag differs.
                actionObject1.GetComponent<UfoController>().VerticalFlight = false;
                break;

            case TASK_TYPE.DinamicUFO:
                InstantiateObject("MainUFO", "Borders/", new Vector3(0, 2.5f, 0.86f), new Vector3(0, 0, 0), ref actionObject1);
                actionObject1.GetComponent<UfoController>().VerticalFlight = true;
                break;

            case TASK_TYPE.PowerLines:
                InstantiateObject("PowerLines", "Borders/", new Vector3(0.5f, 1.3f, 0.86f), new Vector3(0, 0, 0), ref actionObject1);
                // Both cable variants need a RotateCable component on the prefab's root.
                actionObject1.GetComponent<RotateCable>().RotationObject();
                break;
            case TASK_TYPE.PowerLinesBroken:
                InstantiateObject("PowerLinesBroken", "Borders/", new Vector3(0, 0f, 0.86f), new Vector3(270, 90, 90), ref actionObject1);
                actionObject1.GetComponent<RotateCable>().RotationObject();
                break;

            case TASK_TYPE.SeaGull:
                InstantiateObject("SeaGull", "Borders/", new Vector3(0, 1.3f, 0.86f), new Vector3(0, 0, 0), ref actionObject1);
                break;

            case TASK_TYPE.GangstaShoot:
                // Turned 180 degrees around y and given a Shoot behaviour after its PlayerManager
                // copy is removed.
                InstantiateObject("Character_Gangster_Angry", "Characters/", gangstaPos, new Vector3(0,180,0), ref actionObject1);
                PrepareCharacterInitial(actionObject1);
                actionObject1.AddComponent<Shoot>();
                break;

            case TASK_TYPE.EagleAtack:
                InstantiateObject("Eagle", "Borders/", new Vector3(0, 0, 0.86f), new Vector3(0, 0, 0), ref actionObject1);
                break;

            // Window is spawned before the cloud so actionObject2 keeps the window and
            // actionObject1 keeps the cloud.
            case TASK_TYPE.CloudStatic:             
                InstantiateObject(windowName, "Windows/", windowPos, new Vector3(0, 0, 0), ref actionObject2);
                InstantiateObject("CloudStatic", "Borders/", new Vector3(0, 0.77f, 0.86f), new Vector3(0, 0, 0), ref actionObject1);
                break;

            case TASK_TYPE.Fight:
                InstantiateObject(ChooseCharacter(), "Characters/", new Vector3(0, -1.83f, -0.75f), new Vector3(0, 0, 0), ref actionObject1);
                InstantiateObject(windowName, "Windows/", windowOpenPos, new Vector3(0, 0, 0), ref actionObject2);
                // Trigger is 2 units deep along z, deeper than the BeatMan one.
                AddBoxCollider(new Vector3(0, 0, 0), new Vector3(1, 1, 2));

                actionObject1.AddComponent<HitPlayerWindow>();
                PrepareCharacterInitial(actionObject1);
                AddExclamationMark(true, 0f);
                break;
        }
    }
    /// <summary>
    /// Called once from Update after progress fills. Each case hides the bar, swaps or changes the
    /// spawned objects and usually calls CountExecution for score and level progress. DropeObjects
    /// and BeatMan set fullComplete without counting. Every path ends by resetting the walk
    /// controller.
    /// </summary>
    void CompletionTask(TASK_TYPE type) //Что произходит после выполнения задачи (визуально для пользователя)
    {
        switch (type)
        {
            
            case TASK_TYPE.WashWindow:
                // Removes any Rigidbody on the task object; the same step appears in most cases.
                Rigidbody riDirty = GetComponent<Rigidbody>();
                Destroy(riDirty);
                Destroy(actionObject1);
                imgProcess.enabled = false;
                InstantiateObject(windowName, "Windows/", windowPos, new Vector3(0, 0, 0), ref actionObject1);
                fullComplete = true;


                CountExecution(type);
                
                break;
            case TASK_TYPE.DropeObjects:
                Rigidbody riDrop = GetComponent<Rigidbody>();
                Destroy(riDrop);
                Destroy(actionObject1);
                // A closed window replaces the drop prop, rotated 270 degrees around x, at its own
                // small offset.
                InstantiateObject("ClosedWindow", "Windows/", new Vector3(0.045f, 0.125f, 0.215f), new Vector3(270,0,0), ref actionObject1);
                imgProcess.enabled = false;
                fullComplete = true;
                break;
            case TASK_TYPE.ReplaceGlass:
                Rigidbody riBroken = GetComponent<Rigidbody>();
                Destroy(riBroken);
                Destroy(actionObject1);
                imgProcess.enabled = false;

                actionObject1 = Resources.Load<GameObject>("Windows/" + windowName);
                actionObject1 = Instantiate(actionObject1, transform, false);
                actionObject1.transform.localPosition = windowPos;
                actionObject1.transform.localEulerAngles = new Vector3(0, 0, 0);

                fullComplete = true;

                CountExecution(type);
                break;

            case TASK_TYPE.BalloonExplosion:
                Rigidbody riBalloon = GetComponent<Rigidbody>();
                Destroy(riBalloon);
                Destroy(actionObject1);
                imgProcess.enabled = false;
                fullComplete = true;

                CountExecution(type);
                break;
            case TASK_TYPE.FixAntenna:
              
                // The antenna stays and is turned to a new angle, so its trigger is switched off
                // instead of being destroyed.
                actionObject1.transform.localEulerAngles = new Vector3(16, 0, -210);

                imgProcess.enabled = false;
                fullComplete = true;

                CountExecution(type);
                // Requires that GetComponent finds the BoxCollider added during setup.
                GetComponent<BoxCollider>().enabled = false;
                break;

            case TASK_TYPE.FixAds:

                Rigidbody riAds= GetComponent<Rigidbody>();
                Destroy(riAds);
                // The billboard prefab needs a BilboardLight; turning Flick off marks it fixed.
                BilboardLight bilboardLight = actionObject1.GetComponent<BilboardLight>();
                bilboardLight.Flick = false;
                imgProcess.enabled = false;
                fullComplete = true;

                CountExecution(type);
                break;

            case TASK_TYPE.ClosePipe:
                Rigidbody riTube = GetComponent<Rigidbody>();
                Destroy(riTube);
                imgProcess.enabled = false;

                // Searches the pipe's children for Plumbing, so the component can sit below the
                // root.
                Plumbing plumbing= actionObject1.GetComponentInChildren<Plumbing>();
                plumbing.Repaired = true;

                fullComplete = true;

                CountExecution(type);
                break;

            case TASK_TYPE.ExtinguishFire: //Если задача по тушению огню выполнена
                Destroy(actionObject1);
                imgProcess.enabled = false;
                
                fullComplete = true;

                CountExecution(type);

                // Without this the disabled task object would still hold an active trigger.
                GetComponent<BoxCollider>().enabled=false;

                break;
            case TASK_TYPE.ExtinguishFume: //Если задача по тушению дыма выполнена
                Rigidbody riFume = GetComponent<Rigidbody>();
                Destroy(riFume);
                Destroy(actionObject1);
                imgProcess.enabled = false;
                fullComplete = true;
                CountExecution(type);

                GetComponent<BoxCollider>().enabled = false;

                break;
            // The character is removed and the open window moves to windowPos. No counting or
            // reward happens for this type.
            case TASK_TYPE.BeatMan:
                Destroy(actionObject1);
                actionObject2.transform.localPosition = windowPos;
                imgProcess.enabled = false;
                fullComplete = true;
                break;
            case TASK_TYPE.SaveFromFire: //если задача по спасению от пожара выполнена
                Rigidbody ri = GetComponent<Rigidbody>();
                Destroy(ri);
                imgProcess.enabled = false;
                fullComplete = true;


                // Gravity is turned off here, but PrepareCharacterComplet below sets useGravity
                // true on the same Rigidbody.
                Rigidbody rigidbodyFireSaved = actionObject2.GetComponent<Rigidbody>();
                rigidbodyFireSaved.useGravity = false;

                CapsuleCollider capsuleColliderFired = actionObject2.GetComponent<CapsuleCollider>();
                capsuleColliderFired.isTrigger = false;

                Animator animatorFireSaved = actionObject2.GetComponent<Animator>();
                animatorFireSaved.SetBool("FireClose", false);

                // The rescued character is detached and placed 0.5 units behind the player on z,
                // with its scale set to 0.95.
                Vector3 firedPersonPos = player.transform.position;
                actionObject2.transform.SetParent(null);
                actionObject2.transform.localEulerAngles = new Vector3(0, 0, 0);
                actionObject2.transform.position = new Vector3(firedPersonPos.x, firedPersonPos.y, firedPersonPos.z - 0.5f);
                actionObject2.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);

                // Adds MobSaved with the reward for this task and restores the character's
                // physics.
                PrepareCharacterComplet(actionObject2);
                CountExecution(type);

                break;
            case TASK_TYPE.SaveFromFume: //если задача по спасению от дыма выполнена
                Rigidbody riFume2 = GetComponent<Rigidbody>();
                Destroy(riFume2);
                imgProcess.enabled = false;
                fullComplete = true;


                Rigidbody rigidbodyFumeSaved = actionObject2.GetComponent<Rigidbody>();
                rigidbodyFumeSaved.useGravity = true;

                CapsuleCollider capsuleColliderFumeed = actionObject2.GetComponent<CapsuleCollider>();
                capsuleColliderFumeed.isTrigger = false;

                Animator animatorFumeSaved = actionObject2.GetComponent<Animator>();
                animatorFumeSaved.SetBool("FireClose", false); 

                Vector3 fumedPersonPos = player.transform.position;
                actionObject2.transform.SetParent(null);
                actionObject2.transform.localEulerAngles = new Vector3(0, 0, 0);
                actionObject2.transform.position = new Vector3(fumedPersonPos.x, fumedPersonPos.y, fumedPersonPos.z - 0.5f);
                actionObject2.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);

                PrepareCharacterComplet(actionObject2);
                CountExecution(type);

                break;
            case TASK_TYPE.SaveFromFalling:                       //если задача по спасению от падения выполнена
                Rigidbody riFalling = GetComponent<Rigidbody>();
                Destroy(riFalling);

                imgProcess.enabled = false;
                fullComplete = true;


                Rigidbody rigidbodyFallSaved = actionObject2.GetComponent<Rigidbody>();
                rigidbodyFallSaved.useGravity = true;

                CapsuleCollider capsuleColliderFallSaved = actionObject2.GetComponent<CapsuleCollider>();
                capsuleColliderFallSaved.isTrigger = false;

                Animator animatorFallSaved = actionObject2.GetComponent<Animator>();

                 animatorFallSaved.SetBool("EscapeFromFire", false);

                Vector3 fallPersonPos = player.transform.position;
                actionObject2.transform.SetParent(null);
                actionObject2.transform.localEulerAngles = new Vector3(0, 0, 0);
                actionObject2.transform.position = new Vector3(fallPersonPos.x, fallPersonPos.y, fallPersonPos.z - 0.5f);
                actionObject2.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);

                PrepareCharacterComplet(actionObject2);
                CountExecution(type);
                break;

            case TASK_TYPE.SaveSuicide: 
                Rigidbody removeSuicide = GetComponent<Rigidbody>();
                Destroy(removeSuicide);

                imgProcess.enabled = false;
                fullComplete = true;

                Rigidbody rigidbodySuicideSaved = actionObject2.GetComponent<Rigidbody>();
                rigidbodySuicideSaved.useGravity = true;

                CapsuleCollider capsuleColliderSuicideSaved = actionObject2.GetComponent<CapsuleCollider>();
                capsuleColliderSuicideSaved.isTrigger = false;

                Animator animatorSuicideSaved = actionObject2.GetComponent<Animator>();                
                animatorSuicideSaved.SetBool("LiveOrNot", false);

                Vector3 suicidePersonPos = player.transform.position;
                actionObject2.transform.SetParent(null);
                actionObject2.transform.localEulerAngles = new Vector3(0, 0, 0);
                actionObject2.transform.position = new Vector3(suicidePersonPos.x, suicidePersonPos.y, suicidePersonPos.z - 0.5f);
                actionObject2.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                
                PrepareCharacterComplet(actionObject2);
                CountExecution(type);

                break;
            case TASK_TYPE.SaveCat:

                Rigidbody removeCat = GetComponent<Rigidbody>();
                Destroy(removeCat);

                imgProcess.enabled = false;
                Destroy(actionObject1);
                fullComplete = true;
                CountExecution(type);
                break;

            case TASK_TYPE.Fight:
                Destroy(actionObject1);
                imgProcess.enabled = false;

                fullComplete = true;

                CountExecution(type);
                break;


        }

        // Runs for every type, even those without a case, so the player always leaves the task
        // animation.
        playerWalk.Action = false;
        playerWalk.SpecActonName = type.ToString();
        playerWalk.SpecActionState = false;
        // After completion the player's pointer arrow is shown again.
        taskCounter.ShowArrowPointer();
    }

    /// <summary>
    /// Loads the prefab from Resources at path + name, instantiates it as a child with local
    /// transforms, and writes the instance back through the ref. A missing prefab makes Instantiate
    /// throw, because the load returns null.
    /// </summary>
    void InstantiateObject(string nameObject, string patch, Vector3 position, Vector3 rotation, ref GameObject actionObject) //метод для создания задачи
    {
        actionObject = Resources.Load<GameObject>(patch + nameObject);
        actionObject = Instantiate(actionObject, transform, false);
        actionObject.transform.localPosition = position;
        actionObject.transform.localEulerAngles = rotation;
    }


    /// <summary>
    /// Adds a trigger collider with an explicit center and size; several cases instead add one
    /// inline and set only its center.
    /// </summary>
    void AddBoxCollider(Vector3 center,Vector3 size) //Добавляем бокс коллайдер для игрока
    {
        BoxCollider boxCollider = gameObject.AddComponent<BoxCollider>();
        boxCollider.isTrigger = true;
        boxCollider.center = center;
        boxCollider.size = size;
    }

    /// <summary>
    /// Makes a spawned character a fixed scene prop: a trigger collider so the player passes
    /// through it, and a kinematic body so physics does not move it. Missing components are
    /// skipped.
    /// </summary>
    void PrepareCharacterInitial(GameObject character) // метод для создания игрового персонажа
    {
        CapsuleCollider capsuleCollider = character.GetComponent<CapsuleCollider>();
        Rigidbody rigidbody = character.GetComponent<Rigidbody>();
        PlayerManager playerManager = character.GetComponent<PlayerManager>();

        if (capsuleCollider != null)
        {
            capsuleCollider.isTrigger = true;            
        }

        if (rigidbody != null)
        {
            rigidbody.isKinematic = true;
        }

        if (playerManager != null)
        {
            // Removed at once, so a task starting later in this frame finds only the player's.
            DestroyImmediate(playerManager);
        }
    }

    /// <summary>
    /// Turns a rescued character back into a physical body and adds MobSaved, whose WriteOffMerit
    /// comes from the first table row matching this component's type (not a parameter).
    /// </summary>
    void PrepareCharacterComplet(GameObject character) //Метод для создания записи о спасении от игрового персонажа
    {
        CapsuleCollider capsuleCollider = character.GetComponent<CapsuleCollider>();
        Rigidbody rigidbody = character.GetComponent<Rigidbody>();
        PlayerManager playerManager = character.GetComponent<PlayerManager>();
        MobSaved mobSaved = character.AddComponent<MobSaved>();


        // Loop ends at the first match, so with no matching row WriteOffMerit keeps its default.
        for (int i = 0; i < taskData.Count; i++)
        {
            if (taskData[i].typeMerit==type)
            {
                mobSaved.WriteOffMerit = taskData[i].rewardSize;
                break;
            }


        }



        // A solid collider and a non-kinematic body with gravity let the character drop and
        // collide normally.
        if (capsuleCollider != null)
        {
            capsuleCollider.isTrigger = false;
        }

        if (rigidbody != null)
        {
            rigidbody.useGravity = true;
            rigidbody.isKinematic = false;
        }

        if (playerManager != null)
        {
            Destroy(playerManager);
        }
    }


    /// <summary>
    /// Matches the parent object's name against three building prefixes and sets window prefab
    /// names plus offsets. A missing parent throws on the first line. An unmatched name leaves the
    /// names null and the offsets zero.
    /// </summary>
    void SettingBasis() //задает нужные данные для работы контента в зависимости от его родительского объекта
    {
        // Substring checks are used, so a parent called "SM_Bld_Apartment_02 (3)" still matches
        // the second branch.
        string patch = gameObject.transform.parent.name;

        // Branches are tested in order and the first hit wins.
        if (patch.Contains("SM_Bld_Apartment_01"))
        {
            windowName = "SM_Bld_Apartment_01_Window02";
            windowNameDirt = "SM_Bld_Apartment_01_WindowDirt01";
            windowNameBroken = "SM_Bld_Apartment_01_WindowBroken01";

            windowPos = new Vector3(0, 0, 0);
            windowOpenPos = new Vector3(0, 1.25f, -0.2f);

            saveFromFirePos = new Vector3(0, -1.2f, -0.35f);


            gangstaPos = new Vector3(0.29f, -1.5f, -0.85f);

            saveCatPos = new Vector3(0, -0.65f, 0.15f);
        }
        else if (patch.Contains("SM_Bld_Apartment_02"))
        {
            windowName = "SM_Bld_Apartment_02_Window03";
            windowNameDirt = "SM_Bld_Apartment_02_WindowDirt01";
            windowNameBroken = "SM_Bld_Apartment_02_WindowBroken01";

            windowPos = new Vector3(-0.018f, -0.311f, -0.132f);
            windowOpenPos = new Vector3(-0.018f, 0.94f, -0.132f);

            saveFromFirePos = new Vector3(0, -1.2f, -0.35f);
            
            gangstaPos = new Vector3(0.29f, -1.5f, -0.95f);

            saveCatPos = new Vector3(0, -0.97f, 0.12f);

        }
        else if (patch.Contains("SM_Bld_Apartment_03"))
        {
            windowName = "SM_Bld_Apartment_03_Window02";
            windowNameDirt = "SM_Bld_Apartment_03_WindowDirt02";
            windowNameBroken = "SM_Bld_Apartment_03_WindowBriken02";

            windowPos = new Vector3(0, 0, 0);
            windowOpenPos = new Vector3(0, 1.25f, -0.2f);

            saveFromFirePos = new Vector3(0, -1.2f, -0.35f);

            gangstaPos = new Vector3(0.2f, -1.5f, -0.86f);

            saveCatPos = new Vector3(0, 1.73f, 0.15f);

        }
    }





    /// <summary>
    /// Adds one to the first level condition equal to this type, then gives the reward, refreshes
    /// the task UI and may open the first-task hint.
    /// </summary>
    void CountExecution(TASK_TYPE taskForCount) //получает задачу и отправляет  LevelSystem записаться тест 
    {
        // Example: conditions [ExtinguishFire, SaveCat, SaveCat] and a completed SaveCat give n =
        // 1, so only counter 1 grows; counter 2 never does.
        int n=taskCounter.FinalLevelConditions.IndexOf(taskForCount);
        if (n != -1)
        {
            taskCounter.CurrentFinalLevelConditionsCount[n]++;
        }
        else
        {
            //Когда много задач повторяються то уже нет смысла записывать в одно и то же место
        }

        
        

        // Reward is added even when the type is not among the level conditions.
        GiveReward(taskForCount);

        TaskAdjusterUI taskAdjusterUI = FindObjectOfType<TaskAdjusterUI>();
        taskAdjusterUI.ShowComplitedTasks();

        // Opens hint 1 when the manager reports that hint as not yet shown; the scene must contain
        // a Hint_FirstTask.
        if (!taskCounter.TutorialHintFirstTask(1))
        {
            Hint_FirstTask hintFirstTask = FindObjectOfType<Hint_FirstTask>();
            hintFirstTask.OpenHint(1);
        }
    }

    /// <summary>
    /// Adds the first matching row's rewardSize to the level score, or 0 when no row matches.
    /// </summary>
    void GiveReward(TASK_TYPE taskType) // Дает награду первая в списке
    {
        PlayerLevelScore playerLevelScore = FindObjectOfType<PlayerLevelScore>();
        int reward = 0;
        for (int i = 0; i < taskData.Count; i++)
        {
            if (taskData[i].typeMerit== taskType)
            {
                reward = taskData[i].rewardSize;
                break;
            }
        }

        playerLevelScore.LevelScore += reward; 


    }

    /// <summary>
    /// Scans every row without stopping, so with two rows for one type the later row's time is
    /// used. No match leaves taskTime unchanged.
    /// </summary>
    void SetTaskTime(TASK_TYPE taskType) //Время выполнения задачи
    {
      
        for (int i = 0; i < taskData.Count; i++)
        {
           if (taskType== taskData[i].typeMerit)
            {
                taskTime = taskData[i].taskTime;
            }
        }

        

    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, giving indices 0 to 15 here.
    /// Character_Male_Jacket is listed twice, so it is picked with 2 in 16 odds and every other
    /// name with 1 in 16.
    /// </summary>
    string ChooseCharacter() // Выбрать рандомного персонажа
    {
        string[] characters = {"Character_GamerGirl", "Character_Grandma", "Character_Grandpa_01",
                            "Character_HipsterGirl", "Character_Hobo", "Character_Paramedic", "Character_ShopKeeper",
                            "Character_SummerGirl", "Character_Tourist", "Character_Female_Coat", "Character_Male_Jacket",
                            "Character_BusinessMan_Shirt", "Character_BusinessMan_Suit","Character_BusinessWoman",
                            "Character_Female_Jacket", "Character_Male_Jacket"};
        // Each call draws a new index, so two calls can return different characters.
        int i = Random.Range(0, characters.Length);

        string Character = characters[i];

        if (characters[i] != null)
        {
            return Character;
        }
        else
            return "error";

    }
    /// <summary>
    /// Nine names, the first nine of the list above, each with a 1 in 9 chance.
    /// </summary>
    string ChooseCharacterStandard() // Выбрать рандомного персонажа
    {
        string[] characters = {"Character_GamerGirl", "Character_Grandma", "Character_Grandpa_01",
                            "Character_HipsterGirl", "Character_Hobo", "Character_Paramedic", "Character_ShopKeeper",
                            "Character_SummerGirl", "Character_Tourist"};
        int i = Random.Range(0, characters.Length);

        string Character = characters[i];

        if (characters[i] != null)
        {
            return Character;
        }
        else
            return "error";

    }





    /// <summary>
    /// With add true it copies the current exclamationMark object into a new child at (0.25, -0.35,
    /// 0.35 + deltaZ) and keeps the copy in the field. With add false it deactivates whatever the
    /// field holds.
    /// </summary>
    void AddExclamationMark(bool add, float deltaZ) //добавить восклицательный знак
    {
        if (add)
        {
            if (exclamationMark != null)
            {
                exclamationMark.SetActive(true);
                // After this assignment the field points at the spawned copy, so later hide calls
                // act on the visible mark.
                exclamationMark = Instantiate(exclamationMark, transform);
                exclamationMark.transform.localPosition = new Vector3(0.25f, -0.35f, 0.35f + deltaZ);
            }
        }
        else
        {
            // Reads the field without a null check.
            exclamationMark.SetActive(false);
        }
    }

    /// <summary>
    /// Null-guarded hide for callers outside this class.
    /// </summary>
    public void HideExclamationMark()
    {
        if (exclamationMark != null)
        {
            exclamationMark.SetActive(false);
        }
    }

    /// <summary>
    /// Returns one of the two bounds and never an angle between them. Example with (0, 180): the
    /// median is 90, and Random.Range gives 0 to 179, so 180 comes back for 91 to 179 (89 of 180
    /// draws) and 0 otherwise.
    /// </summary>
    float RandomRotate(int angle1, int angle2) //Высчитать рандомный угол
    {
        // The division is on ints before the float conversion, so (0, 5) gives 2 and not 2.5.
        float medianAngle= (angle1+ angle2)/2;
        float resultAngle = 0;
        if (Random.Range(angle1, angle2)> medianAngle)
        {
            resultAngle = angle2;
        }
        else
        {
            resultAngle = angle1;
        }
        return resultAngle;
    }

    /// <summary>
    /// True for the four rescue types that use a cradle slot and spawn a character to carry off.
    /// </summary>
    bool SaveCharacterTask() //Является ли задача по спасению персонажа
    {
        bool saveCharacter=false;
        if (type == TASK_TYPE.SaveFromFalling
            || type == TASK_TYPE.SaveFromFire
            || type == TASK_TYPE.SaveFromFume
            || type == TASK_TYPE.SaveSuicide)
        {
            saveCharacter = true;
        }
        return saveCharacter;
    }
}
