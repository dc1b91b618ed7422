/*
 * Moves and tilts a player-steered cradle from four cross-platform input axes. Start has the
 * SettingsCradleController on this object load its settings, then takes the parent as the
 * mechanism that lifts. Each frame GetInput reads the sticks. In single mode the left stick alone
 * sets speed, offset, lift and tilt, while dual mode combines both sticks. The cradle's local
 * offset and z tilt are eased within moveFrameSize, and the parent is lifted between
 * minCradlePosition and maxCradlePosition, with CradleMove reporting whether it lifted this frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CradleController : MonoBehaviour
{
    private bool singleController;
    private float speedMax;
    private float speed;
    private float maxAngle;
    private float rotateSpeed;
    private float horisontalSpeed;
    private float up;
    private float down;
    private float currentAngle;
    private float lostAngle;
    private float vLeft;
    private float vRight;
    private float hLeft;
    private float hRight;
    private bool cradleMove;
    [SerializeField] private float minCradlePosition;
    private float maxCradlePosition;
    private float hLeftMin;
    private float hLeftMax;
    private GameObject mechanism;
    private WalkController player;
    [SerializeField] private Vector3 moveFrameSize;

    // Start is called before the first frame update
    void Start()
    {
        SettingsCradleController sett = GetComponent<SettingsCradleController>();
        sett.LoadSettings();
        // If the loaded settings left speedMax at 0, it falls back to 1.5, so lifting never runs
        // at zero speed.
        if(speedMax == 0.0f)
        {
            speedMax = 1.5f;
        }
        // A parent is required. Lifting moves the parent, so the cradle's own local offset and
        // tilt stay relative to it.
        mechanism = gameObject.transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        GetInput();
        if (singleController)
        {

            SetSpeed(vLeft);
            MoveCradle(vLeft, hLeft);
            UpDpownCradle(vLeft);
            RotateCradle(hLeft);
        }
        else
        {
            SetSpeed(vLeft, vRight);
            MoveCradle(vLeft, vRight, hLeft, hRight);
            RotateCradle(vLeft, vRight);
            UpDpownCradle(vLeft, vRight);
        }
    }

    void GetInput()
    {
        vLeft = CrossPlatformInputManager.GetAxis("VerticalLeft");
        vRight = CrossPlatformInputManager.GetAxis("VerticalRight");
        hLeft = CrossPlatformInputManager.GetAxis("HorizontalLeft");
        hRight = CrossPlatformInputManager.GetAxis("HorizontalRight");
    }


    void MoveCradle(float _vLeft, float _vRight, float _hLeft, float _hRight)
    {
        Vector3 pos = gameObject.transform.localPosition;
        // Both axis pairs go through calculateDelta. On one side, sticks pushed the same way give
        // the weaker push, and opposite pushes cancel.
        float atackY = calculateDelta(_vLeft, _vRight);
        float atackZ = calculateDelta(_hLeft, _hRight);
        // Lerp weights the current position by horisontalSpeed, so 0 snaps to the stick target and
        // 1 never moves. z keeps the cradle's local z.
        gameObject.transform.localPosition = Vector3.Lerp(new Vector3(atackZ * moveFrameSize.x, atackY * moveFrameSize.y, pos.z),
            transform.localPosition, horisontalSpeed);
    }

    void MoveCradle(float _vLeft, float _hLeft)
    {
        Vector3 pos = gameObject.transform.localPosition;
        float atackY = _vLeft;
        float atackZ = _hLeft;
        // In single mode the left stick maps straight onto the frame; vLeft 1 and hLeft -0.5 with
        // moveFrameSize (2, 1, z) targets x -1, y 1.
        gameObject.transform.localPosition = Vector3.Lerp(new Vector3(atackZ * moveFrameSize.x, atackY * moveFrameSize.y, pos.z),
            transform.localPosition, horisontalSpeed);
    }

    void UpDpownCradle(float _vLeft, float _vRight)
    {
        // The parent rises by speed per second only while both sticks pass `up` and the cradle's
        // world y is under the upper limit. In every other case cradleMove is false, including at
        // either limit.
        if (_vLeft > up && _vRight > up && transform.position.y < maxCradlePosition)
        {
            mechanism.transform.Translate(0, speed * Time.deltaTime, 0);
            cradleMove = true;
        }
        else if (_vLeft < down && _vRight < down && transform.position.y > minCradlePosition)
        {
            mechanism.transform.Translate(0, -speed * Time.deltaTime, 0);
            cradleMove = true;
        }
        else
        {
            cradleMove = false;
        }
    }

    void UpDpownCradle(float _vLeft)
    {
        if (_vLeft > up && transform.position.y < maxCradlePosition)
        {
            mechanism.transform.Translate(0, speed * Time.deltaTime, 0);
            cradleMove = true;
        }
        else if (_vLeft < down && transform.position.y > minCradlePosition)
        {
            mechanism.transform.Translate(0, -speed * Time.deltaTime, 0);
            cradleMove = true;
        }
        else
        {
            cradleMove = false;
        }
    }


    void RotateCradle(float _vLeft, float _vRight)
    {
        Vector3 pos = gameObject.transform.eulerAngles;
        float delta = 0.0f;
        // Sticks on the same side tilt by their difference, and opposite sticks tilt by their sum
        // capped at 1. For example, 0.2 and 0.8 give 0.6, -0.4 and 0.7 give 1, and equal sticks
        // give 0.
        if (_vLeft >= 0.0f && _vRight > _vLeft)
        {
            delta = _vRight - _vLeft;
        }
        else if (_vRight >= 0.0f && _vLeft > _vRight)
        {
            delta = -1.0f * (_vLeft - _vRight);
        }
        else if (_vLeft <= 0.0f && _vRight < _vLeft)
        {
            delta = -1.0f * (Mathf.Abs(_vRight) - Mathf.Abs(_vLeft));
        }
        else if (_vRight <= 0.0f && _vLeft < _vRight)
        {
            delta = Mathf.Abs(_vLeft) - Mathf.Abs(_vRight);
        }
        else if (_vLeft < 0.0f && _vRight > 0.0f)
        {
            float sum = Mathf.Abs(_vLeft) + Mathf.Abs(_vRight); ;
            if (sum < 1.0f)
            {
                delta = sum;
            }
            else
            {
                delta = 1.0f;
            }
        }
        else if (_vLeft > 0.0f && _vRight < 0.0f)
        {
            float sum = Mathf.Abs(_vLeft) + Mathf.Abs(_vRight); ;
            if (sum < 1.0f)
            {
                delta = -sum;
            }
            else
            {
                delta = -1.0f;
            }
        }
        currentAngle = maxAngle * delta;
        // rotateSpeed weights the previous angle, so 0 jumps straight to the target and values
        // near 1 barely move. With maxAngle 30, delta 0.6, previous 0 and rotateSpeed 0.5, the
        // result is 9.
        currentAngle = Mathf.Lerp(currentAngle, lostAngle, rotateSpeed);
        gameObject.transform.eulerAngles = new Vector3(pos.x, pos.y, currentAngle);
        lostAngle = currentAngle;
    }

    void RotateCradle(float _hLeft)
    {
        Vector3 pos = gameObject.transform.eulerAngles;
        // Multiplying by the absolute value keeps the sign but softens small input, so 0.5 becomes
        // 0.25. The result is negated before it scales maxAngle.
        _hLeft = _hLeft * Mathf.Abs(_hLeft);
        currentAngle = -1.0f * (maxAngle * _hLeft);
        currentAngle = Mathf.Lerp(currentAngle, lostAngle, rotateSpeed);
        gameObject.transform.eulerAngles = new Vector3(pos.x, pos.y, currentAngle);
        lostAngle = currentAngle;
    }
    /// <summary>
    /// For same-sign inputs this returns the one closer to zero; for mixed signs it returns their
    /// sum. For example, 0.8 and 0.3 give 0.3, -0.8 and -0.3 give -0.3, and 0.6 and -0.2 give 0.4.
    /// </summary>
    float calculateDelta(float j1, float j2)
    {
        float delta = 0.0f;
        if (j1 >= 0.0f && j2 >= 0.0f)
        {
            if (j1 > j2)
            {
                delta = j2;
            }
            else
            {
                delta = j1;
            }
        }
        else if (j1 <= 0.0f && j2 <= 0.0f)
        {
            if (j1 < j2)
            {
                delta = j2;
            }
            else
            {
                delta = j1;
            }
        }
        else
        {
            delta = j1 + j2;
        }
        return delta;
    }

    void SetSpeed(float _vLeft, float _vRight)
    {
        // Speed comes from the smaller raw value. For positive sticks that is the weaker push (0.9
        // and 0.4 give 0.4×speedMax), but for negative sticks it is the stronger one (-0.9 and
        // -0.4 give 0.9×speedMax).
        if (_vLeft >= _vRight)
        {
            speed = Mathf.Abs(_vRight * speedMax);
        }
        else if (_vLeft <= _vRight)
        {
            speed = Mathf.Abs(_vLeft * speedMax);
        }
    }

    void SetSpeed(float _vLeft)
    {
        speed = Mathf.Abs(_vLeft * speedMax);
    }

    public float CurrentAngle
    {
        get
        {
            return currentAngle;
        }
    }

    public void SetValuesController(SettingsCradleController.ControllerSettings controller)
    {
        this.singleController = controller.singleControll;
        this.speedMax = controller.speedMax;
        this.maxAngle = controller.maxAngle;
        this.rotateSpeed = controller.rotateSpeed;
        this.horisontalSpeed = controller.horisontalSpeed;
        this.up = controller.up;
        this.down = controller.down;
    }

    public bool CradleMove
    {
        get
        {
            return cradleMove;
        }
    }

    public float MaxCradlePosition
    {
        set
        {
            // The stored upper limit sits 0.3 above the given value, so 10 becomes 10.3.
            maxCradlePosition = value + 0.3f;
        }
    }
}
