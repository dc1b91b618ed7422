/*
 * Copies each rope element's world position into the LineRenderer every physics step, so the drawn
 * rope follows the rope transforms.
 */
using UnityEngine;

public class Pendulum : MonoBehaviour
{
    [SerializeField]
    private Transform[] ropeElemets;
    private Vector3[] elementsPosition;
    private LineRenderer line;
    [SerializeField]
    private GameObject bobImg;
    [SerializeField]
    private GameObject bobRb;
    [SerializeField]
    private GameObject bobRot;

    // Start is called before the first frame update
    void Start()
    {
        line = GetComponent<LineRenderer>();
        // The buffer is allocated once and reused by every SetLinePoints call.
        elementsPosition = new Vector3[ropeElemets.Length];
    }

    void FixedUpdate()
    {
        SetLinePoints();
    }
    private void SetLinePoints()
    {
        for (int i = 0; i < ropeElemets.Length; i++)
        {
            elementsPosition[i] = ropeElemets[i].position;
        }
        line.SetPositions(elementsPosition);
    }
}
