// Stand-in for Unity 4's assets and built-in components: blank textures, materials, shaders and clips;
// colliders that only keep their state; an AudioSource that plays nothing and keeps its state; a Camera.
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D() : this(1, 1) { }
		/// <summary>
		/// Any non-null data succeeds without being decoded and the size is kept, whereas Unity
		/// decodes PNG or JPG data and resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null; }
		public void Apply() { }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, where Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; }
		public void SetTexture(string propertyName, Texture texture) { mainTexture = texture; }
		public Texture GetTexture(string propertyName) { return mainTexture; }
	}

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class Collider : Component
	{
		bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public struct RaycastHit
	{
		Collider _collider;
		public RaycastHit(Collider collider) { _collider = collider; }
		public Collider collider { get { return _collider; } }
		public Transform transform { get { return _collider == null ? null : _collider.transform; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
	}

	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 1f;
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
	}
}
