/*
 * Lists received presents and lets the player claim one or all of them. Init takes the list from
 * NetManager.output[0]. Fill clones one table row per present and, through ReadyToResultList,
 * totals amounts by display name into the static getItemList. MakeResultString turns getItemList
 * into getItemListStr for the claim summary, and SwitchButtonActivate uses that string to enable
 * the bulk button. OnButtonPressed fills NetManager.input with a request pair and opens a
 * confirmation popup, and Accept removes a claimed row.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class Present : MonoBehaviour
{
	public Transform template;

	public UITable content;

	public UILabel nameLbl;

	public UILabel reasonLbl;

	public UILabel countLbl;

	public UISprite iconSpr;

	public UISprite iconChar;

	public GenericButton message;

	public GenericButton btn_getAllNoUnit;

	private BinaryLoader.present_getlist_data data;

	/// <summary>
	/// Maps each present id to its cloned row Transform so Accept can find and destroy it.
	/// Hashtable.Add throws if two presents share an id.
	/// </summary>
	private Hashtable list;

	private bool reloadDb;

	[NonSerialized]
	public static string presentName;

	[NonSerialized]
	public static string getItemListStr;

	[NonSerialized]
	public static Hashtable getItemList;

	[NonSerialized]
	public static bool activated;

	public virtual void Start()
	{
		activated = true;
		// With no cached response, a PRESENT connection is requested instead and Init is not
		// called here.
		if (Singleton<NetManager>.Instance.output.length > 0)
		{
			Init();
		}
		else
		{
			StartCoroutine_Auto(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.PRESENT, HUD_STATE.SHOW, LOADING_TYPE.NONE));
		}
	}

	public virtual void OnDestroy()
	{
		activated = false;
	}

	public virtual void Init()
	{
		data = (BinaryLoader.present_getlist_data)Singleton<NetManager>.Instance.output[0];
		Fill();
		MakeResultString();
		SwitchButtonActivate();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Left-pads index with zeros to the digit count of num. With num 120 and index 7 the result is
	/// "007", and num 0 gives no padding. This makes row names sort in index order as strings.
	/// </summary>
	public virtual string FormatName(int index, int num)
	{
		int num2 = 0;
		while (num > 0)
		{
			num2++;
			num /= 10;
		}
		string text;
		for (text = RuntimeServices.op_Addition(string.Empty, (object)index); text.Length < num2; text = "0" + text)
		{
		}
		return text;
	}

	/// <summary>
	/// Type 0 looks up the item's text id in Utils.ITEM_INDEX, type 1 uses fixed text 63, and type
	/// 2 uses the present's own name. Any other type gives an empty string.
	/// </summary>
	public virtual string GetName(int id)
	{
		int type = data.presents[id].type;
		string result;
		if (type == 0)
		{
			int content_id = data.presents[id].content_id;
			result = Text.Get(RuntimeServices.UnboxInt32(Utils.ITEM_INDEX[(object)content_id]));
		}
		else if (type == 1)
		{
			result = Text.Get(63);
		}
		else
		{
			result = ((type != 2) ? string.Empty : data.presents[id].name);
		}
		return result;
	}

	public virtual void Fill()
	{
		// getItemList is static and shared, so it is cleared rather than replaced. list is created
		// once and kept across calls.
		if (RuntimeServices.EqualityOperator((object)getItemList, (object)null))
		{
			getItemList = new Hashtable();
		}
		else
		{
			getItemList.Clear();
		}
		if (RuntimeServices.EqualityOperator((object)list, (object)null))
		{
			list = new Hashtable();
		}
		int count = data.presents.Length;
		for (int i = 0; i < count; i++)
		{
			int type = data.presents[i].type;
			int content_id = data.presents[i].content_id;
			int content_amount = data.presents[i].content_amount;
			string name = data.presents[i].name;
			// The shared widgets are written for this present first, and the template is cloned
			// after them.
			if (type == 0)
			{
				countLbl.text = RuntimeServices.op_Addition("x", (object)content_amount) + "個";
				iconChar.gameObject.SetActive(false);
				iconSpr.gameObject.SetActive(true);
				iconSpr.spriteName = RuntimeServices.op_Addition("item-", (object)content_id);
			}
			else if (type == 1)
			{
				countLbl.text = RuntimeServices.op_Addition(string.Empty, (object)content_amount) + "銭";
				iconChar.gameObject.SetActive(false);
				iconSpr.gameObject.SetActive(true);
				iconSpr.spriteName = "money";
			}
			else if (type == 2)
			{
				countLbl.text = RuntimeServices.op_Addition("x", (object)content_amount);
				iconSpr.gameObject.SetActive(false);
				iconChar.gameObject.SetActive(true);
				iconChar.spriteName = RuntimeServices.op_Addition(string.Empty, (object)content_id);
			}
			nameLbl.text = GetName(i);
			iconSpr.MakePixelPerfect();
			iconSpr.transform.localScale = iconSpr.transform.localScale * 0.45f;
			Vector3 localPosition = iconSpr.transform.localPosition;
			localPosition.z = -0.03f;
			iconSpr.transform.localPosition = localPosition;
			message.customMessage = RuntimeServices.op_Addition(string.Empty, (object)data.presents[i].id);
			reasonLbl.text = data.presents[i].message;
			Transform row = (Transform)UnityEngine.Object.Instantiate(template);
			row.parent = content.transform;
			row.name = FormatName(i, count) + "_" + row.name;
			row.localScale = Vector3.one;
			Vector3 localPosition2 = row.localPosition;
			localPosition2.z = -0.1f;
			row.localPosition = localPosition2;
			row.gameObject.SetActive(true);
			ReadyToResultList(type, content_id, name, content_amount);
			list.Add(data.presents[i].id, row);
		}
		// Passes ModalManager.layer to SetID on every child; children without that method are
		// skipped. Reposition then lays the rows out.
		content.transform.BroadcastMessage("SetID", ModalManager.layer, SendMessageOptions.DontRequireReceiver);
		content.Reposition();
	}

	public virtual void ReadyToResultList(int pType, int pId, string pName, int pAmount)
	{
		string pName2 = string.Empty;
		if (pType == 0)
		{
			pName2 = Text.Get(RuntimeServices.UnboxInt32(Utils.ITEM_INDEX[(object)pId]));
		}
		else if (pType == 1)
		{
			pName2 = Text.Get(63);
		}
		else if (pType == 2)
		{
			pName2 = pName;
		}
		// Presents with the same display name are merged. Two entries with amounts 3 and 2 leave
		// one entry with amount 5, keeping the unit and separator of the first.
		if (getItemList.ContainsKey(pName2))
		{
			object obj = getItemList[pName2];
			if (!(obj is Hashtable))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Hashtable));
			}
			Hashtable obj2 = (Hashtable)obj;
			int num = RuntimeServices.UnboxInt32(obj2[(object)"amount"]);
			num += pAmount;
			obj2.Remove("amount");
			obj2.Add("amount", num);
			getItemList.Remove(pName2);
			getItemList.Add(pName2, obj2);
		}
		else
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("amount", pAmount);
			if (pType == 0)
			{
				hashtable.Add("amountUnit", "個");
				hashtable.Add("typeSprit", " ×");
			}
			else if (pType == 1)
			{
				hashtable.Add("amountUnit", "銭");
				hashtable.Add("typeSprit", string.Empty);
			}
			else if (pType == 2)
			{
				hashtable.Add("amountUnit", string.Empty);
				hashtable.Add("typeSprit", " ×");
			}
			getItemList[pName2] = hashtable;
		}
	}

	/// <summary>
	/// Builds one line per getItemList entry as name, separator, amount and unit. For example, name
	/// "X", separator " ×", amount 5 and unit "個" give "X ×5個". An entry named "銭" leaves the name
	/// out. Line order follows Hashtable enumeration, not the order of the presents.
	/// </summary>
	public static void MakeResultString()
	{
		string text = string.Empty;
		IEnumerator enumerator = getItemList.Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is string))
			{
				current = RuntimeServices.Coerce(current, typeof(string));
			}
			string pName = (string)current;
			UnityRuntimeServices.Update(enumerator, (object)pName);
			object obj = getItemList[pName];
			if (!(obj is Hashtable))
			{
				obj = RuntimeServices.Coerce(obj, typeof(Hashtable));
			}
			Hashtable hashtable = (Hashtable)obj;
			object obj2 = hashtable["typeSprit"];
			if (!(obj2 is string))
			{
				obj2 = RuntimeServices.Coerce(obj2, typeof(string));
			}
			string text2 = (string)obj2;
			int num = RuntimeServices.UnboxInt32(hashtable[(object)"amount"]);
			object obj3 = hashtable["amountUnit"];
			if (!(obj3 is string))
			{
				obj3 = RuntimeServices.Coerce(obj3, typeof(string));
			}
			string text3 = (string)obj3;
			if (pName != "銭")
			{
				text += pName;
				UnityRuntimeServices.Update(enumerator, (object)pName);
			}
			text += RuntimeServices.op_Addition(text2, (object)num) + text3 + "\n";
		}
		getItemListStr = text;
	}

	public static void MakeStrResultForUnit()
	{
		getItemListStr = presentName;
		getItemListStr += "\n";
	}

	/// <summary>
	/// The bulk button is enabled only when the summary is non-empty, which needs at least one
	/// listed present.
	/// </summary>
	public virtual void SwitchButtonActivate()
	{
		if (0 < getItemListStr.Length)
		{
			btn_getAllNoUnit.SetAvailable(true);
		}
		else
		{
			btn_getAllNoUnit.SetAvailable(false);
		}
	}

	public virtual void Accept(int id)
	{
		Debug.Log(RuntimeServices.op_Addition("-- Accept . id ", (object)id));
		UnityEngine.Object.DestroyImmediate((list[id] as Transform).gameObject);
		content.Reposition();
		activated = true;
	}

	/// <summary>
	/// Clears the shared summary; the next Fill creates a fresh getItemList.
	/// </summary>
	public static void Reset()
	{
		getItemListStr = string.Empty;
		getItemList = null;
	}

	/// <summary>
	/// Request pairs put into NetManager.input are -1,0 for "all", -1,1 for "nounit", and id,0 for
	/// a numeric id. An id not found in the list falls back to index 0 for the displayed name.
	/// </summary>
	public virtual void OnButtonPressed(string msg)
	{
		if (activated)
		{
			Singleton<NetManager>.Instance.input.Clear();
			if (msg == "all")
			{
				Singleton<NetManager>.Instance.input.Add(-1);
				Singleton<NetManager>.Instance.input.Add(0);
				presentName = Text.Get(67);
			}
			else if (msg == "nounit")
			{
				Singleton<NetManager>.Instance.input.Add(-1);
				Singleton<NetManager>.Instance.input.Add(1);
				presentName = Text.Get(67);
			}
			else
			{
				int num = Convert.ToInt32(msg);
				int num2 = 0;
				for (int i = 0; i < data.presents.Length; i++)
				{
					if (data.presents[i].id == num)
					{
						num2 = i;
						break;
					}
				}
				// [ff0000]...[-] is NGUI color markup, so the name shows in red in the summary.
				presentName = "[ff0000]" + GetName(num2) + "[-]";
				MakeStrResultForUnit();
				Singleton<NetManager>.Instance.input.Add(num);
				Singleton<NetManager>.Instance.input.Add(0);
			}
			Singleton<ModalManager>.Instance.GenericPopupTwoButtons(string.Empty, StaticText.Parse(TEXT.PRESENT_CONFIRM, MODAL_TYPE.NOTIFICATION_PRESENT_CONFIRM), TEXT.CONFIRM__YES, BUTTON_ACTION.COG_RECEIVE);
		}
	}

	public virtual void OnMenuClose()
	{
		Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.COMMAND_IDLE;
	}

	public virtual void Main()
	{
	}
}
