/*
 * Serializable bundle of one clip with its playback volume and pitch range.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipContainer
{
	public AudioClip clip;
	[Range(0f, 1f)] public float volume = 1;
	[Range(0f, 2f)] public float minPitch = 1;
	[Range(0f, 2f)] public float maxPitch = 1;

}
