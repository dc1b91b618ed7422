using UnityEngine;

/// <summary>
/// Empty behaviour; it holds no state and does nothing at runtime.
/// </summary>
public class TaskMerit : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }


}
