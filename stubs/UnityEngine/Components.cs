// Stand-in for UnityEngine's built-in components and assets: Camera, Renderer, SpriteRenderer,
// Collider, ParticleSystem, Animator, AudioSource, the asset types the scripts hold, and the
// Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// The first enabled camera on an active object, in creation order (the stand-in keeps
		/// no tags).
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.objects)
				{
					Camera c = go.destroyed || !go.activeInHierarchy ? null : go.components.Find(k => k is Camera) as Camera;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public float orthographicSize { get; set; }
		public float fieldOfView { get; set; }
		public Color backgroundColor { get; set; }
		public float depth { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public bool orthographic { get; set; }

		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
		public Vector3 ViewportToWorldPoint(Vector3 position) { return position; }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3((position.x / Screen.width - rect.x) / rect.width, (position.y / Screen.height - rect.y) / rect.height, position.z); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		private Material mMaterial;

		// As in Unity, a renderer always has a material.
		public Material material { get { return mMaterial ?? (mMaterial = new Material("")); } set { mMaterial = value; } }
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
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Bounds bounds { get; set; }
		public Vector3 size { get; set; }
		public Vector3 center { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float startSize { get; set; }

		public void Play() { }
		public void Stop() { }
		public void Emit(int count) { }
	}

	public struct AnimatorStateInfo
	{
		public string name;

		public bool IsName(string name) { return this.name == name; }
	}

	/// <summary>
	/// An animation event of a state's clip: at that time the message goes to the object's scripts.
	/// </summary>
	[Serializable]
	public class AnimationEvent
	{
		public string state;
		public float time;
		public string functionName;
		// The string the message takes, as Unity's stringParameter (null: none).
		public string stringParameter;
		// Given a parameter, the event fires only while that animator parameter (SetInteger,
		// SetBool as 1 or 0) is at least the value: the clip the controller's transitions pick.
		public string parameter;
		public int value;
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; }
		public int layerCount { get { return 1; } }

		/// <summary>
		/// The animation events of the controller's clips (the scene or the prefab gives them):
		/// while a state plays, on an active object with the animator enabled, each of its events
		/// fires once its time is reached.
		/// </summary>
		public AnimationEvent[] events = new AnimationEvent[0];
		private string playing;
		private float time;
		private Dictionary<string, int> parameters = new Dictionary<string, int>();

		public void SetLayerWeight(int layerIndex, float weight) { }

		public void Play(string stateName)
		{
			// A state without events of its own is a pose on another layer (a hit reaction): the
			// clip playing goes on.
			if (playing != null && !Array.Exists(events, e => e.state == stateName)) return;
			playing = stateName;
			time = 0f;
			if (events.Length > 0 && !EngineLoop.animators.Contains(this)) EngineLoop.animators.Add(this);
		}

		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }

		// A frame of the state playing: the events passed in it, in order.
		internal void Animate(float deltaTime)
		{
			if (!enabled || !gameObject.activeInHierarchy) return;
			float from = time;
			time += deltaTime;
			int set;
			foreach (AnimationEvent e in events)
				if (e.state == playing && e.time > from && e.time <= time && !destroyed
					&& (e.parameter == null || parameters.TryGetValue(e.parameter, out set) && set >= e.value))
					gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public bool loop { get; set; }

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
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public Color[] colors { get; set; }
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

	/// <summary>
	/// A package as the package host stand-in (stubs/GameServer) sends it: a zip archive with an
	/// entry for each asset, named after it, holding its Resources/ file (name.bytes, .txt, .json
	/// or .prefab), or empty and without extension for art Resources/ doesn't hold (a blank
	/// placeholder). An asset loads as Resources.Load gives such a file; one the package lacks,
	/// as null.
	/// </summary>
	public class AssetBundle : Object
	{
		// Each asset's file: its extension ("" for none) and content, made an asset when loaded.
		private Dictionary<string, KeyValuePair<string, byte[]>> files = new Dictionary<string, KeyValuePair<string, byte[]>>();
		private Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		internal AssetBundle(byte[] bytes)
		{
			using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes)))
			{
				foreach (ZipArchiveEntry e in zip.Entries)
				{
					MemoryStream content = new MemoryStream();
					using (Stream s = e.Open()) s.CopyTo(content);
					files[Path.GetFileNameWithoutExtension(e.Name)] = new KeyValuePair<string, byte[]>(Path.GetExtension(e.Name), content.ToArray());
				}
			}
		}

		public Object Load(string name, Type type)
		{
			KeyValuePair<string, byte[]> file;
			if (!files.TryGetValue(name, out file)) return null;
			Object asset;
			if (!loaded.TryGetValue(name, out asset))
				loaded[name] = asset = Resources.Make(name, file.Key == "" ? null : file.Key, file.Value);
			return Resources.As(asset, type);
		}

		public Object[] LoadAll() { return new List<string>(files.Keys).ConvertAll(n => Load(n, typeof(Object))).ToArray(); }
		// The loaded assets stay with those who hold them.
		public void Unload(bool unloadAllLoadedObjects) { files.Clear(); loaded.Clear(); }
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
		// The device clipboard is ClipboardHelper's, in memory.
		public void Copy() { ClipboardHelper.clipBoard = content.text; }
	}

	/// <summary>
	/// No Java here: each construction and call is recorded in calls, as "new Class(args)" or
	/// "Class.member(args)", and answers an empty object (a Java object named after the call,
	/// or the type's default).
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();
		private string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Record("new " + className + "(" + string.Join(", ", args) + ")");
		}

		private AndroidJavaObject() { }

		public T Call<T>(string methodName, params object[] args) { Call(methodName, args); return Empty<T>(methodName); }
		public void Call(string methodName, params object[] args) { Record(className + "." + methodName + "(" + string.Join(", ", args) + ")"); }
		public T GetStatic<T>(string fieldName) { Record(className + "." + fieldName); return Empty<T>(fieldName); }
		// Nothing is held on the Java side.
		public void Dispose() { }
		public override string ToString() { return className; }

		// No Java side: the call is kept and logged.
		private static void Record(string call)
		{
			calls.Add(call);
			Debug.Log("AndroidJava: " + call);
		}

		private T Empty<T>(string member)
		{
			if (typeof(T) != typeof(AndroidJavaObject)) return default(T);
			AndroidJavaObject o = new AndroidJavaObject();
			o.className = className + "." + member;
			return (T)(object)o;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
