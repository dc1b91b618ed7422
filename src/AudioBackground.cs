/*
 * Picks and starts background music from the saved current level, reading it through a
 * PlayerSavesManager added for the read and removed right afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioBackground : MonoBehaviour
{
	[SerializeField] private List<AudioClip> audioClips = new List<AudioClip>();

	AudioSource audio;

	PlayerSavesManager svs;

	void Start ()
	{
		svs = gameObject.AddComponent<PlayerSavesManager> ();
		audio = GetComponent<AudioSource> ();		
		GetAudio (svs.CurrentLevel);
	}

	void Update ()
	{
	}

	private void GetAudio (float openedLevel)
	{
		// The fractional part of level/3 picks the clip. Level 4 gives 0.333… and clip 0, level 5
		// gives 0.666… and clip 1, and level 6 gives 0 and clip 2. The list therefore needs three
		// clips.
		double l = System.Math.Truncate (openedLevel / 3f);
		float level = openedLevel / 3f - (float)l;
		string name = level.ToString (System.Globalization.CultureInfo.InvariantCulture);
		if (name.Contains ("0.3")) {
			audio.clip = audioClips [0];
		} else if (name.Contains ("0.6")) {
			audio.clip = audioClips [1];
		} else {
			audio.clip = audioClips [2];
		}
		audio.Play ();
		Destroy (svs);
	}
}
