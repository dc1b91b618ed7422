/*
 * Equips a character with a gun on its left hand bone and shifts and mirrors the character by
 * which side of x = 0 it stands. Public hooks switch the gun's box collider on and off and start
 * or stop a non-looping gunshot sound.
 */
using UnityEngine;

public class Shoot : MonoBehaviour
{
    private readonly float hideTime = 3f;
    private readonly float shootTime = 1f;

    private Animator animator;
    private GameObject gun;
    private Transform hand;
    private BoxCollider gunBullet;

    private AnimatorClipInfo[] m_CurrentClipInfo;

    private float currentHideTime;
    private float currentShootTime;
    private bool onPosition;
    private bool shoot;
    private bool hide;
    private AudioSource audio;
    private bool audioIsPlaying;

    private string currentClipame;

    void Start()
    {
        currentShootTime = shootTime;
        animator = GetComponent<Animator>();
        animator.SetBool("ActionShoot", true);
        gun = Resources.Load<GameObject>("Props/Gun");
        hand = animator.GetBoneTransform(HumanBodyBones.LeftHand);
        audio = GetComponent<AudioSource>();
        // The gun is parented to the hand so it follows the animated bone, and the offset below is
        // local to that bone while the rotation is set in world space.
        gun = Instantiate(gun, hand.transform);
        gun.transform.localPosition = new Vector3(-0.07f, -0.072f, 0.02f);
        gun.transform.eulerAngles = new Vector3(193f, 167f, 111f);
        gunBullet = gun.GetComponent<BoxCollider>();
        currentHideTime = hideTime;
        SetPosition();
    }

    private void SetPosition()
    {
        var position = transform.position;
        // The character moves toward x = 0: one on the right shifts 0.5 left, one on the left
        // shifts 1 right and is mirrored by a negative x scale, and one at exactly 0 stays put.
        if (position.x > 0)
        {
            gameObject.transform.position = new Vector3(position.x - 0.5f, position.y, position.z);
        }
        else if (position.x < 0)
        {
            gameObject.transform.position = new Vector3(position.x + 1f, position.y, position.z);
            gameObject.transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    public void ShootEvent()
    {
        gunBullet.enabled = true;
        PlayAudio();
        // Clearing the flag right after playing lets the next call restart the sound.
        audioIsPlaying = false;
    }

    public void DisaleGanCollider()
    {
        gunBullet.enabled = false;
    }

    public void StopShoot()
    {
        StopAudio();
    }

    private void PlayAudio()
    {
        if (!audioIsPlaying)
        {
            audio.loop = false;
            audioIsPlaying = true;
            audio.Play();
        }
    }

    private void StopAudio()
    {
        audioIsPlaying = false;
        audio.Stop();
    }
}
