// Stand-in for UnityScript.Lang, the runtime of Unity's JavaScript: the dynamic Array, the
// builtins (parseInt), the enumerator helpers and the length extensions.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace UnityScript.Lang
{
	public class Array : CollectionBase
	{
		public Array() { }

		public Array(params object[] items)
		{
			if (items.Length == 1 && items[0] is IEnumerable && !(items[0] is string)) AddRange((IEnumerable)items[0]);
			else AddRange(items);
		}

		public Array(IEnumerable items) { AddRange(items); }

		public int length { get { return Count; } }

		public object this[int index]
		{
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}

		public void Add(object value) { InnerList.Add(value); }

		public int Push(object value) { InnerList.Add(value); return Count; }

		public object Pop()
		{
			object o = InnerList[Count - 1];
			InnerList.RemoveAt(Count - 1);
			return o;
		}

		public object Shift()
		{
			object o = InnerList[0];
			InnerList.RemoveAt(0);
			return o;
		}

		public int Unshift(object value) { InnerList.Insert(0, value); return Count; }

		public void Remove(object value) { InnerList.Remove(value); }

		public void Sort() { InnerList.Sort(); }

		public string Join(string seperator)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < Count; i++)
			{
				if (i > 0) sb.Append(seperator);
				sb.Append(InnerList[i]);
			}
			return sb.ToString();
		}

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, Count);
			for (int i = 0; i < Count; i++) result.SetValue(Boo.Lang.Runtime.RuntimeServices.Coerce(InnerList[i], type), i);
			return result;
		}

		private void AddRange(IEnumerable items)
		{
			foreach (object o in items) InnerList.Add(o);
		}
	}

	public static class UnityBuiltins
	{
		// JavaScript's parseInt: the leading integer of the text, 0 when there is none.
		public static int parseInt(string value)
		{
			// Text such as "12ab" gives 12 here, unlike UnityScript, whose parseInt hands the
			// whole text to int.Parse and throws.
			value = (value ?? "").Trim();
			int end = 0;
			if (end < value.Length && (value[end] == '-' || value[end] == '+')) end++;
			while (end < value.Length && char.IsDigit(value[end])) end++;
			int result;
			return int.TryParse(value.Substring(0, end), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out result) ? result : 0;
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj)
		{
			if (obj == null) return new object[0].GetEnumerator();
			return ((IEnumerable)obj).GetEnumerator();
		}

		// UnityScript writes a changed loop variable back into the collection; nothing here keeps it.
		public static void Update(IEnumerator enumerator, object newValue) { }
	}

	public static class Extensions
	{
		public static int get_length(string s) { return s.Length; }

		public static int get_length(System.Array a) { return a.Length; }
	}
}
