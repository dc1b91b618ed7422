/*
 * Makes a live cable alternate between dangerous and idle phases timed by cableBlinkTime. While
 * live, its outline flickers, its child box colliders are enabled and its sound starts once. While
 * idle, the outline, colliders and sound are off. Start passes the damage value to every child
 * CollisionDetector.
 */
using UnityEngine;

public class PowerCable : MonoBehaviour
{
    [SerializeField]
    private float cableBlinkTime;
    [SerializeField]
    private float damage;
    private Renderer rend;
    private BoxCollider[] colliders;
    AudioSource audio;

    private bool bloom;
    private bool audioIsPlaying;
    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponent<Renderer>();
        rend.material.shader = Shader.Find("Outline/Custom");
        colliders = GetComponentsInChildren<BoxCollider>();
        audio = GetComponent<AudioSource>();
        var takeDamageCollider = GetComponentsInChildren<CollisionDetector>();
        foreach (var item in takeDamageCollider)
        {
            // Copied once, so later changes to damage do not reach the detectors.
            item.Damage = damage;
        }
    }

    // Update is called once per frame
    void Update()
    {
        Blink();
    }
    void Blink()//Отвечает за блик
    {
        // PingPong spans 2T seconds; below T/2 is live, so with T = 2 the cable is live 0–1 s,
        // idle 1–3 s, live 3–5 s.
        float cycle = Mathf.PingPong(Time.time, cableBlinkTime);
        if (cycle < cableBlinkTime / 2)
        {
            bloom = true;
        }
        else if (cycle > cableBlinkTime / 2)
        {
            bloom = false;
        }

        if (bloom)
        {
            // The outline width swings between 0 and 0.04 within 0.08 seconds.
            float emission = Mathf.PingPong(Time.time, 0.04f);
            rend.material.SetFloat("_Outline", emission);
            foreach (var item in colliders)
            {
                item.enabled = true;
            }
            PlayAudio();
        }
        else if (bloom == false)
        {
            rend.material.SetFloat("_Outline", 0f);
            foreach (var item in colliders)
            {
                item.enabled = false;
            }
            audio.Stop();
            audioIsPlaying = false;
        }
    }
    private void PlayAudio()//Запускает звук для провода
    {
        if (audioIsPlaying == false)
        {
            // The flag keeps Play from restarting the clip every frame of a live phase.
            audioIsPlaying = true;
            audio.Play();
        }
    }
}
