/*
 * Counts down a balloon bomb once the player comes near and, unless its fire was put out first,
 * makes it explode a single time. Update runs the timer before the explosion check. When the fire
 * is out, the image that the timer turns on is turned off again in the same frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BalloonExplosion : MonoBehaviour
{
	[SerializeField] private float explosionTime;
	[SerializeField] private float explosionDistance;
	[SerializeField] private float damage;
	private float currentExplosionTime;

	private bool countdown = false;
	private bool playerImpulse = false;
	private bool fireIsExtinguished = false;

	private GameObject player;
	[SerializeField] private GameObject balloon;
	[SerializeField] private GameObject explosion;
	[SerializeField] private GameObject fire;

	private Image imgBoom;
	private Rigidbody playerRb;

    /// <summary>
    /// Setting this to true keeps a countdown from starting and hides the fire and the timer image.
    /// </summary>
    public bool SetFireState
    {
        set
        {
            fireIsExtinguished = value;
        }
    }

    // Use this for initialization
    void Start ()
	{
		player = FindObjectOfType<PlayerManager> ().gameObject;
		playerRb = player.GetComponent<Rigidbody> ();
		imgBoom = GetComponentInChildren<Image> ();
		currentExplosionTime = 0f;
	}

	void Update ()
	{
		BalloonTimer (StartTimer ());
		Explosion ();
	}

	private void Explosion ()
	{
		if (currentExplosionTime >= explosionTime && fireIsExtinguished == false) {
			explosion.SetActive (true);
			balloon.SetActive (false);
			imgBoom.enabled = false;
			// The latch makes the impulse, damage, sound, collider switch and mark hiding happen
			// once, although the exploded branch runs on every later frame.
			if (playerImpulse == false) {
				playerRb.AddForce(new Vector3(0f, 2.5f, 0f), ForceMode.Impulse);
				playerImpulse = true;
				player.GetComponent<PlayerHealth> ().HitPlayer (damage);
				GetComponent<AudioSource> ().Play ();
				GetComponentInParent<BoxCollider> ().enabled = false;
				GetComponentInParent<TaskAction> ().HideExclamationMark ();
			}
		} else if (fireIsExtinguished) {
			imgBoom.enabled = false;
			fire.SetActive (false);
		}
	}

	private bool StartTimer ()
	{		
		float Dis = Vector3.Distance (player.transform.position, transform.position);
		// The countdown latches: once true, it stays true even after the player walks away.
		if (fireIsExtinguished == false && Dis < explosionDistance) {
			countdown = true;
		}
		return countdown;
	}

	private void BalloonTimer (bool start)
	{
		if (start == true) {
			imgBoom.enabled = true;
			// The fill is computed before the increment, so with explosionTime 3 the image is half
			// full after 1.5 s.
			imgBoom.fillAmount = currentExplosionTime / explosionTime;
			currentExplosionTime += Time.deltaTime;
		}
	}
}
