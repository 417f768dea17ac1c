// Stand-in for UnityEngine's Resources and for what Unity's serialization gives objects: the
// copy Instantiate makes, and the blank placeholder that stands for a prefab or art Resources/
// doesn't hold.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	/// <summary>
	/// Loads from the Resources folder (the setting folder, by default Resources/ at the
	/// repository root): a TextAsset from path.bytes or path.txt, a ScriptableObject from
	/// path.json as the class named like the file, a prefab from path.prefab (see Assets.Prefab);
	/// another prefab or other art is a blank placeholder named like the file. A data file that
	/// isn't there loads as null.
	/// </summary>
	public static class Resources
	{
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		// The files an asset may be, in the order they are looked for.
		private static readonly string[] extensions = { ".bytes", ".txt", ".json", ".prefab" };
		private static string mFolder;

		public static string folder
		{
			get { return mFolder ?? (mFolder = Path.Combine(Root(Directory.GetCurrentDirectory()) ?? Root(AppContext.BaseDirectory) ?? ".", "Resources")); }
			set { mFolder = value; }
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(folder, path);
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				string extension = Array.Find(extensions, e => File.Exists(file + e));
				asset = Make(Path.GetFileName(path), extension, extension == null ? null : File.ReadAllBytes(file + extension));
				loaded[path] = asset;
			}
			return As(asset, systemTypeInstance);
		}

		/// <summary>
		/// The asset that a file of Resources/ with that extension and content gives (see Load);
		/// a blank placeholder for no extension.
		/// </summary>
		internal static Object Make(string name, string extension, byte[] content)
		{
			Type data = extension == ".json" ? Array.Find(AllTypes(), t => t.Name == name && typeof(ScriptableObject).IsAssignableFrom(t)) : null;
			Object asset;
			if (extension == ".bytes" || extension == ".txt")
			{
				TextAsset t = new TextAsset();
				t.bytes = content;
				t.text = Encoding.UTF8.GetString(t.bytes);
				asset = t;
			}
			else if (data != null) asset = Fill((Object)Activator.CreateInstance(data), Encoding.UTF8.GetString(content));
			else if (extension == ".prefab") asset = Assets.Prefab(name, Encoding.UTF8.GetString(content));
			else
			{
				asset = new GameObject(name, false);
				((GameObject)asset).placeholder = true;
			}
			asset.name = name;
			return asset;
		}

		/// <summary>
		/// The asset as the type asked for: a prefab's component, art of that kind; null when it
		/// is none.
		/// </summary>
		internal static Object As(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset)) return asset;
			if (!(asset is GameObject) || typeof(TextAsset).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type)) return null;
			if (typeof(Component).IsAssignableFrom(type)) return ((GameObject)asset).GetComponent(type);
			// Other art (a sound, a sprite) is a blank one of its kind.
			if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object art = (Object)Activator.CreateInstance(type);
			art.name = asset.name;
			return art;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// Nothing to unload: what was loaded stays until the world is reset.
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset() { loaded.Clear(); }

		// The directory holding Game.csproj, from dir upwards.
		private static string Root(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return d.FullName;
			return null;
		}

		private static Type[] AllTypes()
		{
			List<Type> all = new List<Type>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				try { all.AddRange(a.GetTypes()); }
				catch (ReflectionTypeLoadException) { }
			}
			return all.ToArray();
		}

		// The public fields named in the JSON object take its values (enums by name or number).
		private static Object Fill(Object asset, string json)
		{
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			options.Converters.Add(new JsonStringEnumConverter());
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					FieldInfo f = asset.GetType().GetField(p.Name);
					if (f != null) f.SetValue(asset, JsonSerializer.Deserialize(p.Value.GetRawText(), f.FieldType, options));
				}
			}
			return asset;
		}
	}

	/// <summary>
	/// Unity's serialization as the engine stand-in needs it: the fields it keeps are the public
	/// ones of the game's scripts and the stand-in's own (not NonSerialized, static or readonly).
	/// </summary>
	internal static class Assets
	{
		private static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		private static HashSet<Type> filling = new HashSet<Type>();
		private static readonly object skip = new object();

		/// <summary>
		/// Copies the object's tree and its components' fields into the scene; references inside
		/// the tree point to the copies. Gives the map from each original to its copy.
		/// </summary>
		internal static Dictionary<Object, Object> Clone(GameObject root)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> all = new List<Component>();
			root.Collect(typeof(Component), true, all);
			foreach (Component c in all)
			{
				if (c is Transform)
				{
					GameObject go = new GameObject(c.name, true);
					go.placeholder = c.go.placeholder;
					go.layer = c.go.layer;
					if (!c.go.activeSelf) go.SetActive(false);
					if (c.go != root) go.transform.parent = (Transform)map[c.transform.parent];
					go.transform.localPosition = c.transform.localPosition;
					go.transform.localRotation = c.transform.localRotation;
					go.transform.localScale = c.transform.localScale;
					map[c.go] = go;
					map[c] = go.transform;
				}
				else
				{
					GameObject go = (GameObject)map[c.go];
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.go = go;
					go.components.Add(copy);
					if (copy is MonoBehaviour) EngineLoop.behaviours.Add((MonoBehaviour)copy);
					map[c] = copy;
				}
			}
			foreach (Component c in all)
			{
				if (c is Transform) continue;
				foreach (FieldInfo f in Serialized(c.GetType()))
				{
					object v = Copy(f.GetValue(c), map);
					if (v != skip) f.SetValue(map[c], v);
				}
			}
			((GameObject)map[root]).name = root.name + "(Clone)";
			return map;
		}

		/// <summary>
		/// A prefab from its JSON: an object is {"components": {"Type": {"field": value}},
		/// "children": {"name": object}, "active": bool, "layer": n, "position": [x, y, z],
		/// "scale": [x, y, z]}, every key optional. A field takes a number, bool or string, an
		/// enum's name, [x, y(, z(, w))] for a vector or colour, an array, an object for a
		/// serializable class, or for a GameObject, Transform or component the path of an object
		/// of the prefab ("" is its root, "a/b" a child's child). Fields not given get what Unity
		/// gives a prefab: strings "", arrays empty, serializable classes new, references null.
		/// </summary>
		internal static GameObject Prefab(string name, string json)
		{
			List<KeyValuePair<Component, JsonElement>> values = new List<KeyValuePair<Component, JsonElement>>();
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				GameObject root = Build(name, doc.RootElement, null, values);
				foreach (KeyValuePair<Component, JsonElement> v in values)
				{
					foreach (JsonProperty p in v.Value.EnumerateObject())
					{
						// A field of the game's script, or a property of an engine component.
						FieldInfo f = v.Key.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						PropertyInfo q = f == null ? v.Key.GetType().GetProperty(p.Name) : null;
						if (f == null && q == null) throw new ArgumentException(name + ": no field " + v.Key.GetType().Name + "." + p.Name);
						if (f != null) f.SetValue(v.Key, Value(p.Value, f.FieldType, root));
						else q.SetValue(v.Key, Value(p.Value, q.PropertyType, root));
					}
				}
				return root;
			}
		}

		private static GameObject Build(string name, JsonElement e, Transform parent, List<KeyValuePair<Component, JsonElement>> values)
		{
			GameObject go = new GameObject(name, false);
			go.transform.parent = parent;
			JsonElement p;
			if (e.TryGetProperty("active", out p)) go.SetActive(p.GetBoolean());
			if (e.TryGetProperty("layer", out p)) go.layer = p.GetInt32();
			if (e.TryGetProperty("position", out p)) go.transform.localPosition = (Vector3)Value(p, typeof(Vector3), null);
			if (e.TryGetProperty("scale", out p)) go.transform.localScale = (Vector3)Value(p, typeof(Vector3), null);
			if (e.TryGetProperty("components", out p))
			{
				foreach (JsonProperty c in p.EnumerateObject())
				{
					Type t = EngineLoop.TypeNamed(c.Name);
					if (t == null) throw new ArgumentException(name + ": no component " + c.Name);
					Component made = go.AddComponent(t);
					foreach (FieldInfo f in Serialized(t))
						if (f.GetValue(made) == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(made, Blank(f.FieldType, f.Name, go));
					values.Add(new KeyValuePair<Component, JsonElement>(made, c.Value));
				}
			}
			if (e.TryGetProperty("children", out p))
				foreach (JsonProperty c in p.EnumerateObject()) Build(c.Name, c.Value, go.transform, values);
			return go;
		}

		private static object Value(JsonElement e, Type t, GameObject root)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t))
			{
				string path = e.GetString();
				Transform found = path == "" ? root.transform : root.transform.Find(path);
				if (found == null) throw new ArgumentException(root.name + ": no object " + path);
				if (t == typeof(GameObject)) return found.gameObject;
				return t == typeof(Transform) ? found : found.gameObject.GetComponent(t);
			}
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color))
			{
				float[] v = new float[4];
				int n = 0;
				foreach (JsonElement x in e.EnumerateArray()) v[n++] = x.GetSingle();
				if (t == typeof(Color)) return new Color(v[0], v[1], v[2], n > 3 ? v[3] : 1f);
				if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
				return t == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : new Vector4(v[0], v[1], v[2], v[3]);
			}
			if (t.IsArray)
			{
				Array a = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in e.EnumerateArray()) a.SetValue(Value(x, t.GetElementType(), root), i++);
				return a;
			}
			if (Plain(t))
			{
				object made = Activator.CreateInstance(t);
				foreach (JsonProperty p in e.EnumerateObject()) t.GetField(p.Name).SetValue(made, Value(p.Value, t.GetField(p.Name).FieldType, root));
				return made;
			}
			return JsonSerializer.Deserialize(e.GetRawText(), t);
		}

		/// <summary>
		/// A component made on a placeholder: strings "", arrays and lists empty, serializable
		/// classes new, and each reference to a GameObject, Transform or component a placeholder
		/// child named after the field.
		/// </summary>
		internal static void FillDefaults(Component c)
		{
			foreach (FieldInfo f in Serialized(c.GetType()))
				if (f.GetValue(c) == null && f.DeclaringType.Assembly != typeof(Object).Assembly) f.SetValue(c, Blank(f.FieldType, f.Name, c.gameObject));
		}

		private static object Blank(Type t, string name, GameObject owner)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (t == typeof(GameObject)) return owner.transform.Find(name).gameObject;
			if (t == typeof(Transform)) return owner.transform.Find(name);
			// A class reached again inside its own blank gets no further blanks (Unity's
			// serialization stops such loops too).
			if (filling.Contains(t) || t.IsAbstract) return null;
			object made = null;
			filling.Add(t);
			if (typeof(Component).IsAssignableFrom(t)) made = owner.transform.Find(name).gameObject.GetComponent(t);
			else if (Plain(t) && t.GetConstructor(Type.EmptyTypes) != null)
			{
				made = Activator.CreateInstance(t);
				foreach (FieldInfo f in Serialized(t))
					if (f.GetValue(made) == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(made, Blank(f.FieldType, f.Name, owner));
			}
			filling.Remove(t);
			return made;
		}

		// A serializable class of the game's own (not the framework's, not an engine object).
		private static bool Plain(Type t)
		{
			return t.IsClass && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		private static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			Object o = v as Object;
			if (o != null)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Type t = v.GetType();
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = Copy(a.GetValue(i), map);
					if (e != skip) b.SetValue(e, i);
				}
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					object c = Copy(e, map);
					list.Add(c == skip ? null : c);
				}
				return list;
			}
			if (!Plain(t)) return skip;
			object made = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in Serialized(t))
			{
				object c = Copy(f.GetValue(v), map);
				if (c != skip) f.SetValue(made, c);
			}
			return made;
		}

		private static FieldInfo[] Serialized(Type type)
		{
			FieldInfo[] found;
			if (fields.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Object).Assembly)) list.Add(f);
			}
			found = list.ToArray();
			fields[type] = found;
			return found;
		}
	}
}
