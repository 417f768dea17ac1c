// The engine loop of the UnityEngine stand-in: what Unity's player does each frame. It keeps the
// scene (objects, scripts, coroutines), calls the scripts' life-cycle methods by name, delivers
// messages, and is the entry point the Host and the tests drive (see README, "The engine
// stand-in's loop").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>The game time of one frame, before Time.timeScale.</summary>
		public const float step = 1f / 30f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Animator> animators = new List<Animator>();
		private static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		private static Dictionary<string, Type> types = new Dictionary<string, Type>();
		private static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		public static int frameCount { get; private set; }

		/// <summary>Set once Application.Quit has been called.</summary>
		public static bool quitRequested { get; internal set; }

		/// <summary>
		/// Empties the scene (its objects count as destroyed, without callbacks) and starts the
		/// clock, input, PlayerPrefs, Resources, the cache and the device stand-ins afresh.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			animators.Clear();
			doomed.Clear();
			frameCount = 0;
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			UICamera.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Caching.CleanCache();
			Unibiller.Reset();
			AndroidJavaObject.calls.Clear();
			Random.seed = 0;
		}

		/// <summary>
		/// One frame: time advances, pending scripts Start, then Update, coroutines, animation
		/// events, LateUpdate, and the objects destroyed during the frame go.
		/// </summary>
		public static void Step()
		{
			frameCount++;
			Time.Advance(step);
			Input.NextFrame();
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.live && !b.started && !b.destroyed)
					{
						b.started = true;
						any = true;
						Call(b, "Start");
					}
				}
			}
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c)) Advance(c);
			animators.RemoveAll(a => a.destroyed);
			foreach (Animator a in animators.ToArray()) a.Animate(Time.deltaTime);
			Each("LateUpdate");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
			{
				if (d.Value <= Time.clock)
				{
					doomed.Remove(d);
					Object.DestroyImmediate(d.Key);
				}
			}
			objects.RemoveAll(go => go.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>Runs the frames that make up that many seconds (before timeScale).</summary>
		public static void RunFor(float seconds) { Run(Mathf.CeilToInt(seconds / step - 0.001f)); }

		/// <summary>
		/// The app goes to the background (true) or comes back (false): OnApplicationPause to
		/// every script, as Unity sends it.
		/// </summary>
		public static void Pause(bool paused)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) go.BroadcastMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

		/// <summary>
		/// The finger (touch 0 and mouse button 0) from the next frame on: where it is and whether
		/// it is down; down and up are reported on the frame the state changes.
		/// </summary>
		public static void SetPointer(Vector2 position, bool down)
		{
			Input.pendingPosition = position;
			Input.pendingDown = down;
		}

		/// <summary>
		/// A tap on the active object of that name or path, as NGUI's UICamera delivers it:
		/// OnPress(true) on one frame, OnPress(false) and OnClick on the next. False when there
		/// is no such object, no UICamera takes events on its layer or its colliders are all disabled.
		/// </summary>
		public static bool Tap(string name) { return UICamera.Tap(name); }

		/// <summary>
		/// A pinch: two fingers 100 pixels apart about the screen's centre move apart by that many
		/// pixels (together when negative, by less than 100) over ten frames, then lift.
		/// </summary>
		public static void Pinch(float by)
		{
			Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
			for (int i = 0; i <= 10; i++)
			{
				Vector2 half = new Vector2((100f + by * i / 10f) / 2f, 0f);
				SetPointer(centre - half, true);
				Input.pendingSecond = centre + half;
				Input.pendingSecondDown = true;
				Step();
			}
			SetPointer(centre, false);
			Input.pendingSecondDown = false;
			Step();
		}

		/// <summary>
		/// Types the text into the input selected by the last tap.
		/// </summary>
		public static void Type(string text) { UIInput.Type(text); }

		/// <summary>
		/// The screen as text: the active objects under the UI root, one a line, with their label
		/// texts and sprite names.
		/// </summary>
		public static string Dump() { return UICamera.Dump(); }

		// Awake, OnEnable and OnDisable follow the object's state: Awake once the object is first
		// active, OnEnable/OnDisable as the script becomes enabled on an active object or stops
		// being so. Coroutines stop when the object goes inactive.
		internal static void Refresh(GameObject go, bool deep)
		{
			bool active = go.activeInHierarchy && !go.destroyed;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				bool live = active && b.enabled && !b.destroyed;
				if (live == b.live) continue;
				b.live = live;
				if (!active) StopCoroutines(b);
				Call(b, live ? "OnEnable" : "OnDisable");
			}
			if (deep)
				foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject, true);
		}

		internal static void DestroyLater(Object obj, float t) { doomed.Add(new KeyValuePair<Object, double>(obj, Time.clock + t)); }

		internal static void DestroyTree(GameObject go)
		{
			List<Component> all = new List<Component>();
			go.Collect(typeof(Component), true, all);
			foreach (Component c in all) Quit(c as MonoBehaviour, "OnDisable", true);
			foreach (Component c in all) Quit(c as MonoBehaviour, "OnDestroy", false);
			foreach (Component c in all)
			{
				c.destroyed = true;
				c.go.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static void DestroyComponent(Component c)
		{
			Quit(c as MonoBehaviour, "OnDisable", true);
			Quit(c as MonoBehaviour, "OnDestroy", false);
			c.destroyed = true;
			c.go.components.Remove(c);
		}

		private static void Quit(MonoBehaviour b, string method, bool disable)
		{
			if (b == null || b.destroyed) return;
			StopCoroutines(b);
			if (disable ? b.live : b.awoken) Call(b, method);
			b.live = false;
		}

		private static void StopCoroutines(MonoBehaviour b)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)b) c.done = true;
		}

		private static void Each(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed) Call(b, method);
		}

		// The life-cycle method of that name (no parameters, any visibility); an IEnumerator
		// result (IEnumerator Start) runs as a coroutine.
		private static void Call(MonoBehaviour b, string method)
		{
			foreach (MethodInfo m in Methods(b.GetType(), method))
			{
				if (m.GetParameters().Length == 0)
				{
					Invoke(b, m, null);
					return;
				}
			}
		}

		/// <summary>
		/// The message to every script on the object: a method of that name taking the value,
		/// or taking nothing. As in Unity, a message without a value (null) calls no method that
		/// takes one: it logs an error. True when some script has one.
		/// </summary>
		internal static bool Deliver(GameObject go, string method, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo[] found = Methods(b.GetType(), method);
				MethodInfo none = Array.Find(found, m => m.GetParameters().Length == 0);
				MethodInfo one = Array.Find(found, m => m.GetParameters().Length == 1 && Accepts(m.GetParameters()[0].ParameterType, value)) ?? Array.Find(found, m => m.GetParameters().Length == 1);
				MethodInfo chosen = value != null ? one ?? none : none ?? one;
				if (chosen == null) continue;
				received = true;
				if (chosen.GetParameters().Length == 0)
				{
					Invoke(b, chosen, null);
					continue;
				}
				Type p = chosen.GetParameters()[0].ParameterType;
				if (value == null)
				{
					Debug.LogError("Failed to call function " + method + " of class " + b.GetType().Name + "\nCalling function " + method + " with no parameters but the function requires 1.");
					continue;
				}
				if (!Accepts(p, value))
				{
					Debug.LogError("Failed to call function " + method + " of class " + b.GetType().Name + " with a " + value.GetType().Name);
					continue;
				}
				object arg = p.IsInstanceOfType(value) ? value : p.IsEnum ? Enum.ToObject(p, value) : Convert.ChangeType(value, p);
				Invoke(b, chosen, new object[] { arg });
			}
			return received;
		}

		// A value fits a parameter of its type, and a number or enum fits a number or enum.
		private static bool Accepts(Type p, object value)
		{
			return value == null || p.IsInstanceOfType(value) || (p.IsPrimitive || p.IsEnum) && (value.GetType().IsPrimitive || value is Enum);
		}

		private static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return;
			}
			if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
		}

		// The methods of that name with at most one parameter, the most derived class first.
		private static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (methods.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			}
			found = list.ToArray();
			methods[key] = found;
			return found;
		}

		/// <summary>
		/// A component class by its name, in any loaded assembly (the game's included).
		/// </summary>
		internal static Type TypeNamed(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				found = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				// A component class, or an interface the game's components implement (AnimatedObject).
				if (found != null && (typeof(Component).IsAssignableFrom(found) || found.IsInterface))
				{
					types[name] = found;
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs the routine on to its next yield and notes what it waits for.
		/// </summary>
		internal static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				// The routine waiting on this one goes on in the same frame, as Unity's does.
				if (c.parent != null && !c.parent.done && c.parent.wait == c) Advance(c.parent);
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator) y = c.owner.StartCoroutine((IEnumerator)y);
			c.wait = y;
			c.frame = frameCount;
			if (y is WaitForSeconds) c.until = Time.clock + ((WaitForSeconds)y).seconds;
			if (y is Coroutine && !((Coroutine)y).done) ((Coroutine)y).parent = c;
		}

		// Never in the frame it yielded; a WWW is awaited here, so runs repeat exactly whatever
		// the network's speed.
		private static bool Ready(Coroutine c)
		{
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
			{
				c.done = true;
				return false;
			}
			if (frameCount <= c.frame) return false;
			if (c.wait is WaitForSeconds) return Time.clock >= c.until;
			if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
			if (c.wait is WWW) ((WWW)c.wait).Wait();
			return true;
		}
	}
}
