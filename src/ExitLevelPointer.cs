/*
 * Keeps this object at a fixed offset from the cradle and aims it at the object tagged Finish;
 * both are looked up once in Start.
 */
using UnityEngine;

public class ExitLevelPointer : MonoBehaviour
{
    GameObject exitLevel;
    GameObject cradle;
    Vector3 tmpPos;
    Vector3 tmpRot;
    [SerializeField]
    Vector3 deltaPos;
    // Use this for initialization
    void Start()
    {
        exitLevel = GameObject.FindGameObjectWithTag("Finish");
        cradle = FindObjectOfType<CradleController>().gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (exitLevel != null)
        {
            gameObject.transform.LookAt(exitLevel.transform);
            tmpPos = cradle.transform.position;
            tmpRot = gameObject.transform.eulerAngles;
            gameObject.transform.position = new Vector3(tmpPos.x + deltaPos.x, tmpPos.y + deltaPos.y, tmpPos.z + deltaPos.z);
            // LookAt sets all three angles; this keeps its x and z but fixes y at -50.
            gameObject.transform.eulerAngles = new Vector3(tmpRot.x, -50, tmpRot.z);
        }
        else
        {
            Debug.Log("выход не найден");
        }
    }
}
