/*
 * Shows saved and lost people on two sliders sized to the cradle capacity. SetSliderData picks the
 * sprites and slider maxima once per capacity, then UpdateCapacityCradle and ResetCradle only move
 * the slider values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CradleCapcityUI : MonoBehaviour
{
    [SerializeField] Sprite[] ImagesCradleCapacity;
    [SerializeField] Sprite[] ImagesCradleLosePeople;
    [SerializeField] private Image saveHuman;
    [SerializeField] private Image lostHuman;
    [SerializeField] private Image background;
    [SerializeField] private Slider saveHumanSl;
    [SerializeField] private Slider lostHumanSl;
    private int cradleCapacity;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public int CradleCapacity
    {
        set
        {
            cradleCapacity = value;
        }
    }

    public void SetSliderData(int cradleCapacity)
    {
        this.cradleCapacity = cradleCapacity;
        // The sprite arrays start at capacity 2: capacity 2 uses element 0 and capacity 4 uses
        // element 2. A capacity below 2 or past the array length plus 1 throws.
        saveHuman.sprite = ImagesCradleCapacity[cradleCapacity - 2];
        lostHuman.sprite = ImagesCradleLosePeople[cradleCapacity - 2];
        background.sprite = ImagesCradleCapacity[cradleCapacity - 2];
        saveHumanSl.maxValue = cradleCapacity;
        lostHumanSl.maxValue = cradleCapacity;
    }

    public void UpdateCapacityCradle(int iteratorSave, int iteratorLost)
    {
        // Unity sliders clamp their value to min and max, so counts above the capacity show as a
        // full slider.
        saveHumanSl.value = iteratorSave;
        lostHumanSl.value = iteratorLost;
    }

    public void ResetCradle()
    {
        saveHumanSl.value = 0;
        lostHumanSl.value = 0;
    }
}
