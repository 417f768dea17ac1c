// Stand-in for UnityEngine's built-in components and assets: Camera, Renderer, SpriteRenderer,
// Collider, ParticleSystem, Animator, AudioSource and the asset types the scripts hold.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main { get { return null; } }

		public float orthographicSize { get; set; }
		public float fieldOfView { get; set; }
		public Color backgroundColor { get; set; }
		public int cullingMask { get; set; }
		public float depth { get; set; }
		public Rect rect { get; set; }
		public bool orthographic { get; set; }

		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return position; }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return position; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; }
		public Material material { get; set; }
		public Material sharedMaterial { get; set; }
		public string sortingLayerName { get; set; }
		public int sortingOrder { get; set; }
		public Bounds bounds { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; }
	}

	public class BoxCollider : Collider
	{
		public Bounds bounds { get; set; }
		public Vector3 size { get; set; }
		public Vector3 center { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get { return false; } }
		public float startSize { get; set; }

		public void Play() { }
		public void Stop() { }
		public void Emit(int count) { }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		public string name;

		public bool IsName(string name) { return this.name == name; }
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; }
		public int layerCount { get { return 1; } }

		public void SetLayerWeight(int layerIndex, float weight) { }

		public void Play(string stateName) { }
		public void Play(string stateName, int layer) { }
		public void Play(string stateName, int layer, float normalizedTime) { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) { }
		public void SetFloat(string name, float value) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get { return false; } }

		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayDelayed(float delay) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Material(string contents) { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }

		public Color color { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Color[] colors { get; set; }
		public Vector2[] uv { get; set; }
		public int[] triangles { get; set; }
	}

	public class AnimationCurve
	{
		public float Evaluate(float time) { return time; }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; set; }
		public string text { get; set; }
	}

	public class AssetBundle : Object
	{
		public Object Load(string name) { return null; }
		public Object Load(string name, Type type) { return null; }
		public Object[] LoadAll() { return new Object[0]; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class TextEditor
	{
		public GUIContent content = new GUIContent("");

		public void SelectAll() { }
		public void Copy() { }
		public void Paste() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void Call(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
