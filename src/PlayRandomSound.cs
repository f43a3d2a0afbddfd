/*
 * Picks one clip at random from clips and plays it once on start.
 */
using System;
using UnityEngine;

public class PlayRandomSound : MonoBehaviour {
	AudioSource au;
	public AudioClip[] clips;

	void Start()
	{
		au = GetComponent<AudioSource> ();
		au.clip = clips [UnityEngine.Random.Range (0, clips.Length)];
		au.Play ();
	}
}
