/*
 * Shows borderImage while a collider with a PlayerManager is inside this trigger: Start hides it,
 * entry turns it on and exit turns it off. With several such colliders inside, the first exit
 * hides it even though others remain.
 */
using UnityEngine;

public class TrigerBorder : MonoBehaviour
{
    private CradleController cradleControl;

   

    [SerializeField]
    GameObject borderImage;


    // Use this for initialization
    void Start()
    {
        cradleControl = FindObjectOfType<CradleController>();
        borderImage.SetActive(false);
    }

    void FixedUpdate()
    {

    }

    void OnTriggerEnter(Collider obj)
    {
        PlayerManager playerM = obj.GetComponent<PlayerManager>();
        if (playerM != null)
        {
            borderImage.SetActive(true);

        }
    }
    void OnTriggerExit(Collider obj)
    {
        PlayerManager playerM = obj.GetComponent<PlayerManager>();
        if (playerM != null)
        {
            borderImage.SetActive(false);
        }
    }

}
