/*
 * Runs a leaking pipe that alternates between spraying and dry phases, each lasting about
 * initialTime seconds. While it sprays, the water collider and effect are on, and a parent audio
 * source playing the clip named ClosePipeIdle is unpaused. During the dry phase all of these are
 * off or paused. A player entering the spray is knocked upward and damaged. Setting Repaired keeps
 * the water off for as long as it stays true.
 */
using UnityEngine;

public class Plumbing : MonoBehaviour
{
    [SerializeField]
    private GameObject waterFX;
    [SerializeField]
    private float initialTime;
    [SerializeField]
    private float damage;
    private float currentTime;
    private bool active;
    private bool repaired;
    private Collider waterCollider;

    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        // Starting full with active true makes the first phase a spray.
        currentTime = initialTime;
        audio = GetComponentInParent<AudioSource>();
        waterCollider = GetComponent<Collider>();
        active = true;
        repaired = false;
    }

    // Update is called once per frame
    void Update()
    {
        Counter();
    }
    private void OnTriggerEnter(Collider other)
    {
        // The collider is enabled only while spraying, so hits only land then.
        PlayerHealth health = other.GetComponent<PlayerHealth>();
        if (health != null)
        {
            var rb = health.GetComponent<Rigidbody>();
            // The upward impulse is applied before the damage, which may turn on the ragdoll.
            rb.AddForce(new Vector3(0, 2.5f, 0), ForceMode.Impulse);
            health.HitPlayer(damage);
        }
    }
    private void Counter()//Таймер
    {
        if (repaired == false)
        {
            // Counts down while spraying, then counts back up while dry. active stays false until
            // the time reaches initialTime.
            if (currentTime > 0 && active == true)
            {
                currentTime -= Time.deltaTime;
                waterCollider.enabled = true;
                waterFX.SetActive(true);
                // Audio is only touched when the clip is ClosePipeIdle; any other clip is left
                // alone.
                if (audio.clip != null && audio.clip.name == "ClosePipeIdle")
                {
                    audio.UnPause();
                }
            }
            else if (currentTime < initialTime)
            {
                active = false;
                currentTime += Time.deltaTime;
                waterCollider.enabled = false;
                waterFX.SetActive(false);
                if (audio.clip != null && audio.clip.name == "ClosePipeIdle")
                {
                    audio.Pause();
                }
            }
            else if (currentTime >= initialTime)
            {
                // The dry count is full, so spraying resumes on the next frame.
                active = true;
            }
        }
        else if (repaired == true)
        {
            // Enforced every frame, so water stays off even if the timer was mid-spray.
            waterCollider.enabled = false;
            waterFX.SetActive(false);
        }
    }
    private void GetAudioName()
    {
        if (audio.clip != null && audio.clip.name == "ClosePipeIdle")
        {
            audio.Pause();
        }
    }
    public bool Repaired
    {
        set { repaired = value; }
    }
}
