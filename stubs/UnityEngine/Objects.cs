// Stand-in for UnityEngine's object model: Object, Component, Behaviour, MonoBehaviour,
// GameObject, Transform, ScriptableObject and the coroutine types.
using System;
using System.Collections;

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
		public string name { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

		public static Object Instantiate(Object original) { return original; }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return original; }
		public static void Destroy(Object obj) { }
		public static void Destroy(Object obj, float t) { }
		public static void DestroyImmediate(Object obj) { }
		public static Object FindObjectOfType(Type type) { return null; }
	}

	public class Component : Object
	{
		public GameObject gameObject { get { return null; } }
		public Transform transform { get { return null; } }
		public Renderer renderer { get { return null; } }
		public Collider collider { get { return null; } }
		public Camera camera { get { return null; } }
		public ParticleSystem particleSystem { get { return null; } }

		public Component GetComponent(string type) { return null; }
		public Component GetComponent(Type type) { return null; }
		public T GetComponent<T>() where T : Component { return null; }
		public Component[] GetComponents(Type type) { return new Component[0]; }
		public Component[] GetComponentsInChildren(Type type) { return new Component[0]; }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return new Component[0]; }
		public void SendMessage(string methodName) { }
		public void SendMessage(string methodName, object value) { }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { }
		public void SendMessage(string methodName, SendMessageOptions options) { }
		public void BroadcastMessage(string methodName) { }
		public void BroadcastMessage(string methodName, object parameter) { }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return null; }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return null; }
		public void StopCoroutine(string methodName) { }
		public void StopAllCoroutines() { }
		public void Invoke(string methodName, float time) { }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { }
		public void CancelInvoke() { }
		public void CancelInvoke(string methodName) { }
	}

	public class ScriptableObject : Object
	{
	}

	public class GameObject : Object
	{
		public GameObject() { }
		public GameObject(string name) { this.name = name; }

		public Transform transform { get { return null; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return null; } }
		public Collider collider { get { return null; } }
		public Camera camera { get { return null; } }
		public ParticleSystem particleSystem { get { return null; } }
		public bool activeSelf { get { return false; } }
		public bool active { get { return false; } set { } }
		public int layer { get; set; }

		public static GameObject Find(string name) { return null; }

		public void SetActive(bool value) { }
		public Component GetComponent(string type) { return null; }
		public Component GetComponent(Type type) { return null; }
		public T GetComponent<T>() where T : Component { return null; }
		public Component[] GetComponentsInChildren(Type type) { return new Component[0]; }
		public Component AddComponent(string className) { return null; }
		public Component AddComponent(Type componentType) { return null; }
		public void SendMessage(string methodName) { }
		public void SendMessage(string methodName, object value) { }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { }
		public void SendMessage(string methodName, SendMessageOptions options) { }
		public void BroadcastMessage(string methodName) { }
		public void BroadcastMessage(string methodName, object parameter) { }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position { get; set; }
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }
		public Vector3 lossyScale { get { return Vector3.one; } }
		public Quaternion rotation { get; set; }
		public Quaternion localRotation { get; set; }
		public Vector3 eulerAngles { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 right { get { return Vector3.right; } }
		public Vector3 up { get { return Vector3.up; } }
		public Vector3 forward { get { return Vector3.forward; } }
		public Transform parent { get; set; }
		public Transform root { get { return this; } }
		public int childCount { get { return 0; } }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.identity; } }

		public Transform Find(string name) { return null; }
		public Transform FindChild(string name) { return null; }
		public Transform GetChild(int index) { return null; }
		public void Rotate(Vector3 eulerAngles) { }
		public void Rotate(Vector3 eulerAngles, Space relativeTo) { }
		public void Rotate(float xAngle, float yAngle, float zAngle) { }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) { }
		public void Translate(Vector3 translation) { }
		public Vector3 TransformDirection(Vector3 direction) { return direction; }
		public Vector3 InverseTransformPoint(Vector3 position) { return position; }
		public IEnumerator GetEnumerator() { return new Transform[0].GetEnumerator(); }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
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
