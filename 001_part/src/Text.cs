/*
 * Holds two string tables decoded from bytes. Init fills the table read by Get, Load fills the
 * table read by Fetch, and Unload frees the second one.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

public static class Text
{
	[NonSerialized]
	private static string[] p_data;

	[NonSerialized]
	private static string[] t_data;

	public static string Get(int idx)
	{
		return Text.p_data[idx];
	}

	public static string Fetch(int idx)
	{
		return Text.t_data[idx];
	}

	public static void Init(byte[] d)
	{
		int num = 0;
		// The first two bytes give the entry count, and entries follow until the data ends.
		Text.p_data = new string[Utils.ReadShort(d, num)];
		num += 2;
		int num2 = 0;
		while (num < d.Length)
		{
			Text.p_data[num2] = Utils.ReadUnicode(d, num);
			// Each entry is a length byte followed by two bytes per character. A length of 3 moves
			// 7 bytes on, and no entry can exceed 255 characters.
			num += (int)d[num] * 2 + 1;
			num2++;
		}
	}

	public static void Load(byte[] d)
	{
		int num = 0;
		Text.t_data = new string[Utils.ReadShort(d, num)];
		num += 2;
		int num2 = 0;
		while (num < d.Length)
		{
			Text.t_data[num2] = Utils.ReadUnicode(d, num);
			num += (int)d[num] * 2 + 1;
			num2++;
		}
	}

	public static void Unload()
	{
		Text.t_data = null;
	}
}
