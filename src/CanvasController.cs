/*
 * Tracks a three-state background motion driven by the left and right attitudes of the
 * DragController on the same object. Update reads both attitudes each frame and passes them to
 * CalculateState, which moves backgroundState between standing, up and down. MoveBacground and
 * MoveStick translate the canvas and the two stick objects along world y at `speed` for a given
 * state. To enter up or down, both sticks must agree, while one stick is enough to leave.
 */
using UnityEngine;

public class CanvasController : MonoBehaviour
{
    [SerializeField] private float speed;
    float minPosition;
    float maxPosition;
    STATE backgroundState;
    bool isMovedDown;
    bool ballInCeiling;
    bool pointDownIsGet;
    Vector3 downPoint;
    DragController drg;
    float leftAxis;
    float rightAxis;
    [SerializeField] private GameObject leftStick;
    [SerializeField] private GameObject rightStick;

    public float MinPosition
    {
        set
        {
            minPosition = value;
        }
    }

    public float MaxPosition
    {
        set
        {
            maxPosition = value;
        }
    }

    private enum STATE
    {
        STATE_STANDING,
        STATE_UP,
        STATE_DOWN
    }

    private void Awake()
    {

    }

    void Start()
    {
        // The DragController must sit on this same GameObject, because Update reads it every
        // frame.
        drg = GetComponent<DragController>();
        backgroundState = STATE.STATE_STANDING;
    }

    void Update()
    {
        leftAxis = drg.AttitudeL;
        rightAxis = drg.AttitudeR;
        CalculateState(backgroundState, leftAxis, rightAxis);
    }

    /// <summary>
    /// The decision uses the passed-in state, but the result is written to the backgroundState
    /// field, so a change takes effect on the next Update.
    /// </summary>
    void CalculateState(STATE state, float leftAxis, float rightAxis)
    {
        switch (state)
        {
            case STATE.STATE_UP:
                // Up holds only while both axes stay at 0.5 or more; if either drops below, the
                // state returns to standing.
                if(leftAxis < 0.5f || rightAxis < 0.5f)
                {
                    backgroundState = STATE.STATE_STANDING;
                }
                break;
            case STATE.STATE_DOWN:
                if(leftAxis > -0.5f || rightAxis > -0.5f)
                {
                    backgroundState = STATE.STATE_STANDING;
                }
                break;
            case STATE.STATE_STANDING:
                // From standing, both axes must pass the threshold together; left 0.7 with right
                // 0.4 stays standing. Up and down never switch directly, because each goes through
                // standing first.
                if(leftAxis > 0.5f && rightAxis > 0.5f)
                {
                    backgroundState = STATE.STATE_UP;
                }
                else if(leftAxis < -0.5f && rightAxis < -0.5f)
                {
                    backgroundState = STATE.STATE_DOWN;
                }
                break;
        }
    }

    void MoveBacground(STATE state)
    {
        if(state == STATE.STATE_STANDING)
        {
            return;
        }
        else if(state == STATE.STATE_DOWN)
        {
            // Scaling by Time.deltaTime makes the movement per second, not per frame, and
            // Space.World keeps it on world y whatever the canvas rotation.
            transform.Translate(Vector3.up * Time.deltaTime * -speed, Space.World);
        }
        else if(state == STATE.STATE_UP)
        {
            transform.Translate(Vector3.up * Time.deltaTime * speed, Space.World);
        }
    }

    void MoveStick(STATE state)
    {
        if (state == STATE.STATE_STANDING)
        {
            return;
        }
        else if (state == STATE.STATE_DOWN)
        {
            // Both sticks move by the same amount as the background, so they keep their offset
            // from it.
            leftStick.transform.Translate(Vector3.up * Time.deltaTime * -speed, Space.World);
            rightStick.transform.Translate(Vector3.up * Time.deltaTime * -speed, Space.World);
        }
        else if (state == STATE.STATE_UP)
        {
            leftStick.transform.Translate(Vector3.up * Time.deltaTime * speed, Space.World);
            rightStick.transform.Translate(Vector3.up * Time.deltaTime * speed, Space.World);
        }
    }

    void MoveTo()
    {

    }

}
