/*
 * Turns the cable once at Start according to which side of world x = 0 it is on. On the
 * non-positive side it also mirrors its local x position.
 */
using UnityEngine;

public class RotateCable : MonoBehaviour
{
    void Start()
    {
        RotationObject();
    }
    /// <summary>
    /// Поворачивает трос в справильном положении
    /// </summary>
    public void RotationObject()
    {
        // An x of exactly 0 takes the mirrored branch.
        if (transform.position.x > 0)
        {
            gameObject.transform.eulerAngles = new Vector3(270f, 90f, 90f);
        }
        else
        {
            Vector3 tmpPos = gameObject.transform.localPosition;
            gameObject.transform.eulerAngles = new Vector3(270f, 270f, 90f);
            gameObject.transform.localPosition = new Vector3(-tmpPos.x, tmpPos.y, tmpPos.z);
        }
    }

}
