/*
 * Draws two rope lines between this object's height and the world positions of objects named
 * StartLineLeft and StartLineRight, redrawn every physics step.
 */
using UnityEngine;

public class CradleRopes : MonoBehaviour {

    [SerializeField] private GameObject ropeLeftEnd;
    [SerializeField] private GameObject ropeRightEnd;

    private GameObject ropeLeftCradle;
    private GameObject ropeRightCradle;

    private LineRenderer left;
    private LineRenderer right;

    private void Start ()
    {
        // Detaching keeps the object from moving with its parent before it is placed at height 50.
        gameObject.transform.SetParent(null);
        gameObject.transform.position = new Vector3(0f, 50f, 0f);
    }

    /// <summary>
    /// FindData must run before the first FixedUpdate, because RopesPaint uses the renderers and
    /// targets it caches.
    /// </summary>
    public void FindData()
    {
        left = ropeLeftEnd.GetComponent<LineRenderer>();
        right = ropeRightEnd.GetComponent<LineRenderer>();
        ropeLeftCradle = GameObject.Find("StartLineLeft");
        ropeRightCradle = GameObject.Find("StartLineRight");
    }

    private void FixedUpdate()
    {
        RopesPaint();
    }

    //отрисовка линий верёвок
    void RopesPaint()
    {
        //присвоить позиции линий за основываясь на реальные
        Vector3 p = ropeLeftCradle.transform.TransformPoint(0f, 0f, 0f);
        // The start point keeps the line object's own X but takes this object's Y and Z.
        left.SetPosition(0, new Vector3(left.transform.position.x, transform.position.y, transform.position.z));
        left.SetPosition(1, new Vector3(p.x, p.y, p.z));


        Vector3 d = ropeRightCradle.transform.TransformPoint(0f, 0f, 0f);
        right.SetPosition(0, new Vector3(right.transform.position.x, transform.position.y, transform.position.z));
        right.SetPosition(1, new Vector3(d.x, d.y, d.z));
    }
}
