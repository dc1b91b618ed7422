/*
 * Applies an obstacle's effect when the player touches it, chosen by the serialized typeCollision.
 * Fatal obstacles call HitPlayer on the other object's PlayerHealth and push its Rigidbody upward,
 * either on each trigger entry or, through collisions, once per obstacle. Dirt obstacles make the
 * overlay Image under the main camera fully opaque and hand its fade to that Image's FadeDirt
 * component. FadeDirtCorutine and FadeDirt are alternative fades that work on the same overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionDetector : MonoBehaviour
{
    Image dirtImage;
    [SerializeField] private Type_Collision typeCollision;
    [SerializeField] private float fadeTime;
    [SerializeField] private float damage;
    private float currentFadeTime;
    private bool startFade;
    private bool playerHavedDamage;
    public enum Type_Collision
    {
        Fatal,
        Dirt
    }

    public float Damage
    {
        set
        {
            damage = value;
        }
        get
        {
            return damage;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // This takes the first Image under the object tagged MainCamera, so that object must exist
        // when Start runs.
        dirtImage = GameObject.FindGameObjectWithTag("MainCamera").transform.GetComponentInChildren<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(typeCollision == Type_Collision.Fatal)
        {
            PlayerHealth p_h = other.GetComponent<PlayerHealth>();
            if(p_h != null)
            {
                // Only a player with health left is hit. The 2.5 impulse along world y goes to the
                // other object's Rigidbody, which must be present.
                if(p_h.CurrentHealth > 0)
                {
                    p_h.HitPlayer(damage);
                    other.GetComponent<Rigidbody>().AddForce(new Vector3(0, 2.5f, 0), ForceMode.Impulse);
                }          
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (typeCollision == Type_Collision.Dirt)
        {
            if(other.gameObject.GetComponent<PlayerManager>() != null)
            {
                // Alpha 255 makes the overlay fully opaque before FadeDirt starts lowering it.
                dirtImage.color = new Color32(255,255,255,255);
                dirtImage.gameObject.GetComponent<FadeDirt>().StartFadeDirt(fadeTime);
            }
        }
        
        if(typeCollision == Type_Collision.Fatal)
        {
            // playerHavedDamage is set once and never cleared here, so the collision path damages
            // only one time per obstacle. The trigger path has no such limit.
            if(!playerHavedDamage)
            {
                PlayerHealth p_h = other.gameObject.GetComponent<PlayerHealth>();
                if(p_h != null)
                {
                    if(p_h.CurrentHealth > 0)
                    {
                        playerHavedDamage = true;
                        p_h.HitPlayer(damage);
                        other.gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 2.5f, 0), ForceMode.Impulse);
                    }
                }
            }
        }
    }

    IEnumerator FadeDirtCorutine()
    {
        float alpha = 255;
        // Alpha drops by 5 after each wait of at least 0.01 s. The last value written is 30,
        // because 25 ends the loop.
        while(alpha > 25)
        {
            dirtImage.color = new Color32(255, 255, 255, Convert.ToByte(alpha));
            yield return new WaitForSeconds(0.01f);
            alpha -= 5;
        }
    }

    void FadeDirt()
    {
        if(startFade)
        {
            currentFadeTime -= Time.deltaTime;
            // Alpha follows the remaining share of fadeTime; with fadeTime 2 and 1 s left, it is
            // 127.5, which Convert.ToByte rounds to 128.
            float alpha = 255 * currentFadeTime / fadeTime;
            // Below 30 the alpha is forced to 0 and the obstacle destroys itself. Clamping also
            // keeps Convert.ToByte from receiving a negative value as the timer passes zero.
            if (alpha < 30)
            {
                alpha = 0;
                dirtImage.color = new Color32(255, 255, 255, Convert.ToByte(alpha));
                Destroy(gameObject);
            }
            dirtImage.color = new Color32(255, 255, 255, Convert.ToByte(alpha));
        }
    }
}
