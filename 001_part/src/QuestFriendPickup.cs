/*
 * Fills the helper table from the static helpD, which must be assigned before Start. One
 * tmp_helper row is cloned per friend, then one per candidate, and each row is sent its record
 * through SendMessage.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class QuestFriendPickup : MonoBehaviour
{
	public UITable tbl_helper;

	public Transform tmp_helper;

	[NonSerialized]
	public static BinaryLoader.friend_pickup_data helpD;

	private YuGUI yu;

	public virtual void Awake()
	{
		yu = (YuGUI)GetComponent("YuGUI");
	}

	public virtual void Start()
	{
		if (RuntimeServices.EqualityOperator((object)helpD, (object)null))
		{
			Debug.Log((object)"Oh! data not found!!  at QuestFriendPickup");
		}
		fill();
	}

	public virtual void fill()
	{
		int friendCount = helpD.friends.Length;
		int candidateCount = helpD.candidates.Length;
		for (int i = 0; i < friendCount; i++)
		{
			Transform helper = (Transform)UnityEngine.Object.Instantiate(tmp_helper);
			helper.parent = tbl_helper.transform;
			helper.localScale = Vector3.one;
			Vector3 localPosition = helper.localPosition;
			localPosition.z = -0.1f;
			helper.localPosition = localPosition;
			helper.gameObject.SetActive(true);
			// Names are the three-digit index plus this object's name. Candidate numbers continue
			// after the friends, so with 2 friends the first candidate is "002", and indexes from
			// 1000 get four digits.
			helper.name = i.ToString("D3") + name;
			helper.SendMessage("fillData_helper_f_list", helpD.friends[i]);
		}
		for (int j = 0; j < candidateCount; j++)
		{
			Transform helper = (Transform)UnityEngine.Object.Instantiate(tmp_helper);
			helper.parent = tbl_helper.transform;
			helper.localScale = Vector3.one;
			Vector3 localPosition = helper.localPosition;
			localPosition.z = -0.1f;
			helper.localPosition = localPosition;
			helper.gameObject.SetActive(true);
			helper.name = (j + friendCount).ToString("D3") + name;
			helper.SendMessage("fillData_helper_c_list", helpD.candidates[j]);
		}
		// Lays the rows out once, after all of them have been added.
		tbl_helper.Reposition();
	}

	public virtual void Main()
	{
	}
}
