// Stand-in for the Unity engine (UnityEngine): assets and built-in components. They hold state only: nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Format and mipmap are ignored here, while Unity keeps the format and builds mipmaps when
		/// asked.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void SetPixel(int x, int y, Color color) { }
		/// <summary>
		/// This always gives Color.clear, because SetPixel stores nothing, while Unity returns the
		/// pixel's colour.
		/// </summary>
		public Color GetPixel(int x, int y) { return Color.clear; }
		public void Apply() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, while Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; }
		public int renderQueue { get; set; }

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; name = source.name; properties = new Dictionary<string, object>(source.properties); mainTexture = source.mainTexture; }
		/// <summary>
		/// Unity compiles the string as shader source, while here it only becomes a new Shader's
		/// name.
		/// </summary>
		public Material(string contents) { shader = new Shader { name = contents }; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
		public Color GetColor(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? v as Texture : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_ST_offset"] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { properties[propertyName + "_ST_scale"] = scale; }
		public Vector2 GetTextureOffset(string propertyName) { object v; return properties.TryGetValue(propertyName + "_ST_offset", out v) ? (Vector2)v : Vector2.zero; }
		/// <summary>
		/// "_Color" counts as present for every material here, while in Unity the answer depends on
		/// the shader.
		/// </summary>
		public bool HasProperty(string propertyName) { return propertyName == "_Color" || properties.ContainsKey(propertyName); }
		public void CopyPropertiesFromMaterial(Material mat) { foreach (KeyValuePair<string, object> p in mat.properties) properties[p.Key] = p.Value; }
	}

	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		/// <summary>
		/// Both recalculations are empty, so normals and bounds keep what was assigned, while Unity
		/// computes them from the vertices and triangles.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		/// <summary>
		/// Unity's Clear also empties normals, uv and colors, while this one resets only vertices
		/// and triangles.
		/// </summary>
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		private Material shared;
		private bool instanced;
		private Material[] materials_;
		public bool enabled { get; set; } = true;
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

		// Like Unity: reading material makes this renderer's own copy of the shared one.
		public Material material
		{
			get
			{
				if (!instanced && shared != null) { shared = new Material(shared) { name = shared.name + " (Instance)" }; instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}

		public Material[] materials { get { return materials_ ?? new[] { material }; } set { materials_ = value; if (value.Length > 0) material = value[0]; } }
		public Material[] sharedMaterials { get { return materials_ ?? new[] { shared }; } set { materials_ = value; if (value.Length > 0) sharedMaterial = value[0]; } }

		/// <summary>
		/// This is a box from the transform's position and lossyScale, not the world bounds of the
		/// mesh as in Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		private Vector3[] positions = new Vector3[0];
		public bool useWorldSpace = true;
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		/// <summary>
		/// Width and colours are dropped here, while in Unity they change how the line looks.
		/// </summary>
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public int positionCount { get { return positions.Length; } }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class TrailRenderer : Renderer { public float time { get; set; } }
	public class ParticleRenderer : Renderer { }

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public bool enabled { get; set; } = true;
		public float minSize { get; set; }
		public float maxSize { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}

	public class ParticleAnimator : Component { public bool autodestruct { get; set; } }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// The world box the stand-in's raycasts test.
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Physics.RaycastCollider(this, ray, out hitInfo, distance); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size))); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = Abs(transform.lossyScale);
				float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)) * 2f;
				return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r));
			}
		}
	}

	/// <summary>
	/// Radius and height are unused, so its bounds are the base box from position and scale, not a
	/// capsule as in Unity.
	/// </summary>
	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;
		/// <summary>
		/// This does nothing, and nothing moves the body, while in Unity the force changes its
		/// velocity.
		/// </summary>
		public void AddForce(Vector3 force) { }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float rolloffFactor { get; set; } = 1f;
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public float time { get; set; }
		/// <summary>
		/// This changes only through Play, Stop and Pause, while in Unity it turns false once a
		/// clip that does not loop has ended.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Play(ulong delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend, Additive }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public float weight;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
	}

	// Plays nothing: it keeps which clip is playing and moves its time with the frames.
	public class Animation : Behaviour, IEnumerable
	{
		private readonly List<AnimationState> states = new List<AnimationState>();
		private string playing;
		private float playingSince;
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.Find(x => x.name == name);
				if (s == null) { s = new AnimationState { name = name, clip = new AnimationClip { name = name } }; states.Add(s); }
				if (name == playing) s.time = (Time.time - playingSince) * s.speed;
				return s;
			}
		}

		public void AddClip(AnimationClip clip, string newName) { AnimationState s = this[newName]; s.clip = clip; }
		public int GetClipCount() { return states.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = states.Find(x => x.name == name); return s != null ? s.clip : null; }

		public bool isPlaying { get { return playing != null && IsPlaying(playing); } }

		public bool IsPlaying(string name)
		{
			if (playing != name) return false;
			AnimationState s = this[name];
			if (s.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.ClampForever) return true;
			return s.time < s.length;
		}

		public bool Play() { return Play(clip != null ? clip.name : (states.Count > 0 ? states[0].name : null)); }
		public bool Play(PlayMode mode) { return Play(); }

		public bool Play(string animation)
		{
			if (animation == null) return false;
			this[animation].enabled = true;
			playing = animation;
			playingSince = Time.time;
			return true;
		}

		public bool Play(string animation, PlayMode mode) { return Play(animation); }
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// Nothing fades here, because every CrossFade overload just calls Play.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public AnimationState CrossFadeQueued(string animation) { return CrossFadeQueued(animation, 0.3f); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers); }

		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			if (playing == null || !IsPlaying(playing) || queue == QueueMode.PlayNow) Play(animation);
			return this[animation];
		}

		public AnimationState PlayQueued(string animation) { return CrossFadeQueued(animation, 0f); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public void Rewind() { playingSince = Time.time; }
		public void Rewind(string name) { if (playing == name) playingSince = Time.time; }
		public void Sample() { }
		public void Blend(string animation) { }
		public void Blend(string animation, float targetWeight, float fadeLength) { }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class GUIElement : Behaviour
	{
		/// <summary>
		/// This always gives false, while Unity tests the point against the element's screen
		/// rectangle.
		/// </summary>
		public bool HitTest(Vector3 screenPosition) { return false; }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Material material { get; set; } = new Material((Shader)null);
		public Vector2 pixelOffset { get; set; }
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public enum TextAlignment { Left, Center, Right }

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; }
		public Rect pixelInset { get; set; }
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public LightType type { get; set; }
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
	}

	public class Projector : Behaviour { public Material material { get; set; } }
	public class LensFlare : Behaviour { public float brightness { get; set; } }
	public class Skybox : Behaviour { public Material material { get; set; } }

	// A component Unity keeps to itself and the scripts reach only by its name ("Halo").
	internal sealed class Halo : Behaviour { }
}
