/*
 * Drives an SOS button that, once its cooldown runs out, spawns a saver prefab beside the cradle
 * and hides the on-screen stick control for a few seconds. Update ticks the cooldown, redraws the
 * fill overlay and runs the hiding timer, and a click resets both cycles.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SOSButton : MonoBehaviour
{
    [SerializeField] private float coolDown;
    private float currentCoolDown;
    private float cradleBonus;
    private float timeHidingControler = 3f;
    private float currentHidingControlerTime;
    private bool buttonSOSpressed;
    private Button sosButton;
    [SerializeField] private Image hideImage;
    private CradleController cradle;
    [SerializeField] private GameObject singleStick;
    [SerializeField] private GameObject dualStick;
    private GameObject controlForHiding;

    void Start()
    {
        sosButton = GetComponent<Button>();
        sosButton.onClick.AddListener(CallSaver);
        // The same expression, coolDown minus cradleBonus, is the full cooldown here, in CallSaver
        // and as the divisor in HideButton.
        currentCoolDown = coolDown - cradleBonus;
        cradle = FindObjectOfType<CradleController>();
        currentHidingControlerTime = timeHidingControler;
    }

    private void Update()
    {
        currentCoolDown -= Time.deltaTime;
        HideButton();
        HideController();
    }

    private void CallSaver()
    {
        if (currentCoolDown <= 0)
        {
            GameObject saver = Resources.Load<GameObject>("Props/UFOSaver");
            var position = cradle.transform.position;
            saver = Instantiate(saver);
            // The saver is placed 5 units left of and 3.25 above the cradle at a fixed depth, so a
            // cradle at (2, 1) gives (-3, 4.25, -1.55).
            saver.transform.position = new Vector3(position.x - 5f, position.y + 3.25f, -1.55f);
            saver.transform.parent = null;
            currentCoolDown = coolDown - cradleBonus;
            // This must run before the control is hidden, because it picks whichever stick is
            // still active in the hierarchy.
            CheckActiveStick();
            controlForHiding.SetActive(false);
            buttonSOSpressed = true;
        }
    }

    private void HideButton()
    {
        if (currentCoolDown > 0)
        {
            // Fill is the fraction of cooldown left, so coolDown 10 with 4 seconds remaining gives
            // 0.4.
            hideImage.fillAmount = currentCoolDown / (coolDown - cradleBonus);
        }
    }

    private void HideController()
    {
        if (buttonSOSpressed)
        {
            currentHidingControlerTime -= Time.deltaTime;
            if (currentHidingControlerTime <= 0)
            {
                buttonSOSpressed = false;
                currentHidingControlerTime = timeHidingControler;
                controlForHiding.SetActive(true);
            }
        }
    }

    private void CheckActiveStick()
    {
        if (singleStick.activeInHierarchy)
        {
            controlForHiding = singleStick;
        }
        else if (dualStick.activeInHierarchy)
        {
            controlForHiding = dualStick;
        }
    }
}
