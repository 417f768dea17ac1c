// Stand-in for the Boo.Lang runtime that compiled UnityScript code calls: Hash, ICallable and
// RuntimeServices (coercion, unboxing, equality and the string/number '+').
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang
{
	public class Hash : Hashtable
	{
	}

	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType))
				return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
			// Only IConvertible values are converted here, so a value whose type has an implicit
			// conversion operator throws in this stub, while the Boo runtime's Coerce also looks
			// for such operators.
			throw new InvalidCastException(value.GetType() + " to " + toType);
		}

		public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }

		public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }

		public static double UnboxDouble(object value) { return Convert.ToDouble(value, CultureInfo.InvariantCulture); }

		public static bool UnboxBoolean(object value) { return Convert.ToBoolean(value, CultureInfo.InvariantCulture); }

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null || rhs == null) return false;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }

		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }

		private static bool IsNumber(object o)
		{
			return o is int || o is float || o is double || o is long || o is short || o is byte || o is uint || o is ushort || o is sbyte || o is decimal;
		}
	}
}
