/*
 * Drives the start speed of two child particle systems from the left and right vertical input axes
 * every frame, adding the scaled input to a base speed.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CradleParicleSystem : MonoBehaviour
{

    private float standardValue;
    private float inputLeft;
    private float inputRight;
    [SerializeField] private float multiplayer;

    private ParticleSystem[] ps;
    private ParticleSystem.MainModule psMainL;
    private ParticleSystem.MainModule psMainR;

    private void Start()
    {
        ps = GetComponentsInChildren<ParticleSystem>();
        // The base speed comes once from the first system and is shared by both; e.g. base 5,
        // input 0.5 and multiplier 3 give 6.5.
        standardValue = ps[0].main.startSpeed.constant;
        psMainL = ps[0].main;
        psMainR = ps[1].main;

        // A zero multiplier falls back to 3.
        if (multiplayer == 0)
            multiplayer = 3;
    }

    private void Update()
    {
        GetInput();

    }

    private void GetInput()
    {
        inputLeft = CrossPlatformInputManager.GetAxis("VerticalLeft");
        inputRight = CrossPlatformInputManager.GetAxis("VerticalRight");

        // With no right input both systems follow the left axis; any negative input leaves both
        // speeds unchanged.
        if (inputRight == 0)
        {
            if (inputLeft >= 0)
            {
                psMainL.startSpeed = standardValue + (inputLeft * multiplayer);
                psMainR.startSpeed = standardValue + (inputLeft * multiplayer);
            }
        }
        else
        {
            if (inputLeft >= 0 && inputRight >= 0)
            {
                psMainL.startSpeed = standardValue + (inputLeft * multiplayer);
                psMainR.startSpeed = standardValue + (inputRight * multiplayer);
            }
        }
    }

}
