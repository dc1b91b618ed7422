/*
 * Runs a flock of animated birds that drop a prefab at intervals and fly off when the player comes
 * near. Distance is measured to the second bird, and random picks use the first three birds, so
 * the object needs at least three child animators.
 */
using UnityEngine;

public class Birds : MonoBehaviour
{
	private Animator[] animators;

	private bool flyAway = false;
	private bool destroyed = false;

	private Transform player;

	[SerializeField] private float flyAwayDistance;
	[SerializeField] private float timeDef;
	private float currentTimeDef;

	[SerializeField] private GameObject def;
	private GameObject tmpDef;

	// Use this for initialization
	void Start ()
	{
		currentTimeDef = timeDef;
		player = FindObjectOfType<PlayerManager> ().transform;
		animators = GetComponentsInChildren<Animator> ();
		Debug.Log (animators.Length);
		for (int i = 0; i < animators.Length; i++) {
			// Random playback speeds keep the birds from animating in step.
			animators [i].speed = Random.Range (1f, 2f);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		CheckDistance ();
		FlyAway ();
		BirdDefecate ();
	}

	void CheckDistance ()
	{
		if (flyAway == false) {
			float dis = Vector3.Distance (player.position, animators [1].transform.position);
			if (dis < flyAwayDistance) {
				flyAway = true;
			}
			Debug.Log (dis);
		}
	}

	void FlyAway ()
	{
		if (flyAway == true && destroyed == false) {
			for (int i = 0; i < animators.Length; i++) {
				animators [i].SetBool ("FlyAway", true);
				// MoveBirds moves every bird and is called once per bird, so with three birds each
				// one rises three units per second.
				MoveBirds ();
			}
			// Once the second bird is more than 3 units from the flock's own y, all bird objects
			// are destroyed, and the flag stops any further fly-away work.
			if (Mathf.Abs (transform.position.y - animators [1].transform.position.y) > 3f) {
				destroyed = true;
				for (int i = 0; i < animators.Length; i++) {
					Destroy (animators [i].gameObject);
				}
			}
		}
	}

	void BirdDefecate ()
	{
		currentTimeDef -= Time.deltaTime;
		if (currentTimeDef <= 0f && flyAway == false) {
			// Only one dropping exists at a time, because the previous one is destroyed before the
			// next one spawns.
			if (tmpDef != null) {
				Destroy (tmpDef);
			}
			Vector3 pos = animators [Random.Range (0, 3)].transform.position;
			tmpDef = Instantiate (def, transform);
			tmpDef.transform.position = pos;
			currentTimeDef = timeDef;
		}
	}

	void MoveBirds ()
	{
		for (int i = 0; i < animators.Length; i++) {
			animators [i].transform.Translate (0f, 1f * Time.deltaTime, 0f);
		}
	}
}
