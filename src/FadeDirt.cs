using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeDirt : MonoBehaviour
{
    private Image dirtImage;
    private float currentFadeTime;
    // Use this for initialization
    void Start()
    {
        dirtImage = GetComponentInChildren<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Fades alpha from 255 one step every 0.05 s. For example, fadeTime 1 gives 20 steps of 12.75.
    /// Below 15 the alpha snaps to 0, and the loop ends once it is 5 or less, leaving it at 0.
    /// </summary>
    IEnumerator FadeDirtCorutine(float fadeTime)
    {
        float alpha = 255f;
        float step = alpha / (fadeTime / 0.05f);
        while (alpha > 5f)
        {
            if (alpha < 15)
            {
                alpha = 0;
                dirtImage.color = new Color32(255, 255, 255, Convert.ToByte(alpha));
            }
            dirtImage.color = new Color32(255, 255, 255, Convert.ToByte(alpha));
            yield return new WaitForSeconds(0.05f);
            alpha = alpha - step;
        }
        dirtImage.color = new Color32(255, 255, 255, 0);
    }
    public void StartFadeDirt(float fadeTime)
    {
        // Stopping by name first means a new call restarts from full opacity instead of running
        // two fades together.
        StopCoroutine("FadeDirtCorutine");
        StartCoroutine("FadeDirtCorutine", fadeTime);
    }
}
