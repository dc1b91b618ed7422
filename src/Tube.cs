/*
 * PutObject mirrors this object according to which side of x = 0 its parent lies on. On the
 * negative side it sets the local scale to (0.1, 0.1, -0.1) and keeps its local position;
 * otherwise it negates the local x.
 */
using UnityEngine;

public class Tube : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void PutObject()
    {
        Transform root = GetComponentInParent<TaskAction>().gameObject.transform;
        Vector3 _localPosition = gameObject.transform.localPosition;
        if (gameObject.transform.parent.position.x < 0f)
        {
            gameObject.transform.localScale = new Vector3(0.1f, 0.1f, -0.1f);
            gameObject.transform.localPosition = new Vector3(_localPosition.x, _localPosition.y, _localPosition.z);
        }
        else
        {
            gameObject.transform.localPosition = new Vector3(-_localPosition.x, _localPosition.y, _localPosition.z);
        }
    }
}
