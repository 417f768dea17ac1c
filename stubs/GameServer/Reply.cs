// Stand-in for the game's server: writes a reply in the layout 002_part/src/BinaryLoader.cs reads.
// Little-endian; narrow strings are an i16 byte count and one byte a character, wide strings an
// i16 character count and UTF-16LE with "\n" sent as "|"; lists are an i16 count and the items.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
	class Reply
	{
		readonly MemoryStream buffer = new MemoryStream();

		public Reply U8(int v)
		{
			buffer.WriteByte((byte)v);
			return this;
		}

		public Reply I16(int v)
		{
			return U8(v).U8(v >> 8);
		}

		public Reply I32(int v)
		{
			return I16(v).I16(v >> 16);
		}

		public Reply N(string s)
		{
			byte[] b = Encoding.Latin1.GetBytes(s);
			I16(b.Length);
			buffer.Write(b, 0, b.Length);
			return this;
		}

		public Reply W(string s)
		{
			I16(s.Length);
			byte[] b = Encoding.Unicode.GetBytes(s.Replace("\n", "|"));
			buffer.Write(b, 0, b.Length);
			return this;
		}

		public Reply List<T>(ICollection<T> items, Action<T> write)
		{
			I16(items.Count);
			foreach (T item in items)
				write(item);
			return this;
		}

		public byte[] ToArray()
		{
			return buffer.ToArray();
		}
	}
}
