/*
 * Shows frames per second from a running frame-time average, weighting each frame 0.1, rounded up.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSmetr : MonoBehaviour
{

    float deltaTime = 0.0f;
    [SerializeField] private Text fpsText;

    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        fpsText.text = (Mathf.Ceil(fps).ToString());
    }
}
