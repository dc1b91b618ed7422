using UnityEngine;

public class RoomColor : MonoBehaviour
{   [SerializeField]
    private GameObject walls;
    [SerializeField]
    private GameObject plint;
    [SerializeField]
    private GameObject floor;
    Renderer w;
    // Start is called before the first frame update
    void Start()
    {
        // Assigning to .material gives each renderer its own copy, so only this room gets the
        // random colours.
        walls.GetComponent<Renderer>().material.color = Random.ColorHSV();
        plint.GetComponent<Renderer>().material.color = Random.ColorHSV();
        floor.GetComponent<Renderer>().material.color = Random.ColorHSV();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
