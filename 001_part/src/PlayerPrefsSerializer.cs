using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Keeps any value in PlayerPrefs as one base64 string, its types included, so Load gives back an
/// object of the type saved: strings, numbers and enums, arrays of any rank, lists such as
/// UnityScript arrays, and classes and structs through their fields. Each value is written as its
/// type name followed by its content; null is an empty type name.
/// </summary>
public static class PlayerPrefsSerializer
{
	public static void Save(string key, object value)
	{
		MemoryStream stream = new MemoryStream();
		Write(new BinaryWriter(stream), value);
		PlayerPrefs.SetString(key, Convert.ToBase64String(stream.ToArray()));
	}

	/// <summary>
	/// A key never saved gives null.
	/// </summary>
	public static object Load(string key)
	{
		string s = PlayerPrefs.GetString(key);
		if (s == string.Empty) return null;
		return Read(new BinaryReader(new MemoryStream(Convert.FromBase64String(s))));
	}

	private static void Write(BinaryWriter w, object value)
	{
		if (value == null)
		{
			w.Write(string.Empty);
			return;
		}
		Type type = value.GetType();
		w.Write(type.AssemblyQualifiedName);
		if (value is string || type.IsPrimitive || type.IsEnum)
		{
			w.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
		}
		else if (value is Array)
		{
			Array a = (Array)value;
			w.Write(a.Rank);
			for (int d = 0; d < a.Rank; d++) w.Write(a.GetLength(d));
			// Multi-dimensional arrays enumerate in row-major order, the order Read fills them.
			foreach (object o in a) Write(w, o);
		}
		else if (value is IList)
		{
			w.Write(((IList)value).Count);
			foreach (object o in (IList)value) Write(w, o);
		}
		else
		{
			foreach (FieldInfo f in Fields(type)) Write(w, f.GetValue(value));
		}
	}

	private static object Read(BinaryReader r)
	{
		string name = r.ReadString();
		if (name == string.Empty) return null;
		Type type = Type.GetType(name);
		if (type == typeof(string)) return r.ReadString();
		if (type.IsEnum) return Enum.Parse(type, r.ReadString());
		if (type.IsPrimitive) return Convert.ChangeType(r.ReadString(), type, CultureInfo.InvariantCulture);
		if (type.IsArray)
		{
			int[] lengths = new int[r.ReadInt32()];
			for (int d = 0; d < lengths.Length; d++) lengths[d] = r.ReadInt32();
			Array a = Array.CreateInstance(type.GetElementType(), lengths);
			int[] index = new int[lengths.Length];
			for (int n = 0; n < a.Length; n++)
			{
				// The flat position n, split into one index per dimension, last dimension fastest.
				int rest = n;
				for (int d = lengths.Length - 1; d >= 0; d--)
				{
					index[d] = rest % lengths[d];
					rest /= lengths[d];
				}
				a.SetValue(Read(r), index);
			}
			return a;
		}
		if (typeof(IList).IsAssignableFrom(type))
		{
			IList list = (IList)Activator.CreateInstance(type);
			int count = r.ReadInt32();
			for (int i = 0; i < count; i++) list.Add(Read(r));
			return list;
		}
		object value = RuntimeHelpers.GetUninitializedObject(type);
		foreach (FieldInfo f in Fields(type)) f.SetValue(value, Read(r));
		return value;
	}

	/// <summary>
	/// Every instance field of the type and its base types, private ones too, except those marked
	/// NonSerialized.
	/// </summary>
	private static ArrayList Fields(Type type)
	{
		ArrayList fields = new ArrayList();
		for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsNotSerialized) fields.Add(f);
			}
		}
		return fields;
	}
}
