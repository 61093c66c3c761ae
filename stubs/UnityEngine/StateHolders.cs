// Stand-in for the game engine (UnityEngine): renderers, materials, particles, cameras, physics and audio as state holders.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off,
		On,
		TwoSided,
		ShadowsOnly,
	}
}

namespace UnityEngine
{
	using UnityEngine.Rendering;

	/// <summary>Named shader; nothing is drawn, so every name is found.</summary>
	public sealed class Shader : Object
	{
		Shader(string name) { this.name = name; }

		public static Shader Find(string name) => new Shader(name);
	}

	/// <summary>Named material properties (colours and floats).</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

		public Shader shader { get; set; }

		public Material(Shader shader) { this.shader = shader; name = ""; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			m_Properties = new Dictionary<string, object>(source.m_Properties);
		}

		public void SetColor(string name, Color value) => m_Properties[name] = value;
		public void SetFloat(string name, float value) => m_Properties[name] = value;
	}

	/// <summary>Per-renderer overrides of material properties.</summary>
	public sealed class MaterialPropertyBlock
	{
		internal Dictionary<string, object> m_Values = new Dictionary<string, object>();

		public void SetColor(string name, Color value) => m_Values[name] = value;
		public void SetFloat(string name, float value) => m_Values[name] = value;
	}

	/// <summary>
	/// Holds materials and render settings. Reading material makes (once) a copy of the first shared
	/// material for this renderer alone, as the engine does. Arrays are replaced, never changed in
	/// place, so a cloned renderer does not share later changes.
	/// </summary>
	public class Renderer : Component
	{
		Material[] m_Materials = new Material[0];
		Material m_Instance;
		Dictionary<string, object> m_Block = new Dictionary<string, object>();

		public bool enabled { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
		public bool receiveShadows { get; set; } = true;

		public Material[] sharedMaterials
		{
			get => (Material[])m_Materials.Clone();
			set => m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
		}

		public Material sharedMaterial
		{
			get => m_Materials.Length > 0 ? m_Materials[0] : null;
			set => SetFirst(value);
		}

		public Material material
		{
			get
			{
				Material shared = sharedMaterial;
				if (shared != null && !ReferenceEquals(shared, m_Instance))
				{
					m_Instance = new Material(shared) { name = shared.name + " (Instance)" };
					SetFirst(m_Instance);
				}
				return sharedMaterial;
			}
			set => SetFirst(value);
		}

		void SetFirst(Material value)
		{
			Material[] materials = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
			materials[0] = value;
			m_Materials = materials;
		}

		// A copy starts on the original's (instanced) material as its shared one, as the engine does.
		internal override void OnInstantiated() => m_Instance = null;

		public void SetPropertyBlock(MaterialPropertyBlock properties) => m_Block = new Dictionary<string, object>(properties.m_Values);
	}

	/// <summary>A trail behind a moving object; no trail points are kept without rendering.</summary>
	public sealed class TrailRenderer : Renderer
	{
		public void Clear()
		{
			// Nothing is drawn, so there are no trail points to drop.
		}
	}

	/// <summary>Play time that runs with Time.time while playing and holds while paused.</summary>
	internal struct PlaybackClock
	{
		float m_Elapsed;
		float m_ResumedAt;

		public bool running { get; private set; }
		public float elapsed => m_Elapsed + (running ? Time.time - m_ResumedAt : 0f);

		public void Restart(float startAt = 0f)
		{
			m_Elapsed = startAt;
			m_ResumedAt = Time.time;
			running = true;
		}

		public void Pause()
		{
			m_Elapsed = elapsed;
			running = false;
		}

		public void Resume()
		{
			m_ResumedAt = Time.time;
			running = true;
		}

		public void Stop()
		{
			m_Elapsed = 0f;
			running = false;
		}
	}

	/// <summary>
	/// Particle effect as a state holder: playing from Play until Stop, or, when not looping, until
	/// duration seconds of game time have passed. withChildren also drives child systems.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		PlaybackClock m_Clock;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool isPaused { get; private set; }
		public bool isPlaying => m_Clock.running && (loop || m_Clock.elapsed < duration);

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				if (system.isPaused)
				{
					system.m_Clock.Resume();
				}
				else if (!system.isPlaying)
				{
					system.m_Clock.Restart();
				}
				system.isPaused = false;
			}
		}

		public void Stop(bool withChildren = true)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				system.m_Clock.Stop();
				system.isPaused = false;
			}
		}

		public void Pause(bool withChildren = true)
		{
			foreach (ParticleSystem system in Systems(withChildren))
			{
				if (system.isPlaying)
				{
					system.m_Clock.Pause();
					system.isPaused = true;
				}
			}
		}

		ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
	}

	/// <summary>A sound clip: its name and length in seconds.</summary>
	public sealed class AudioClip : Object
	{
		public float length { get; }

		/// <summary>Host: a clip of the given length (no samples are kept).</summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	/// <summary>
	/// Sound player as a state holder: playing from Play until Stop, or until the clip's length has
	/// passed at the current pitch (unless looping).
	/// </summary>
	public sealed class AudioSource : Behaviour
	{
		PlaybackClock m_Clock;
		bool m_Paused;

		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying =>
			clip != null && m_Clock.running && (loop || m_Clock.elapsed * Math.Abs(pitch) < clip.length);

		public void Play() => PlayDelayed(0f);

		public void PlayDelayed(float delay)
		{
			if (CanPlay())
			{
				m_Clock.Restart(-delay * Math.Abs(pitch));
				m_Paused = false;
			}
		}

		public void Stop()
		{
			m_Clock.Stop();
			m_Paused = false;
		}

		public void Pause()
		{
			if (m_Clock.running)
			{
				m_Clock.Pause();
				m_Paused = true;
			}
		}

		public void UnPause()
		{
			if (m_Paused)
			{
				m_Clock.Resume();
				m_Paused = false;
			}
		}

		bool CanPlay()
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Camera with a plain orthographic projection onto the full screen: its transform's position is
	/// the screen centre, orthographicSize half the visible height.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float aspect = Screen.width / (float)Screen.height;
			return new Vector3(
				(local.x / (orthographicSize * aspect) * 0.5f + 0.5f) * Screen.width,
				(local.y / orthographicSize * 0.5f + 0.5f) * Screen.height,
				local.z);
		}
	}

	/// <summary>Root of a UI; scaleFactor is how many screen pixels one UI unit covers.</summary>
	public sealed class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;
	}

	/// <summary>Collision shapes: no physics runs, so only the enabled state is held.</summary>
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
	}

	public sealed class SphereCollider : Collider
	{
	}

	/// <summary>Physics body as a state holder (no simulation).</summary>
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool useGravity { get; set; } = true;

		public void ResetInertiaTensor()
		{
			// No physics runs, so the inertia tensor has no state to reset.
		}
	}
}
