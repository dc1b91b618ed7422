/*
 * Moves the gull back and forth along the x axis from its starting position and drops an egg at a
 * fixed interval. Start records the starting x and picks a side, then each Update first moves and
 * turns the bird and then runs the throw timer.
 */
using UnityEngine;

public class SeaGull : MonoBehaviour
{
    [SerializeField] 
    private float speed, throwTime;

    /// <summary>
    /// flightLenght is the width of the sweep in world units, and dH holds the starting x that each
    /// frame's offset is added to.
    /// </summary>
    private float flightLenght = 8f, currentThrowTime = 0, dH;
    private bool rotate = false;
    private float pastDirection, direction;
    private bool directionRight;
    [SerializeField]
    private GameObject egg;

    private GameObject tmpEgg;

    private void Start() {
        dH = gameObject.transform.position.x;
        SetDirecton();
    }

    void Update()
    {
        MoveGull();
        ThrowAnEgg();
    }

    private void MoveGull() {

        pastDirection = direction;
        // PingPong sweeps from 0 to 8 and back at the given speed. For example, speed 2 at
        // Time.time 5 gives 10, which folds back to 6, placing the gull at dH + 6 when heading
        // right or dH - 6 otherwise.
        direction = Mathf.PingPong(Time.time * speed, flightLenght);
        
        Vector3 point = gameObject.transform.position;

        if(directionRight) {
            gameObject.transform.position = new Vector3(direction+ dH, point.y, point.z);

            // Comparing with last frame's value tells whether the sweep is rising or falling, and
            // the bird turns 180 degrees around y to face its motion. Equal values keep the
            // current rotation.
            if(pastDirection < direction) {
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
            else if(pastDirection > direction) {
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }

        else if(directionRight == false) {
            gameObject.transform.position = new Vector3(-direction + dH, point.y, point.z);

            if(pastDirection < direction) {
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else if(pastDirection > direction) {
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            }
        }
    }

    private void SetDirecton() {
        if(gameObject.transform.position.x < 0) {
            directionRight = true;
        }
        else if(gameObject.transform.position.x < 0) {
            directionRight = false;
        }
    }

    private void ThrowAnEgg() {
        // currentThrowTime starts at 0, so the very first Update already throws an egg.
        currentThrowTime -= Time.deltaTime;

        if(currentThrowTime < 0) {
            // Only one egg exists at a time because the previous one is destroyed before the next
            // spawns.
            if(tmpEgg!= null) {
                Destroy(tmpEgg);
            }
                // The egg spawns as a child of the gull, 0.86 units up in local space, so it moves
                // with the gull while it stays parented.
                tmpEgg = Instantiate(egg, gameObject.transform);
                tmpEgg.transform.localPosition = new Vector3(0, 0.86f, 0);
                tmpEgg.SetActive(true);
                currentThrowTime = throwTime;
        }
    }
}
