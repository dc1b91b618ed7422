using UnityEngine;

/// <summary>
/// Moves along its own negative X at speed units per second and removes itself after 5 seconds.
/// </summary>
public class Bullet : CollisionDetector
{
    [SerializeField] private float speed;
    float lifeTime = 5f;

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        gameObject.transform.Translate(new Vector3(-speed * Time.deltaTime, 0f, 0f), Space.Self);
        lifeTime -= Time.deltaTime;
        if (lifeTime <= 0f)
        {
            Destroy(gameObject);
        }
	}
}
