/*
 * Holds the cradle's maximum and current people count and mirrors them to the CradleCapcityUI
 * found in the scene. Set the capacity first; Start sizes the UI from it, and later count changes
 * move the sliders.
 */
using UnityEngine;
using UnityEngine.UI;

public class CradleData : MonoBehaviour
{
    private int maxCradleCapacity;
    private int currentCradleCapacity;
    private float savePeopleButton;
    private CradleCapcityUI cradleUI;
    // Start is called before the first frame update
    void Start()
    {
        cradleUI = FindObjectOfType<CradleCapcityUI>();
        // MaxCradleCapacity must be set before Start, because the sprites and slider maxima are
        // chosen from it only here.
        cradleUI.SetSliderData(maxCradleCapacity);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public int MaxCradleCapacity
    {
        get
        {
            return maxCradleCapacity;
        }
        set
        {
            maxCradleCapacity = value;
        }
    }

    public int CurrentCradleCapacity
    {
        get
        {
            return currentCradleCapacity;
        }
        set
        {   
            currentCradleCapacity = value;
            // cradleUI is found in Start, so this setter needs Start to have run. Each set fills
            // the save slider and sets the lost slider to 0.
            cradleUI.UpdateCapacityCradle(currentCradleCapacity, 0);
        }
    }

    public void ResetCardleCapacity()
    {
        // The reset writes the field directly instead of using the setter, and ResetCradle clears
        // both sliders.
        currentCradleCapacity = 0;
        cradleUI.ResetCradle();
    }
}
