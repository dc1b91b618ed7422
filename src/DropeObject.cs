/*
 * Periodically replaces a spinning child object with a new copy of a randomly chosen prefab from
 * the inspector list. Drope counts a timer down each frame; on expiry it destroys the previous
 * copy, spawns the next one and resets the timer. Meanwhile, AddRotate spins whichever copy is
 * current.
 */
using System.Collections.Generic;
using UnityEngine;

public class DropeObject : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> DropenObjects;
    [SerializeField]
    private float time;
    private float currentTime;
    // Use this for initialization
    void Start()
    {
        currentTime = time;
    }

    // Update is called once per frame
    void Update()
    {
        Drope();
        AddRotate();
    }

    GameObject tmp;

    private void Drope()
    {
        currentTime -= Time.deltaTime;
        // An empty list logs a message every frame instead of spawning.
        if (currentTime <= 0 && DropenObjects.Count != 0)
        {
            Destroy(tmp);
            // Random.Range with ints excludes the upper bound, so every index of the list can be
            // picked.
            int _rndObj = UnityEngine.Random.Range(0, DropenObjects.Count);
            tmp = DropenObjects[_rndObj];
            tmp = Instantiate(tmp, gameObject.transform);
            tmp.transform.localPosition = new Vector3(0, 0.4f, 1);
            Rigidbody gm = tmp.GetComponent<Rigidbody>();
            gm.drag = 1;


            currentTime = time;
        }
        else if (DropenObjects.Count == 0)
        {
            Debug.Log("Список выбрасываемых объектов пуст");
        }
    }

    private void AddRotate()
    {
        if (tmp != null)
            tmp.transform.Rotate(new Vector3(0, -75 * Time.deltaTime, 50 * Time.deltaTime));
    }

    public void ForEditMode()
    {
        if (Application.isEditor)
        {
            // Needs at least two entries in the list, since index 1 is used.
            tmp = DropenObjects[1];
            tmp = Instantiate(tmp, gameObject.transform);
            tmp.transform.localPosition = new Vector3(0, 0.4f, 1);
        }
    }
}
