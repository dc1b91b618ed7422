/*
 * Picks a random name from borderNames, loads the prefab Borders/<name> from Resources and
 * instantiates it as a child at local position (0, -1.25, 0.35). Start does this at play time, and
 * ForEditMode repeats it only in the editor, adding another child on each call.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class WindowBorder : MonoBehaviour
{
    [SerializeField]
    List<string> borderNames;

    void Start()
    {
        // Range's int maximum is exclusive, so any index from 0 to Count-1 can be picked; an empty
        // list throws here.
        string borderResourceName = borderNames[Random.Range(0, borderNames.Count)];
        GameObject borderBlank = Resources.Load<GameObject>("Borders/" + borderResourceName);
        borderBlank = Instantiate<GameObject>(borderBlank, transform);
        borderBlank.transform.localPosition = new Vector3(0f, -1.25f, 0.35f);
    }

    public void ForEditMode()
    {
        if (Application.isEditor)
        {
            string borderResourceName = borderNames[Random.Range(0, borderNames.Count)];
            GameObject borderBlank = Resources.Load<GameObject>("Borders/" + borderResourceName);
            borderBlank = Instantiate<GameObject>(borderBlank, transform);
            borderBlank.transform.localPosition = new Vector3(0f, -1.25f, 0.35f);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
