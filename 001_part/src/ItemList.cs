/*
 * Keeps a row of up to three item slots, the first max children of this transform, each with an
 * ItemButton whose type is set by SendMessage. ptr counts the filled slots from the left: AddItem
 * fills or scrolls them, UseItem closes the gap a used item leaves, and Reset clears them. Static
 * flags and rt_data carry items across loads. Dump snapshots slot types into rt_data, and Init
 * starts coroutines that, one frame later, add the start items and re-add the snapshot, then clear
 * both.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemList : MonoBehaviour
{
	[System.NonSerialized]
	public static int nextItem;
	private int ptr;
	private int max = 3;
	[System.NonSerialized]
	public static bool summonAtStart;
	[System.NonSerialized]
	public static bool hpAtStart;
	[System.NonSerialized]
	public static bool chainAtStart;
	[System.NonSerialized]
	public static bool effectAtStart;
	[System.NonSerialized]
	public static int[] rt_data;
	static ItemList()
	{
	}
	public virtual void Init()
	{
		StartCoroutine(evaluateItemAtStart());
		StartCoroutine(Reload());
	}
	public virtual void Update()
	{
	}
	public virtual void AddItem()
	{
		AddItem(nextItem);
	}
	public virtual void AddItem(int type)
	{
		// Type 0 means no item and is ignored, so ptr is unchanged.
		if (type == 0)
		{
			return;
		}
		if (ptr < max)
		{
			transform.GetChild(ptr).SendMessage("SetType", type);
			ptr++;
		}
		else
		{
			// When the row is full the oldest item is dropped: each slot takes its right
			// neighbour's type and the last slot gets the new one, so [1,2,3] plus 2 becomes
			// [2,3,2].
			for (int i = 1; i < max; i++)
			{
				ItemButton ib = (ItemButton)transform.GetChild(i).GetComponent("ItemButton");
				transform.GetChild(i - 1).SendMessage("ResetType", ib.type);
			}
			transform.GetChild(ptr - 1).SendMessage("SetType", type);
		}
	}
	public virtual void UseItem()
	{
		bool first = false;
		// Once an empty slot is seen, each later item moves one slot left. For [1,0,3], slot 1
		// becomes 3, then ptr drops to 2 and slot 2 is cleared, giving [1,3,0].
		for (int i = 0; i < max; i++)
		{
			ItemButton ib = (ItemButton)transform.GetChild(i).GetComponent("ItemButton");
			if (ib.type == 0)
			{
				first = true;
			}
			else if (first)
			{
				transform.GetChild(i - 1).SendMessage("ResetType", ib.type);
			}
		}
		ptr--;
		transform.GetChild(ptr).SendMessage("ResetType", ITEM_TYPE.NONE);
	}
	public virtual void Reset()
	{
		while (ptr > 0)
		{
			ptr--;
			transform.GetChild(ptr).SendMessage("SetType", ITEM_TYPE.NONE);
		}
	}
	public virtual IEnumerator evaluateItemAtStart()
	{
		yield return null;
		if (summonAtStart)
		{
			AddItem(1);
		}
		if (hpAtStart)
		{
			AddItem(2);
		}
		if (chainAtStart)
		{
			AddItem(3);
		}
		if (effectAtStart)
		{
			Debug.Log("TODO: Effect cancelling item");
		}
		summonAtStart = false;
		hpAtStart = false;
		chainAtStart = false;
		effectAtStart = false;
	}
	public virtual void Dump()
	{
		if (rt_data == null)
		{
			rt_data = new int[max];
		}
		{
			for (int i = 0; i < max; ++i)
			{
				// Indexes past the child count are filled from the start flags in the order
				// summon, hp, chain, and otherwise 0.
				if (i >= transform.childCount)
				{
					if (summonAtStart)
					{
						rt_data[i] = 1;
					}
					else
					{
						if (hpAtStart)
						{
							rt_data[i] = 2;
						}
						else
						{
							if (chainAtStart)
							{
								rt_data[i] = 3;
							}
							else
							{
								if (effectAtStart)
								{
									Debug.Log("TODO: Effect cancelling item");
								}
								rt_data[i] = 0;
							}
						}
					}
				}
				else
				{
					ItemButton ib = (ItemButton)transform.GetChild(i).GetComponent("ItemButton");
					rt_data[i] = ib.type;
				}
			}
		}
	}
	public virtual IEnumerator Reload()
	{
		yield return null;
		if (rt_data != null)
		{
			for (int i = 0; i < max; ++i)
			{
				if (rt_data[i] > 0)
				{
					AddItem(rt_data[i]);
				}
			}
			// Clearing the snapshot stops a later Init from adding the same items again.
			rt_data = null;
		}
	}
	public virtual void Main()
	{
	}
}
