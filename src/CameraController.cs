/*
 * Keeps the camera level with the player and aims it at them. Each physics step, ShowLevel counts
 * down showLevelTime and aims at a fixed point while it is positive. Once the count is negative,
 * LookAtBall picks a vertical offset from the drag sticks through TakeDeltaPos and eases the aim
 * toward the hero. FollowThePlayer then lerps the camera height to the hero's y plus that offset.
 * LoadData must run before FixedUpdate, because it fills the hero and drag references.
 */
using UnityEngine;

internal class CameraController : MonoBehaviour
{
    GameObject hero;
    GameObject exitLevel;
    DragController drg;
    [SerializeField] private float deltaPos;
    [SerializeField] private float smooth;
    [SerializeField] private float speed;
    private float currentDeltaPos;
    [SerializeField] private float showLevelTime;
    private float currentShowLevelTime;
    Vector3 lookPosition;

    private void Start()
    {
        // Screens taller than 1.95 times their width (2340x1080 gives about 2.17) move the camera
        // to x 0, y 0, z -12.75.
        if ((float)Screen.height / (float)Screen.width > 1.95)
        {
            gameObject.transform.position = new Vector3(0, 0, -12.75f);
        }
    }

    public void LoadData()
    {
        hero = FindObjectOfType<PlayerManager>().gameObject;
        drg = FindObjectOfType<DragController>();
        // This is the first aim point, which ShowLevel looks at during the opening countdown.
        lookPosition = new Vector3(0, 5, 0);
    }

    private void FixedUpdate()
    {
        ShowLevel();
        LookAtBall();
        FollowThePlayer();
    }

    void Update()
    {

    }

    void LookAtBall()
    {
        if (showLevelTime < 0)
        {
            TakeDeltaPos();
            Vector3 pos = transform.position;
            Vector3 newPos = new Vector3(pos.x, hero.transform.position.y + currentDeltaPos, pos.z);
            // The aim moves a fraction `smooth` of the way to the hero each step; forcing x to 0
            // keeps the aim on the x 0 plane, so the camera only tilts.
            lookPosition = Vector3.Lerp(lookPosition, hero.transform.position, smooth);
            lookPosition = new Vector3(0, lookPosition.y, lookPosition.z);
            transform.LookAt(lookPosition);
        }
    }

    void FollowThePlayer()
    {
        // Below a hero height of -3.5 the camera stops following and holds its height.
        if (hero.transform.position.y >= -3.5)
        {
            Vector3 pos = transform.position;
            // `speed` is a per-step lerp fraction; 0.1 closes 10% of the remaining gap each
            // FixedUpdate.
            transform.position = Vector3.Lerp(pos, new Vector3(pos.x, hero.transform.position.y + currentDeltaPos, pos.z), speed);
        }
    }

    void TakeDeltaPos()
    {
        if (drg != null)
        {
            // Both attitudes above 0.5 shift the camera up by deltaPos, and both below -0.5 shift
            // it down; any mix gives no shift. With no drag controller the last offset is kept.
            if (drg.AttitudeL > 0.5f && drg.AttitudeR > 0.5f)
            {
                currentDeltaPos = deltaPos;
            }
            else if (drg.AttitudeL < -0.5f && drg.AttitudeR < -0.5f)
            {
                currentDeltaPos = -1.0f * deltaPos;
            }
            else
            {
                currentDeltaPos = 0.0f;
            }
        }
    }

    void ShowLevel()
    {
        showLevelTime -= Time.deltaTime;
        if(showLevelTime > 0)
        {
            transform.LookAt(lookPosition);
        }
    }
}
