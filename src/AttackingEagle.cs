/*
 * Moves an eagle back and forth along x around its starting position and switches its attack
 * animation by the player's distance. LateUpdate looks up the player once one exists, and
 * FixedUpdate does nothing until then. Each physics step reads the animator transition first, then
 * decides the attack state, then moves. The collider is on only while layer 0 is in a transition.
 */
using UnityEngine;

public class AttackingEagle : CollisionDetector
{
	[SerializeField] private float atackTime;
	private float currentAtackTime;
	[SerializeField] private float atackDistance;
	[SerializeField] private float minAtackDistance;
	private float oldDistanceForPlayer;
	/// <summary>
	/// Span of the patrol: x swings between the start x and the start x plus or minus 8.
	/// </summary>
	private float flightLenght = 8f;

	private float dH;

	bool rotate;
	private float pastDirection;
	private float direction;

	bool directionRight;

	private Transform playerPos;

	private Animator anim;
	private AnimatorTransitionInfo clipInfo;
	private BoxCollider bxCld;
	private AudioSource audio;

	void Start ()
	{
		anim = gameObject.GetComponent<Animator> ();
		bxCld = GetComponent<BoxCollider> ();
		audio = GetComponent<AudioSource> ();
		currentAtackTime = atackTime;
		dH = gameObject.transform.position.x;
		SetDirecton ();
	}

    private void LateUpdate ()
	{
		if (playerPos == null) {
			PlayerManager player = FindObjectOfType<PlayerManager> ();
			if (player != null) {
				playerPos = player.transform;
			}
		}
	}

	void FixedUpdate ()
	{
		if (playerPos != null) {
			clipInfo = anim.GetAnimatorTransitionInfo (0);
			CalculateStatus ();
			MoveGull ();
		}
	}

	private void MoveGull ()
	{
		pastDirection = direction;
		// PingPong over Time.time runs from 0 to 8 and back, so at 3 s it gives 3 and at 10 s it
		// gives 6 on the way back. Comparing this value with the previous step's value shows the
		// direction of travel, which sets the facing.
		direction = Mathf.PingPong (Time.time, flightLenght);

		Vector3 position = gameObject.transform.position;

		if (directionRight == true) {
			gameObject.transform.position = new Vector3 (direction + dH, position.y, position.z);
			if (pastDirection < direction) {
				gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
			} else if (pastDirection > direction) {
				gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			}
		} else if (directionRight == false) {
			gameObject.transform.position = new Vector3 (-direction + dH, position.y, position.z);
			if (pastDirection < direction) {
				gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
			} else if (pastDirection > direction) {
				gameObject.transform.rotation = Quaternion.Euler (new Vector3 (0, 180, 0));
			}
		}


	}

	private void SetDirecton ()
	{
		if (gameObject.transform.position.x < 0f) {
			directionRight = true;
		} else if (gameObject.transform.position.x < 0f) {
			directionRight = false;
		}
	}

	private void CalculateStatus ()
	{
		currentAtackTime -= Time.deltaTime;
		// The timer only counts down and is never reset, so after atackTime seconds the attack
		// depends on distance alone. The distance tested is last step's value, which starts at 0,
		// so the first step does not attack unless minAtackDistance is negative.
		if (currentAtackTime <= 0f 
			&& Mathf.Abs(oldDistanceForPlayer) < atackDistance 
			&& Mathf.Abs(oldDistanceForPlayer) > minAtackDistance) 
		{
		// The eagle attacks only while the player is getting closer, meaning last step's distance
		// is greater than the current one.
		if (Mathf.Abs (oldDistanceForPlayer) > Mathf.Abs (Vector3.Distance (transform.position, playerPos.position))) {
				// The sound starts with the attack and plays through while it lasts.
				if (!anim.GetBool ("Atack")) {
					audio.Play ();
				}
				anim.SetBool ("Atack", true);
			} else {
				anim.SetBool ("Atack", false);
			}
		} 
		else 
		{
			anim.SetBool ("Atack", false);
		}
		// A zero transition name hash means no transition is running, and the collider is turned
		// off then.
		if (clipInfo.nameHash.ToString () == "0") {
			bxCld.enabled = false;
		} else {
			bxCld.enabled = true;
		}
		// Stored last so that the next step compares against this step's distance.
		oldDistanceForPlayer = Vector3.Distance (transform.position, playerPos.position);
	}
}
