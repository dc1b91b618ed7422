/*
 * Tracks the player's health and mirrors it on the HUD slider. At zero health the character mesh
 * is swapped for a frozen ragdoll, and after showRagdollTime seconds at zero LostGame.ShowPanel is
 * called. ContinueGame restores full health and the character, then grants 3 seconds of blinking
 * invulnerability during which HitPlayer does nothing. Drifting more than 1.5 units from the
 * cradle deals 1000 damage.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    [SerializeField]
    private Slider healthSlider;
    LostGame lg;
    private float startHealth;
    private float currentHealth;
    private float pastHealth;
    private float showRagdollTime = 1f;
    private float immortality;
    private float curretnImmortality;
    private float currentRagdollTime;
    private bool ragdollEnabled;
    private bool iddqd;

    GameObject ragdoll;
    GameObject playerObj;
    SkinnedMeshRenderer playerMesh;
    GameObject cradle;
    AudioSource audio;
    AudioClip playerHurt;
    AudioClip playerFall;
    // Start is called before the first frame update
    void Start()
    {

        healthSlider = GameObject.Find("HUD/Slider").GetComponent<Slider>();
        // startHealth and currentHealth stay 0 unless the Health setter ran before this Start.
        healthSlider.maxValue = startHealth;
        healthSlider.value = currentHealth;
        // Synced here so ViewSlider does not rewrite the slider on the first step.
        pastHealth = currentHealth;
        cradle = GetComponentInParent<CradleController>().gameObject;
        lg = FindObjectOfType<LostGame>();
        currentRagdollTime = showRagdollTime;
        RagdollSearch();
        MeshSearch();
        immortality = 3f;
        curretnImmortality = immortality;

        audio = gameObject.AddComponent<AudioSource>();
        playerHurt = Resources.Load<AudioClip>("Audio/PlayerHurt");
        playerFall = Resources.Load<AudioClip>("Audio/CharacterFallsDown");
    }
    void FixedUpdate()
    {
        ViewSlider();
        PlayerFall();
        LoseGame();
    }
    private void Update()
    {
        ImmortalityTimer();
    }
    /// <summary>
    /// Вызывается в LevelsSettings
    /// </summary>
    public float Health
    {
        set { startHealth = value; currentHealth = value; }

    }
    /// <summary>
    /// Количество жизней, вывести в HUD
    /// </summary>
    public float CurrentHealth
    {
        get { return currentHealth; }
    }
    /// <summary>
    /// Нанести обищий урон персонажу
    /// </summary>
    /// <param name="damage"> Количество нанесенного урона</param>
    public void HitPlayer(float damage)
    {
        if (iddqd == false)
        {
            // Damage that would reach or pass zero clamps health to 0 and enables the ragdoll:
            // health 3 and damage 5 give 0, not -2.
            if (currentHealth - damage <= 0)
            {
                currentHealth = 0;
                RagdollEnable();
            }
            else
            {
                currentHealth -= damage;
            }
            PlayAudio(playerHurt);
        }
    }
    private void ViewSlider()
    {
        if (currentHealth != pastHealth)
        {
            pastHealth = currentHealth;
            healthSlider.value = currentHealth;
        }
    }
    private void LoseGame()//Вызывается при проигрыше
    {
        // Called from FixedUpdate, so deltaTime is the fixed step; from 1 second it reaches 0
        // after about one second of zero health. After that, ShowPanel is called on every step.
        if (currentHealth <= 0)
        {
            currentRagdollTime -= Time.deltaTime;
            if (currentRagdollTime <= 0)
            {
                lg.ShowPanel();
            }
        }
        else
        {
            // Health above zero, for example after ContinueGame, rearms the full delay.
            currentRagdollTime = showRagdollTime;
        }
    }
    /// <summary>
    /// Вызывается в LostGAme
    /// </summary>
    public void ContinueGame()
    {
        currentHealth = startHealth;
        RagdollDisable();
        Time.timeScale = 1f;
        // Starts the invulnerability window run by ImmortalityTimer.
        iddqd = true;
    }
    private void RagdollSearch()//Предзагрузка
    {
        // Takes the first child Animator whose object is tagged Ragdoll and hides it until death;
        // with no match, ragdoll stays null.
        var list = GetComponentsInChildren<Animator>();
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].transform.CompareTag("Ragdoll"))
            {
                ragdoll = list[i].gameObject;
                ragdoll.SetActive(false);
                break;
            }
        }
    }
    private void MeshSearch()//Предзагрузка
    {
        var list = GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < list.Length; i++)
        {
            // The first skinned mesh whose parent is not tagged Ragdoll is taken as the living
            // character, used for swapping and blinking.
            if (list[i].transform.parent.CompareTag("Ragdoll") == false)
            {
                playerObj = list[i].gameObject;
                playerMesh = playerObj.GetComponent<SkinnedMeshRenderer>();
                break;
            }
        }
    }
    private void RagdollEnable()
    {
        Animator ragdollAnim = ragdoll.GetComponent<Animator>();
        playerObj.SetActive(false);
        ragdoll.SetActive(true);
        ragdollAnim.speed = 0;
        // Playing at normalized time 10 with speed 0 and then disabling the animator leaves the
        // bones in that pose instead of being animated.
        ragdollAnim.Play("Idle", 0, 10f);
        ragdoll.transform.position = transform.position;
        ragdollAnim.enabled = false;
        ragdollEnabled = true;
    }
    private void RagdollDisable()
    {
        ragdoll.GetComponent<Animator>().enabled = true;
        ragdoll.SetActive(false);
        // The mesh object's parent is put back under the cradle at its local origin before the
        // mesh is shown again.
        playerObj.transform.parent.SetParent(cradle.transform);
        playerObj.transform.parent.transform.localPosition = new Vector3(0f, 0f, 0f);
        playerObj.SetActive(true);
        ragdollEnabled = false;
    }
    /// <summary>
    /// Мигание персонажа при респавне
    /// </summary>
    private void ImmortalityTimer()//Мигание при смерти
    {
        if (iddqd)
        {
            curretnImmortality -= Time.deltaTime;
            // PingPong over 0.25 has a 0.5 second period; above 0.125 the mesh shows, so it is on
            // for 0.25 s and off for 0.25 s.
            if (Mathf.PingPong(Time.time, 0.25f) > 0.125f)
            {
                playerMesh.enabled = true;
            }
            else
            {
                playerMesh.enabled = false;
            }
            if (curretnImmortality < 0)
            {
                // The mesh is forced visible when the window ends and the timer is rearmed for the
                // next revive.
                playerMesh.enabled = true;
                iddqd = false;
                curretnImmortality = immortality;
            }
        }
    }
    private void PlayerFall()//Проверка для провала когда сбрасывают рэгдолл
    {
        if (ragdollEnabled == false)
        {
            var distance = Vector3.Distance(cradle.transform.position, playerObj.transform.position);
            // Once the resulting hit enables the ragdoll, ragdollEnabled stops this check from
            // repeating.
            if (distance > 1.5f)
            {
                HitPlayer(1000);
                gameObject.transform.parent = null;
                PlayAudio(playerFall);
            }
        }
    }
    private void PlayAudio(AudioClip clip)
    {
        // One AudioSource is shared, so a new clip cuts off the one playing.
        audio.clip = clip;
        audio.playOnAwake = true;
        audio.loop = false;
        audio.Play();
    }
}
