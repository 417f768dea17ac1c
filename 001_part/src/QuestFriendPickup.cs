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
		yu = (YuGUI)((Component)transform).GetComponent("YuGUI");
	}

	public virtual void Start()
	{
		if (RuntimeServices.EqualityOperator((object)helpD, (object)null))
		{
			Debug.Log((object)"Oh! data not found!!  at QuestFriendPickup");
		}
		fill();
	}

	/// <summary>
	/// Friends come first, then candidates, with one running D3 index: with 2 friends, candidates
	/// start at "002". A null helpD still reaches this point after the log and fails at the first
	/// line.
	/// </summary>
	public virtual void fill()
	{
		int num = ((Array)helpD.friends).Length;
		int num2 = ((Array)helpD.candidates).Length;
		for (int i = 0; i < num; i++)
		{
			Transform transform;
			Transform val = transform = (Transform)UnityEngine.Object.Instantiate((UnityEngine.Object)tmp_helper);
			val.parent = ((Component)tbl_helper).transform;
			val.localScale = Vector3.one;
			float num3 = -0.1f;
			Vector3 localPosition = val.localPosition;
			float z = localPosition.z = num3;
			Vector3 vector = localPosition;
			val.localPosition = vector;
			((Component)val).gameObject.SetActive(true);
			((UnityEngine.Object)val).name = RuntimeServices.op_Addition(i.ToString("D3"), ((UnityEngine.Object)this).name);
			((Component)val).SendMessage("fillData_helper_f_list", (object)helpD.friends[i]);
		}
		for (int j = 0; j < num2; j++)
		{
			Transform transform2;
			Transform val2 = transform2 = (Transform)UnityEngine.Object.Instantiate((UnityEngine.Object)tmp_helper);
			val2.parent = ((Component)tbl_helper).transform;
			val2.localScale = Vector3.one;
			float num4 = -0.1f;
			Vector3 localPosition2 = val2.localPosition;
			float z2 = localPosition2.z = num4;
			Vector3 vector2 = localPosition2;
			val2.localPosition = vector2;
			((Component)val2).gameObject.SetActive(true);
			((UnityEngine.Object)val2).name = RuntimeServices.op_Addition((j + num).ToString("D3"), ((UnityEngine.Object)this).name);
			((Component)val2).SendMessage("fillData_helper_c_list", (object)helpD.candidates[j]);
		}
		((UITable)tbl_helper).Reposition();
	}

	public virtual void Main()
	{
	}
}
