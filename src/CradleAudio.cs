/*
 * Plays the object's AudioSource while the scene's CradleController reports movement and stops it
 * when movement ends. The audioIsPlaying flag makes Play and Stop fire only when CradleMove
 * changes, not every frame.
 */
using UnityEngine;

public class CradleAudio : MonoBehaviour
{
    private CradleController cc;
    private AudioSource audioSource;
    private bool audioIsPlaying;
    // Start is called before the first frame update
    void Start()
    {
        cc = FindObjectOfType<CradleController>();
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (cc != null)
        {
            if (audioIsPlaying == false && cc.CradleMove == true)
            {
                audioIsPlaying = true;
                audioSource.Play();
            }
            else if (audioIsPlaying == true && cc.CradleMove == false)
            {
                audioIsPlaying = false;
                audioSource.Stop();
            }
        }
    }
}
