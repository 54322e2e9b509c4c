// Stand-in for the engine's (UnityEngine) audio, lighting, camera, animation and image types. Not a
// mixer, renderer or animation system: each keeps the state the game's scripts set, and sound plays
// only as time passing, so that a source knows when it is busy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioSource : Behaviour
	{
		AudioClip m_playing;
		float m_playStart;
		float m_playEnd;
		float m_oneShotEnd;
		bool m_loop;
		float m_volume = 1;

		public AudioClip clip { get; set; }

		public bool playOnAwake { get; set; } = true;

		public float volume { get => m_volume; set => m_volume = Mathf.Clamp(value, 0, 1); }

		// Turning looping off lets the current pass play to its end.
		public bool loop
		{
			get => m_loop;
			set
			{
				if (m_loop && !value && m_playing != null && m_playing.length > 0)
					m_playEnd = m_playStart + m_playing.length * (float)Math.Ceiling((Time.time - m_playStart) / m_playing.length);
				m_loop = value;
			}
		}

		// Host side: the clip last started by Play or PlayOneShot, for the player's view.
		public AudioClip playedClip { get; private set; }

		public bool isPlaying => Time.time < m_oneShotEnd || (m_playing != null && m_playing == clip && (m_loop || Time.time < m_playEnd));

		public void Play()
		{
			if (clip == null)
				return;
			m_playing = playedClip = clip;
			m_playStart = Time.time;
			m_playEnd = Time.time + clip.length;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			playedClip = oneShot;
			m_oneShotEnd = Math.Max(m_oneShotEnd, Time.time + oneShot.length);
		}
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
	}

	public class Animator : Behaviour
	{
		// Host side: the triggers set so far, in order, for the player's view.
		public List<string> triggers { get; } = new List<string>();

		public void SetTrigger(string name) => triggers.Add(name);

		// No animation asset exists, so no layer is ever mid-transition.
		public bool IsInTransition(int layer) => false;
	}

	public class Shader : Object { }

	public class Texture : Object { }

	public class RenderTexture : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			name = shader.name;
		}

		public void SetTexture(string name, Texture texture) => m_textures[name] = texture;

		public Texture GetTexture(string name) => m_textures.TryGetValue(name, out Texture texture) ? texture : null;
	}

	public static class Graphics
	{
		// Host side: the material of the last blit. Nothing is drawn.
		public static Material lastMaterial { get; private set; }

		public static void Blit(Texture source, RenderTexture destination, Material material) => lastMaterial = material;
	}
}
