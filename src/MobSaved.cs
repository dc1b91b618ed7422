using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MobSaved : MonoBehaviour
{
    private bool characterLost;
    private int writeOffMerit;

    CradleController cradle;
    CradleData cradleData;
    AudioSource audio;
    AudioClip characterFall;
    // Start is called before the first frame update
    void Start()
    {
        cradle = FindObjectOfType<CradleController>();
        cradleData = cradle.gameObject.GetComponent<CradleData>();
        audio = gameObject.AddComponent<AudioSource>();
        characterFall = Resources.Load<AudioClip>("Audio/CharacterFallsDown");
    }

    // Update is called once per frame
    void Update()
    {
        GetDistance();
    }
    /// <summary>
    /// More than 1.8 units from the cage counts as fallen off. characterLost makes the penalty and
    /// sound happen only once.
    /// </summary>
    private void GetDistance()//Определяет поднят ли пассажир на клетку
    {
        if (!characterLost &&
            Vector3.Distance(transform.position, cradle.gameObject.transform.position) > 1.8f)
        {
            characterLost = true;
            // Started by name, so the string must match the coroutine's method name exactly.
            StartCoroutine("DeastroyCharacter");
            PlayAudio(characterFall);
        }
    }

    /// <summary>
    /// Уничтожает потерянного пассажира
    /// </summary>
    /// <returns></returns>
    private IEnumerator DeastroyCharacter()
    {
        // writeOffMerit stays 0 unless WriteOffMerit was set, and then no points are taken.
        FindObjectOfType<PlayerLevelScore>().LevelScore -= writeOffMerit;//В MobSaved
        cradleData.CurrentCradleCapacity--;
        // The passenger stays 4 s so the fall can be seen before it is destroyed.
        yield return new WaitForSeconds(4f);
        Destroy(gameObject);
    }
    /// <summary>
    /// Баллы за потерянного пассажира
    /// </summary>
    public int WriteOffMerit
    {
        set
        {
            writeOffMerit = value;
        }
    }
    private void PlayAudio(AudioClip clip)
    {
        audio.clip = clip;
        audio.playOnAwake = true;
        audio.loop = false;
        audio.Play();
    }
}
