/*
 * Feeds animator parameters every physics step from whichever controller is in the scene, and a
 * DragController takes priority. With a DragController, Speed is its SpeedCharacter; otherwise,
 * with a CradleController, Speed is the negated CurrentAngle. Action mirrors the flag set from
 * outside. On an object that also has a PlayerManager, SpecActionState drives one bool parameter.
 */
using UnityEngine;

public class WalkController : MonoBehaviour {

    DragController cradle;
    CradleController cradleController;
    Animator anim;
    PlayerManager pm;
    bool action;
    public bool Action
    {
        set
        {
            action = value;
        }
    }


    string specActonName ;
    bool specActionState;

    public string SpecActonName
    {
        set
        {
            specActonName = value;
        }
    }

    public bool SpecActionState
    {
        set
        {
            specActionState = value;
        }
    }

    // Use this for initialization
    void Start () {
        cradle = FindObjectOfType<DragController>();
        cradleController = FindObjectOfType<CradleController>();
        anim = GetComponent<Animator>();
        pm = GetComponent<PlayerManager>();

    }
	
	void FixedUpdate () {
        
        if(cradle != null)
        {
            anim.SetFloat("Speed", cradle.SpeedCharacter);
            anim.SetBool("Action", action);
            if(pm != null)
            {
                // Any name other than Fight becomes ActionStandard before use. Switching away from
                // Fight leaves the Fight parameter at its last value.
                if (specActonName != "Fight")
                {
                    specActonName = "ActionStandard";
                }
                anim.SetBool(specActonName, specActionState);
            }
        }
        else if(cradleController != null)
        {
            anim.SetFloat("Speed", cradleController.CurrentAngle * -1f);
            anim.SetBool("Action", action);
            if(pm !=null)
            {
                if (specActonName != "Fight")
                {
                    specActonName = "ActionStandard";
                }
                anim.SetBool(specActonName, specActionState);
            }
        }
    }
}
