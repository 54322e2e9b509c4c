/*
 * Plays an endless radio that alternates a shuffled talk segment with a shuffled song, each queued
 * by a coroutine that waits for the previous clip's length. Update mutes the source while the
 * radio is off instead of stopping it, so playback keeps advancing in the background. It also
 * polls InputManager to toggle the radio. Each list is reshuffled when its index runs past the
 * end.
 */
using UnityEngine;
using System.Collections;

public class RadioScript : MonoBehaviour
{
	public AudioController manager;
	public AudioClipContainer[] radioClips;
	public AudioClipContainer[] songs;
	public AudioClipContainer radioOnSound;
	public AudioClipContainer radioOffSound;
	AudioSource radioSource;
	float currentVol;
	InputManager m_inputMgr;
	int currentRadio;
	int currentSong;
	public bool radioOn = true;
	bool alternate = true;
	bool radioStateSwapping;

	// Use this for initialization
	void Start ()
	{
		m_inputMgr = GameObject.Find("InputMgr").GetComponent<InputManager>();
		manager = gameObject.GetComponent<AudioController>();
		shuffleRadio();
		shuffleSongs();
		// The coroutine calls StartSong after half a second, by which time the source below exists
		// and both indexes are set.
		StartCoroutine(DelayStart());
		radioSource = gameObject.AddComponent<AudioSource>();
		// Starting at Length makes the first increment in StartSong run past the end, forcing a
		// reshuffle and index 0.
		currentRadio = radioClips.Length;
		currentSong = songs.Length;
	}


	void Update()
	{
		if(radioOn == false)
		{
			radioSource.volume = 0.0f;
		}
		else
		{
			radioSource.volume = currentVol;
		}

		if (m_inputMgr.ToggleRadio)
		{
			ToggleRadio();
		}
	}
	void StartSong()
	{
		if (alternate)
		{
			currentRadio++;
			if (currentRadio >= radioClips.Length)
			{
				shuffleRadio();
				currentRadio = 0;
			}
			radioSource.PlayOneShot(radioClips[currentRadio].clip);
			radioSource.volume = radioClips[currentRadio].volume;
			currentVol = radioClips[currentRadio].volume;
			StartCoroutine(DelayNext(radioClips[currentRadio].clip.length));
		}
		else
		{
			currentSong++;
			if (currentSong >= songs.Length)
			{
				shuffleSongs();
				currentSong = 0;
			}
			radioSource.PlayOneShot(songs[currentSong].clip);
			radioSource.volume = songs[currentSong].volume;
			currentVol = songs[currentSong].volume;
			StartCoroutine(DelayNext(songs[currentSong].clip.length));
		}
	}

	public void ToggleRadio()
	{
		// Presses are ignored until the on or off sound has finished, because radioToggleCoroutine
		// clears this flag after that clip's length.
		if (!radioStateSwapping)
		{
			AudioClipContainer clip;
			if (radioOn)
			{
				manager.PlayAudioOneShot(radioOffSound);
				clip = radioOffSound;
			}
			else
			{
				manager.PlayAudioOneShot(radioOnSound);
				clip = radioOnSound;
			}
			radioOn = !radioOn;
			radioStateSwapping = true;
			StartCoroutine(radioToggleCoroutine(clip));
		}
	}

	IEnumerator radioToggleCoroutine(AudioClipContainer audioClip)
	{
		yield return new WaitForSeconds(audioClip.clip.length);
		radioStateSwapping = false;
	}

	IEnumerator DelayStart()
	{
		yield return new WaitForSeconds(.5f);
		StartSong();
	}

	IEnumerator DelayNext(float time)
	{
		yield return new WaitForSeconds(time);
		// Flipping here makes each talk segment follow a song and each song follow a talk segment.
		alternate = !alternate;
		StartSong();
	}

	void shuffleSongs()
	{
		int n = songs.Length;
		Debug.Log("Shuffling " + n + " Songs");
		while (n > 1)
		{
			n--;
			// Fisher–Yates shuffle: int Range excludes its max, so k spans 0..n, and arrays of
			// zero or one entry are left as they are.
			int k = UnityEngine.Random.Range(0, n + 1);
			AudioClipContainer temp = songs[k];
			songs[k] = songs[n];
			songs[n] = temp;
			Debug.Log("Song: " + songs[k].clip.name);
		}
	}

	void shuffleRadio()
	{
		int n = radioClips.Length;
		Debug.Log("Shuffling " + n + " Radio Segments");
		while (n > 1)
		{
			n--;
			int k = UnityEngine.Random.Range(0, n + 1);
			AudioClipContainer temp = radioClips[k];
			radioClips[k] = radioClips[n];
			radioClips[n] = temp;
			Debug.Log("Radio Segment: " + radioClips[k].clip.name);
		}
	}
}
