/*
 * Applies the player's saved control scheme to the CradleController on this object and shows the
 * matching on-screen stick. Nothing in this class calls LoadSettings, since Start and Update are
 * empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SettingsCradleController : MonoBehaviour
{
    /// <summary>
    /// Entry 0 is used for "Single" and entry 1 for "Dual", so the list needs at least two entries.
    /// </summary>
    [SerializeField]
    private List<ControllerSettings> controlles;

    [SerializeField]
    private GameObject singleStickControll, dualStickContrll;

    [Serializable]
    public struct ControllerSettings
    {

        public bool singleControll;
        public float speedMax;
        public float maxAngle;
        public float rotateSpeed;
        public float horisontalSpeed;
        public float up;
        public float down;
    }

    void Start()
    {

    }

    void Update()
    {
    
    }

    public void LoadSettings()
    {

        var playerSaves = new PlayerSavesManager();
        var cradleController = GetComponent<CradleController>();
        
        // Any saved value other than "Single" or "Dual" leaves both the controller values and the
        // sticks unchanged.
        if (playerSaves.PlayerControll == "Single")
        {
            cradleController.SetValuesController(controlles[0]);
            if (singleStickControll != null)
            {
                singleStickControll.SetActive(true);
                dualStickContrll.SetActive(false);
            }
        }
        else if (playerSaves.PlayerControll == "Dual")
        {
            cradleController.SetValuesController(controlles[1]);
            if (dualStickContrll != null)
            {
                dualStickContrll.SetActive(true);
                singleStickControll.SetActive(false);
            }
        }

    }
}
