/*
 * Turns player drags into movement of a cradle object, in one of two modes chosen in the
 * inspector. DragElements runs every physics step: it casts a ray from the touch or mouse point,
 * snaps any hit stick collider under the pointer, and records which side stick is active. In
 * standard mode, CalculateAngel tilts the cradle by the height gap between the two side sticks,
 * and MoveCradle keeps the sticks a fixed distance apart with the cradle between them. In axel
 * mode, the cradle eases toward a single stick and tilts with the device accelerometer. Update
 * separately turns stick heights into attitude values exposed through read-only properties.
 */
using UnityEngine;

public class DragController : MonoBehaviour
{
    [SerializeField]
    private TypeController typeControoler;
    private int lyr;
    private float freezeL;
    private float freezeR;
    /// <summary>
    /// World positions of the side sticks at Start; StickAmpltude measures vertical travel from
    /// their y.
    /// </summary>
    private Vector3 startPosL;
    private Vector3 startPosR;
    [SerializeField]
    private GameObject StickLeft;
    [SerializeField]
    private GameObject StickRight;
    [SerializeField]
    private GameObject Stick;
    [SerializeField]
    private GameObject TextObj;
    /// <summary>
    /// Stick travel that maps to an attitude of 1. Zero makes StickAmpltude divide by zero, which
    /// gives infinity or NaN rather than an exception.
    /// </summary>
    [SerializeField]
    private float amplitude;
    private float attitudeL;
    private float attitudeR;
    private float speedCharacter;
    /// <summary>
    /// At most one of leftActive and rightActive is true; MoveCradle uses them to decide which
    /// stick the other follows.
    /// </summary>
    private bool leftActive;
    private bool rightActive;
    private Camera mainCamera;
    /// <summary>
    /// standard drives the cradle from the two side sticks; axel drives it from the single Stick
    /// plus the accelerometer.
    /// </summary>
    enum TypeController
    {
        standard,
        axel

    }
    // Use this for initialization
    void Start()
    {
        lyr = LayerMask.NameToLayer("UI");

        if (typeControoler == TypeController.standard)
        {
            freezeL = StickLeft.transform.position.x;
            freezeR = StickRight.transform.position.x;

            startPosL = StickLeft.transform.position;
            startPosR = StickRight.transform.position;

            attitudeL = attitudeR = 0;
        }
        else if (typeControoler == TypeController.axel)
        {
            
        }

        // Found by tag once, so a camera tagged MainCamera must exist when Start runs; every ray
        // in DragElements starts from it.
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    private void FixedUpdate()
    {
        // Dragging runs first, so the cradle is placed from stick positions set in this same step.
        DragElements();
        if (typeControoler == TypeController.standard)
        {
            CalculateAngel();
            MoveCradle();
        }
        else if (typeControoler == TypeController.axel)
        {
            MoveCradleAxel();
            RotateCradleAxel();
        }
    }

    private void Update()
    {
        if (typeControoler == TypeController.standard)
        {
            attitudeL = StickAmpltude(StickLeft.transform, startPosL.y, amplitude);
            attitudeR = StickAmpltude(StickRight.transform, startPosR.y, amplitude);
        }
        else if (typeControoler == TypeController.axel)
        {
       
        }
    }

    private void DragElements()
    {
        // Touches take precedence; the mouse button is only read when no finger is down.
        if (UnityEngine.Input.touchCount > 0)
        {
            for (int i = 0; i < UnityEngine.Input.touchCount; i++)
            {
                UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Began)
                {

                    // The screen point is put on the near clip plane, then a ray is cast from
                    // there toward the same x and y at world z 100, for up to 128 units.
                    Vector3 tmp = new Vector3(touch.position.x, touch.position.y, this.mainCamera.nearClipPlane);
                    Vector3 pos1 = this.mainCamera.ScreenToWorldPoint(tmp);
                    Vector3 pos2 = new Vector3(pos1.x, pos1.y, 100);
                    Debug.DrawLine(pos1, pos2, Color.red);
                    RaycastHit hit;

                    if (Physics.Raycast(pos1, pos2 - pos1, out hit, 128f))
                    {
                        if (hit.collider != null)
                        {
                            if (hit.collider.name == "Left" || hit.collider.name == "Right" || hit.collider.name == "Stick")
                                hit.transform.position = Vector3.Lerp(hit.transform.position, new Vector3(pos1.x, pos1.y, hit.transform.position.z), 1);
                            if (hit.collider.name == "Left")
                            {
                                // Several touches are processed in order, so the last touch that
                                // hits a side stick decides which one is active.
                                leftActive = true;
                                rightActive = false;

                            }
                            else if (hit.transform.name == "Right")
                            {
                                rightActive = true;
                                leftActive = false;

                            }
                            Debug.Log(leftActive + " " + rightActive);
                        }
                    }
                    else
                    {
                        // A ray hitting nothing clears both flags; a ray hitting some other
                        // collider leaves them unchanged.
                        leftActive = false;
                        rightActive = false;
                    }
                }


            }
        }
        else if (UnityEngine.Input.GetMouseButton(0))
        {
            Vector3 tmp = new Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, this.mainCamera.nearClipPlane);
            Vector3 pos1 = this.mainCamera.ScreenToWorldPoint(tmp);
            Vector3 pos2 = new Vector3(pos1.x, pos1.y, 100);
            Debug.DrawLine(pos1, pos2, Color.red);
            RaycastHit hit;

            if (Physics.Raycast(pos1, pos2 - pos1, out hit, 128f))
            {
                if (hit.collider != null)
                {
                    if (hit.collider.name == "Left" || hit.collider.name == "Right" || hit.collider.name == "Stick")
                        hit.transform.position = Vector3.Lerp(hit.transform.position, new Vector3(pos1.x, pos1.y, hit.transform.position.z), 1);
                    if (hit.collider.name == "Left")
                    {
                        leftActive = true;
                        rightActive = false;

                    }
                    else if (hit.transform.name == "Right")
                    {
                        rightActive = true;
                        leftActive = false;

                    }
                    Debug.Log(leftActive + " " + rightActive);
                }
            }
            else
            {
                leftActive = false;
                rightActive = false;
            }
        }
    }

    private void FreezeElements (bool move) {
        if (move) {
            // Lerp from the start-based point toward the current position with t 0.8 keeps 80% of
            // the current offset. Each call with move true therefore pulls a stick a fifth of the
            // way back, with its z unchanged.
            StickLeft.transform.position = Vector3.Lerp (new Vector3 (startPosL.x, startPosL.y, StickLeft.transform.position.z), StickLeft.transform.position, 0.8f);
            StickRight.transform.position = Vector3.Lerp (new Vector3 (startPosR.x, startPosL.y, StickRight.transform.position.z), StickRight.transform.position, 0.8f);
        }
    }

    /// <summary>
    /// Returns the stick's local y minus the recorded start y, divided by ampl. For example, local
    /// y 3, start y 1 and amplitude 2 give 1; a stick below its start gives a negative value.
    /// </summary>
    private float StickAmpltude(Transform stick, float startPos, float ampl) {
        float attitude = 0f;
        float currentPos = stick.localPosition.y;
        float curDeff = currentPos - startPos;
        attitude = curDeff / ampl;
        return attitude;
    }

    private void CalculateAngel() {
        float yDeff = StickLeft.transform.position.y - StickRight.transform.position.y;
        float xDeff = Mathf.Abs(StickLeft.transform.position.x - StickRight.transform.position.x);
        // Using the absolute x gap in Atan2 keeps the angle between -90 and 90 degrees. A left
        // stick 1 unit higher and 2.3 units away gives about 23.5, so the cradle's z rotation
        // becomes -23.5.
        float angelDeg = Mathf.Atan2(yDeff, xDeff) * 180 / Mathf.PI;
        gameObject.transform.eulerAngles = new Vector3(0, 0, angelDeg * -1);
        // The same angle in degrees is what SpeedCharacter reports.
        speedCharacter = angelDeg;
    }

    private void MoveCradle() {
        Vector3 cradlePos = gameObject.transform.position;
        Vector3 posStickLeft = StickLeft.transform.position;
        Vector3 posStickRight = StickRight.transform.position;
        float posY = 0f;

        // The active stick leads and the other is placed 2.3 units to its side at its own height,
        // so the sticks keep a fixed x gap.
        if (leftActive)
        {
            StickRight.transform.position = new Vector3(posStickLeft.x + 2.3f, posStickRight.y, posStickRight.z);
        }
        else if(rightActive)
        {
            StickLeft.transform.position = new Vector3(posStickRight.x - 2.3f, posStickLeft.y, posStickLeft.z);
        }
        // The stick positions were read before the shift above, so the cradle's height and its x
        // (1.3 right of the left stick) use this step's earlier positions. A shifted left stick is
        // picked up on the next step.
        posY = (posStickLeft.y + posStickRight.y) / 2f;


        gameObject.transform.position = new Vector3 (posStickLeft.x + 1.3f, posY, cradlePos.z);
    }

    private void MoveCradleAxel()
    {
        Vector3 cradlePos = gameObject.transform.position;

        Vector2 stickPos = Stick.transform.position;

        // t 0.2 per fixed step closes a fifth of the remaining gap each time, so the cradle trails
        // the stick and settles 1.5 units above it.
        gameObject.transform.position = Vector3.Lerp(transform.position, new Vector3(stickPos.x, stickPos.y + 1.5f, cradlePos.z), 0.2f);
    }

    private void RotateCradleAxel()
    {
        Vector3 cradleRot = gameObject.transform.eulerAngles;
        // Sideways device tilt on x, scaled by -50, becomes the z angle. An acceleration x of 0.5
        // gives -25 degrees, replacing the z rotation each step.
        float zAxel = Input.acceleration.x; 
        gameObject.transform.eulerAngles = new Vector3(cradleRot.x, cradleRot.y, zAxel * -50);

        Debug.Log(zAxel);
    }

    #region Properties

    /// <summary>
    /// Refreshed every frame by Update, in standard mode only.
    /// </summary>
    public float AttitudeL {
        get {
            return attitudeL;
        }
    }

    public float AttitudeR {
        get {
            return attitudeR;
        }
    }

    /// <summary>
    /// Returns the tilt angle in degrees last set by CalculateAngel, so it changes only in standard
    /// mode.
    /// </summary>
    public float SpeedCharacter {
        get {
            return speedCharacter;
        }
    }

    #endregion

    /// <summary>
    /// Gives the gap between the two attitudes, made negative when the left is lower; attitudes 0.2
    /// and 0.5 give -0.3.
    /// </summary>
    private float CalculateSpeedCharacter () {
        float speedChar = 0f;

        speedChar = Mathf.Abs (attitudeL - attitudeR);

        if (attitudeL < attitudeR) {
            speedChar = -speedChar;
        }
        return speedChar;
    }
}
