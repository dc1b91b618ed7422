/*
 * Every physics step, orbits the camera around the scene object named "LookAt" about world up at
 * speedRotation degrees per second, then turns it to face that object.
 */
using UnityEngine;

public class MainCameraMove : MonoBehaviour
{
    GameObject lookObj;
    [SerializeField] private float speedRotation;
    [SerializeField] private float h;
    [SerializeField] private float dh;

    void Start()
    {
        lookObj = GameObject.Find("LookAt");
    }

    void FixedUpdate()
    {
        transform.RotateAround(lookObj.transform.position, Vector3.up,speedRotation*Time.deltaTime);
        transform.LookAt(lookObj.transform.position);
    }
}
