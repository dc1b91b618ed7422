/*
 * Makes all child lights flicker with a random intensity from 0 to 1 on every physics step, or
 * holds them at full intensity when Flick is false.
 */
using UnityEngine;

public class BilboardLight : MonoBehaviour
{
	Light[] bilboardLight;

	bool flick;
	public bool Flick
	{
		set
		{
			flick = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
		flick = true;
		bilboardLight = gameObject.GetComponentsInChildren<Light>();
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		Flicker ();
	}

	void Flicker()
	{
		float intensity;
		if (flick) 
		{
			intensity = Random.Range (0f, 1f);
		} 
		else 
		{
			intensity = 1f;
		}
		for (int i = 0; i < bilboardLight.Length; i++) 
		{
			bilboardLight [i].intensity = intensity;
		}
	}
}
