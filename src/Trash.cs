/*
 * Sets a private flag when an object carrying a PlayerManager collides with this one; the flag is
 * never reset.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{
    private bool playerHit;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.transform.GetComponent<PlayerManager>() != null)
        {
            playerHit = true;
        }
    }
}
