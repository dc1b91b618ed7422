/*
 * Spins the first two propeller objects about Z in opposite directions each physics step, at speed
 * degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class CradlePropellers : MonoBehaviour {

    [SerializeField] private GameObject[] propellers;

    [SerializeField] private float speed;
    void Start () {
        
	}

    void FixedUpdate()
    {
        RotatePropeller(propellers[0],true);
        RotatePropeller(propellers[1],false);
    }

    private void RotatePropeller(GameObject propeller,bool clockwise)
    {
        if (clockwise)
        {
            propeller.transform.Rotate(0f, 0f, speed * Time.deltaTime);
        }
        else
        {
            // The negated angle gives the reverse spin.
            propeller.transform.Rotate(0f, 0f, -speed * Time.deltaTime);
        }
    }
}
