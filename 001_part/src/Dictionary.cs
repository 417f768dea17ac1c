using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The word dictionary that a spelled word is checked against. The words are read by Init from the
/// resource "dictionary", one hiragana word a line. wordlist holds the special words of the
/// equipped units, keyed by their reading, and wordkeys those keys; the quest start fills both.
/// Request leaves in converted the letter codes of the word found: a special word's own writing,
/// else the letters as spelled.
/// </summary>
[System.Serializable]
public class Dictionary : MonoBehaviour
{
	[System.NonSerialized]
	public static Array words = new Array();
	[System.NonSerialized]
	public static Hashtable index = new Hashtable();
	[System.NonSerialized]
	public static Hashtable wordlist = new Hashtable();
	[System.NonSerialized]
	public static Array wordkeys = new Array();
	[System.NonSerialized]
	public static Array converted = new Array();

	public static void Init()
	{
		words = new Array();
		index = new Hashtable();
		TextAsset ta = Resources.Load("dictionary", typeof(TextAsset)) as TextAsset;
		foreach (string line in ta.text.Split('\n'))
		{
			string word = line.Trim();
			if (word != string.Empty && !index.ContainsKey(word))
			{
				index.Add(word, words.length);
				words.Add(word);
			}
		}
	}

	/// <summary>
	/// Sent when a battle's HUD is made: no word has been found in it yet.
	/// </summary>
	public virtual void InitInstance()
	{
		converted = new Array();
	}

	/// <summary>
	/// word is a list of GridContent. A special word submitted (submit true) also hands its effect
	/// to WordEffect, which then plays it in place of the plain attack.
	/// </summary>
	public static bool Request(Array word, bool submit)
	{
		string key = string.Empty;
		foreach (GridContent c in word) key += System.Convert.ToChar(c.val);
		string found;
		if (wordlist.ContainsKey(key))
		{
			BinaryLoader.equip_wordlist_struct0 special = (BinaryLoader.equip_wordlist_struct0)wordlist[key];
			found = special.word;
			if (submit)
			{
				WordEffectDescriptor effect = new WordEffectDescriptor();
				effect.target = (WORDEFFECT_TARGET)special.target;
				effect.type = (WORDEFFECT_TYPE)special.effect;
				effect.param = UnityBuiltins.parseInt(special.param);
				effect.config = special.param;
				Singleton<WordEffect>.Instance.Add(effect);
			}
		}
		else if (index.ContainsKey(key))
			found = key;
		else
			return false;
		converted = new Array();
		foreach (char ch in found) converted.Add((int)ch);
		return true;
	}

	/// <summary>
	/// The tiles Grid.Clean works on. On a hit, the word's tiles ordered top row first, so that
	/// taking a tile out of its column never moves one still to come; on a miss, the buffer as it
	/// is.
	/// </summary>
	public static Array ConvertBuffer(Array buffer, bool result)
	{
		if (!result) return buffer;
		Array sorted = new Array();
		foreach (GridContent c in buffer)
		{
			int i = 0;
			while (i < sorted.length && (sorted[i] as GridContent).item >= c.item) i++;
			((IList)sorted).Insert(i, c);
		}
		return sorted;
	}

	/// <summary>
	/// Picks a word at random, a special one when special is set, and gives one GridContent per
	/// letter: where the grid shows that letter, its place, else stack -1 for a letter the grid
	/// lacks.
	/// </summary>
	public static GridContent[] PickupWord(bool special)
	{
		Array from = special ? wordkeys : words;
		string word = (string)from[Random.Range(0, from.length)];
		Grid grid = Singleton<HudManager>.Instance.grid;
		GridContent[] result = new GridContent[word.Length];
		for (int i = 0; i < word.Length; i++)
		{
			result[i] = new GridContent(word[i], -1, -1);
			Array places = grid.statistics[word[i] - Hiragana.HIRAGANA_START];
			if (places.length > 0)
			{
				result[i].stack = (places[0] as GridContent).stack;
				result[i].item = (places[0] as GridContent).item;
			}
		}
		return result;
	}

	/// <summary>
	/// The special words in the order of wordkeys, for StateRecorder.
	/// </summary>
	public static BinaryLoader.equip_wordlist_struct0[] Dump()
	{
		BinaryLoader.equip_wordlist_struct0[] list = new BinaryLoader.equip_wordlist_struct0[wordkeys.length];
		for (int i = 0; i < list.Length; i++) list[i] = (BinaryLoader.equip_wordlist_struct0)wordlist[wordkeys[i]];
		return list;
	}

	public static void Restore(BinaryLoader.equip_wordlist_struct0[] list)
	{
		wordlist.Clear();
		foreach (BinaryLoader.equip_wordlist_struct0 w in list) wordlist.Add(w.key, w);
	}
}
