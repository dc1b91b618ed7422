/*
 * Runs a cloud spawner in one of two modes. A moving spawner creates a random prefab from `clouds`
 * as a child whenever it has none. It slides the cloud along its local x, halts it for stayTime
 * near x 0 while flashing a random child collider, and destroys it beyond |x| 20 so the next step
 * spawns another. A static spawner places one cloud at its local origin in Start, then FixedUpdate
 * toggles its first collider and the audio on a PingPong cycle. On every spawn, each collider
 * found is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class Cloud : MonoBehaviour
{

    [SerializeField] private bool staticCloud;
    [SerializeField] private List<GameObject> clouds;
    BoxCollider[] flashLights;
    BoxCollider flash;
    GameObject cloud;
    AudioSource audio;
    [SerializeField] private float speed;
    [SerializeField] private float flashTime;
    [SerializeField] private float stayTime;
    private float speedMultiplayer;
    private float currentStayTime;
    private float currentFlashTime;
    private bool choiseFlash;
    private bool audioIsPlaying;
    Vector3 cloudStartPosition;
    // Start is called before the first frame update
    void Start()
    {
        speedMultiplayer = 1.0f;
        currentFlashTime = 0.0f;
        currentStayTime = stayTime;
        // SetDirection runs before the first spawn, so the speed sign and cloudStartPosition are
        // already set when InstanteCloud uses them.
        SetDirection();
        InstanteCloud();
        audio = GetComponent<AudioSource>();

    }

    private void FixedUpdate()
    {
        if (!staticCloud)
        {
            InstanteCloud();
            MoveCloud();
            DestroyCloud();
        }
        else
        {
            FlashingStaticCloud();
        }
    }

    void InstanteCloud()
    {
        if (cloud == null && !staticCloud)
        {
            // Random.Range with ints excludes the maximum, so the index is 0 to Count-1; an empty
            // list makes the indexing throw.
            int index = Random.Range(0, clouds.Count);
            cloud = Instantiate(clouds[index], transform);
            // A spawner at exactly x 0 puts the cloud on itself; otherwise the cloud starts at
            // cloudStartPosition, x 8 or -8 on the opposite side.
            cloud.transform.position = transform.position.x == 0.0f ? transform.position : cloudStartPosition;
            // GetComponentsInChildren skips inactive objects by default, so this list is captured
            // before deactivation and still holds the colliders afterwards.
            flashLights = GetComponentsInChildren<BoxCollider>();         
            foreach(BoxCollider obj in flashLights)
            {
                obj.gameObject.SetActive(false);
            }
        }
        else if (cloud == null && staticCloud)
        {
            int index = Random.Range(0, clouds.Count);
            cloud = Instantiate(clouds[index], transform);
            cloud.transform.localPosition = new Vector3(0, 0, 0);
            flashLights = GetComponentsInChildren<BoxCollider>();
            foreach (BoxCollider obj in flashLights)
            {
                obj.gameObject.SetActive(false);
            }
        }
    }

    void MoveCloud()
    {
        if (cloud != null)
        {
            cloud.transform.Translate(new Vector3(speed * speedMultiplayer * Time.deltaTime, 0, 0));
            // Inside the centre window the multiplier 0 halts the cloud and flashes run until
            // currentStayTime is used up. The multiplier then returns to 1 and the cloud leaves;
            // the stay time is refilled only when the cloud is destroyed.
            if (CheckPosition() && currentStayTime > 0.0f)
            {
                currentStayTime -= Time.deltaTime;
                speedMultiplayer = 0.0f;
                Flashing();
            }
            else
            {
                speedMultiplayer = 1.0f;
            }
        }
    }

    void SetDirection()
    {
        // A spawner left of centre negates speed and starts clouds at x 8, and one right of centre
        // starts them at -8. At x 0 neither changes.
        if(transform.position.x < 0.0f)
        {
            speed = -speed;
            cloudStartPosition = new Vector3(8, transform.position.y, transform.position.z);
        }
        else if(transform.position.x > 0.0f)
        {
            cloudStartPosition = new Vector3(-8, transform.position.y, transform.position.z);
        }
    }

    void Flashing()
    {
        // When the timer runs out, one random collider object is shown with its collider disabled
        // and the timer resets to flashTime. The collider is enabled once under 1 second remains.
        // With flashTime 3, it stays disabled for 2 s and enabled for 1 s.
        currentFlashTime -= Time.deltaTime;
        if(currentFlashTime < 0)
        {
            choiseFlash = true;
        }
        if (currentFlashTime < 0 && choiseFlash)
        {
            foreach (BoxCollider obj in flashLights)
            {
                obj.gameObject.SetActive(false);
            }
            int index = Random.Range(0, flashLights.Length);
            flash = flashLights[index];
            flash.gameObject.SetActive(true);
            flash.enabled = false;
            choiseFlash = false;
            currentFlashTime = flashTime;
        }

        if (currentFlashTime < 1.0f && flash != null)
        {
            flash.enabled = true;
        }
    }

    void FlashingStaticCloud()
    {
        // PingPong bounces between 0 and flashTime. With flashTime 2, values below 1 show the
        // first collider and start the audio, and values above 1 hide it and stop the audio.
        float time = Mathf.PingPong(Time.time, flashTime);
        if (time < flashTime / 2.0f)
        {
            flashLights[0].gameObject.SetActive(true);
            PlayAudio();
        }
        else if (time > flashTime / 2.0f) 
        {
            flashLights[0].gameObject.SetActive(false);
            audio.Stop();
            audioIsPlaying = false;
        }
    }

    bool CheckPosition()
    {
        bool isTime = false;
        float cloudPosition = cloud.transform.position.x;
        // The window is 0 < |x| < 0.5, so a cloud sitting exactly at x 0 does not count.
        if (Mathf.Abs(cloudPosition) > 0.0f && Mathf.Abs(cloudPosition) < 0.5f)
        {
            isTime = true;
        }
        return isTime;
    }

    void DestroyCloud()
    {
        if (cloud != null)
        {
            if (Mathf.Abs(cloud.transform.position.x) > 20)
            {
                // After Destroy, Unity's null check on `cloud` turns true, which lets
                // InstanteCloud spawn the next cloud.
                Destroy(cloud);
                currentStayTime = stayTime;
            }
        }
    }

    void PlayAudio()
    {
        // The flag makes Play start only once per lit half, instead of restarting every step.
        if(audioIsPlaying == false)
        {
            audioIsPlaying = true;
            audio.Play();
        }
    }
}
