/*
 * When anything with PlayerHealth enters this trigger, it plays a sound, applies
 * CollisionDetector's Damage and gives an upward impulse of 2.5. The entering object must also
 * have a Rigidbody.
 */
using UnityEngine;

public class HitHammer : CollisionDetector
{
    AudioSource audio;
    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        PlayerHealth playerHealth = other.gameObject.GetComponent<PlayerHealth>();
        if (playerHealth != null)
        {
            audio.Play();
            playerHealth.HitPlayer(Damage);
            other.GetComponent<Rigidbody>().AddForce(new Vector3(0, 2.5f, 0), ForceMode.Impulse);
        }
    }
}
