// Stand-in for Unity's rendering, animation and sound components: they hold what the scripts set
// and draw or play nothing; AudioSource logs each clip it plays for the host to print.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;
		// As in Unity, the first read makes this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
		/// <summary>
		/// Here visible only means enabled on an active object, while Unity's isVisible is true
		/// only when some camera actually sees the renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public float maxEnergy = 1f;
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public static Camera main
		{
			get { return Engine.All<Camera>().FirstOrDefault(c => c.on && c.tag == "MainCamera"); }
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
		public void SetBool(string n, bool v) { parameters[n] = v ? 1f : 0f; }
		public void SetFloat(string n, float v) { parameters[n] = v; }
		public void SetFloat(string n, float v, float dampTime, float deltaTime)
		{
			float cur = GetFloat(n);
			parameters[n] = dampTime > 0 ? Mathf.Lerp(cur, v, deltaTime / dampTime) : v;
		}
		public float GetFloat(string n) { float v; return parameters.TryGetValue(n, out v) ? v : 0f; }
		/// <summary>
		/// Always false in this stub, whereas Unity reports whether the layer is blending between
		/// states.
		/// </summary>
		public bool IsInTransition(int layer) { return false; }
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	// Plays its clip on scaled time and sends each of the clip's events once it has played that far.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying { get; private set; }
		float t;
		public bool Play() { t = 0f; isPlaying = clip != null; return isPlaying; }
		public void Stop() { isPlaying = false; t = 0f; }
		internal void Advance(float dt)
		{
			if (!isPlaying || !on) return;
			float before = t;
			t += dt;
			foreach (AnimationEvent e in clip.events)
				if ((e.time > before || before == 0f) && e.time <= t) gameObject.SendMessage(e.functionName);
			if (t >= clip.length) isPlaying = false;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; Log(clip, volume); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c, float v) { Log(c, v * volume); }
		static void Log(AudioClip c, float v) { if (c != null) Engine.Sounds.Add(new KeyValuePair<string, float>(c.name, v)); }
	}
}
