// Stand-in for UnityEngine's object model: Object, Component, Behaviour, MonoBehaviour,
// GameObject, ScriptableObject and the coroutine types. The engine loop (Loop.cs) drives them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum Space
	{
		World,
		Self
	}

	public class Object
	{
		[NonSerialized] private string mName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// Unity's rule: a destroyed object compares equal to null and converts to false.
		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// A GameObject or component is copied with its whole tree (Assets.Clone); the copy is a
		/// root object where the original stood and its root name ends in "(Clone)".
		/// </summary>
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null) return (Object)original.MemberwiseClone();
			Dictionary<Object, Object> map = Assets.Clone(go);
			GameObject copy = (GameObject)map[go];
			copy.transform.localPosition = go.transform.position;
			copy.transform.localRotation = go.transform.rotation;
			EngineLoop.Refresh(copy, true);
			return map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// The object goes at the end of the frame; until then it is still there.
		/// </summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) EngineLoop.DestroyLater(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is GameObject) EngineLoop.DestroyTree((GameObject)obj);
			else if (obj is Component) EngineLoop.DestroyComponent((Component)obj);
			else obj.destroyed = true;
		}

		/// <summary>
		/// The first component of that type on an active object, in creation order.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.objects)
			{
				if (!go.destroyed && go.activeInHierarchy)
				{
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }

		public Component GetComponent(string type) { return go.GetComponent(type); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return go.components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			go.Collect(type, includeInactive, found);
			return found.ToArray();
		}

		public void SendMessage(string methodName) { go.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		private bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (go != null && go.scene) EngineLoop.Refresh(go, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		// Where the engine loop has taken this script: Awake called, Start called, and whether
		// it is enabled on an active object (OnEnable called, OnDisable not yet).
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal bool live;

		/// <summary>
		/// Runs the routine at once up to its first yield; the loop resumes it from there.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			EngineLoop.coroutines.Add(c);
			EngineLoop.Advance(c);
			return c;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public class ScriptableObject : Object
	{
	}

	public class GameObject : Object
	{
		[NonSerialized] private Transform mTransform;
		[NonSerialized] private bool mActive = true;
		// In the scene (updated and found) rather than an asset; a blank placeholder for art
		// that Resources/ doesn't hold.
		[NonSerialized] internal bool scene;
		[NonSerialized] internal bool placeholder;
		[NonSerialized] internal List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object", true) { }
		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool scene)
		{
			this.name = name;
			this.scene = scene;
			mTransform = new Transform();
			mTransform.go = this;
			components.Add(mTransform);
			if (scene) EngineLoop.objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public ParticleSystem particleSystem { get { return (ParticleSystem)GetComponent(typeof(ParticleSystem)); } }
		public bool activeSelf { get { return mActive; } }
		public int layer { get; set; }

		internal bool activeInHierarchy
		{
			get { return mActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// An active object by name, or by path ("a/b"; a leading '/' means from a root).
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && (t == null || !name.StartsWith("/"))) return go;
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			mActive = value;
			if (scene) EngineLoop.Refresh(this, true);
		}

		public Component GetComponent(string type)
		{
			Type t = EngineLoop.TypeNamed(type);
			return t == null ? null : GetComponent(t);
		}

		/// <summary>
		/// On a placeholder, a type the object lacks is added (blank, as its prefab would hold it).
		/// </summary>
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return placeholder && !type.IsAbstract ? AddComponent(type) : null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return transform.GetComponentsInChildren(type); }

		public Component AddComponent(string className)
		{
			Type t = EngineLoop.TypeNamed(className);
			if (t != null) return AddComponent(t);
			Debug.LogError("AddComponent: class '" + className + "' not found.");
			return null;
		}

		/// <summary>
		/// Awake and OnEnable run at once when the object is active in the scene.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (placeholder) Assets.FillDefaults(c);
			if (scene)
			{
				if (c is MonoBehaviour) EngineLoop.behaviours.Add((MonoBehaviour)c);
				EngineLoop.Refresh(this, false);
			}
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		// The game's SendMessage("X", 0), written in UnityScript with 0 as the value, binds here in C#
		// (a literal 0 converts to any enum); no caller passes RequireReceiver itself, so it is that 0.
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, options == SendMessageOptions.RequireReceiver ? (object)0 : null, options); }

		/// <summary>
		/// Calls the method of that name on every script of an active object (disabled scripts
		/// included); an IEnumerator result starts as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && EngineLoop.Deliver(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		// As SendMessage's: a caller's 0 is the value.
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, options == SendMessageOptions.RequireReceiver ? (object)0 : null, options); }

		/// <summary>
		/// As SendMessage, on this object and its active children.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			List<Component> found = new List<Component>();
			Collect(typeof(Transform), false, found);
			bool received = false;
			foreach (Component t in found)
				received |= EngineLoop.Deliver(t.go, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// Components of the type on this object and its children, depth first.
		internal void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in transform.children)
				child.gameObject.Collect(type, includeInactive, found);
		}
	}

	public class YieldInstruction
	{
	}

	/// <summary>
	/// A running routine: what it waits for (null: the next frame, WaitForSeconds, a WWW,
	/// another Coroutine) and since which frame.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal double until;
		internal bool done;
		internal Coroutine parent;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		public float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}
}
