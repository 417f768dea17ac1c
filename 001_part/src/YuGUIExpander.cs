/*
 * Keeps no state and offers shared UI helpers. It builds sprite names from numeric types, shows or
 * enables objects and buttons, and rebuilds UITable lists from a template row. It also loads a
 * banner texture, writes coloured signed labels and maps profile ids to Text entries.
 * RefillWithData joins destroyChildren and createChildren around the table's own List child.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class YuGUIExpander : MonoBehaviour
{
	public YuGUIExpander()
	{
	}

	public virtual void test()
	{
		Debug.Log((object)"*  YuGUIExpander  _  test !");
	}

	public virtual string getWeaponTypeImageNamge(int ty)
	{
		// ty counts from 0 while the names count from 1: ty 0 gives weapon-icon-1.
		return "weapon-icon-" + (ty + 1);
	}

	public virtual string getWeaponTypeImageNamge_l(int ty)
	{
		return "weapon_type" + (ty + 1);
	}

	public virtual string getSkillIconName(int ty)
	{
		string text = "icon-chara-skill";
		switch (ty)
		{
		case 1:
			text = "icon-chara-skill";
			break;
		case 2:
			text = "icon-weapon-skill";
			break;
		case 3:
			text = "icon-spirit-skill";
			break;
		}
		return text;
	}

	public virtual string getWeaponAttributeImage(int ty)
	{
		return "attribute-icon-" + ty;
	}

	public virtual string getImageNamge_UnitListWaku(int ty)
	{
		return "unit_frame" + ty;
	}

	public virtual string getPrtAttributeRingImage(int ty)
	{
		return "helper_circle" + ty;
	}

	public virtual string getPrtAttributeIconImage(int ty)
	{
		return "icon_attrib_s" + ty;
	}

	public virtual string getSkillExplainBG(int ty)
	{
		return "detail_area_skill" + ty;
	}

	public virtual string getImageName_skillExplain_listUnit(int ty)
	{
		return "listUnit_area_skill" + ty;
	}

	public virtual void switchDisp(Transform trans, bool bl)
	{
		trans.gameObject.SetActive(bl);
	}

	public virtual void switchDisp(UISprite trans, bool bl)
	{
		trans.gameObject.SetActive(bl);
	}

	public virtual void switchDisp(GenericButton trans, bool bl)
	{
		trans.gameObject.SetActive(bl);
	}

	public virtual void switchBtn(GenericButton btn, bool bl)
	{
		btn.SetAvailable(bl);
		Debug.Log((object)("switchBtn : " + typeof(bool)));
	}

	public virtual void switchBtnAtStart(GenericButton btn, bool bl)
	{
		btn.availabledAtStart = bl;
	}

	public virtual void setAlpha(UISprite spr, float fl)
	{
		float num = fl;
		// Color is a struct, so the copy is changed and assigned back; only alpha changes.
		Color color = (spr.transform.GetComponent("UISprite") as UISprite).color;
		color.a = num;
		(spr.transform.GetComponent("UISprite") as UISprite).color = color;
	}

	public virtual void destroyChildren(UITable tbl)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(tbl.children);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform transform = (Transform)current;
			// Only active children are removed, so an inactive template under the table survives
			// for the next createChildren. DestroyImmediate removes them at once, before any new
			// rows are added.
			if (transform.gameObject.activeSelf)
			{
				UnityEngine.Object.DestroyImmediate(transform.gameObject);
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
	}

	public virtual void createChildren(UITable tbl, Transform tmp, short[] arr)
	{
		int num = arr.Length;
		for (int i = 0; i < num; i++)
		{
			Transform transform = (Transform)UnityEngine.Object.Instantiate(tmp);
			transform.parent = tbl.transform;
			transform.localScale = Vector3.one;
			float num2 = -0.1f;
			Vector3 val = transform.localPosition;
			val.z = num2;
			transform.localPosition = val;
			transform.gameObject.SetActive(true);
			// Names are zero-padded to three digits, 000List and 001List, so string order matches
			// index order up to 999 rows.
			transform.name = i.ToString("D3") + "List";
			transform.SendMessage("FillData", (object)arr[i]);
		}
		tbl.Reposition();
	}

	public virtual void RefillWithData(UITable lst_table, short[] lst_data)
	{
		// The template is the child named exactly List; the rows' names end in List but never
		// equal it.
		Transform template = (Transform)lst_table.transform.FindChild("List").GetComponent("Transform");
		this.destroyChildren(lst_table);
		this.createChildren(lst_table, template, lst_data);
	}

	public virtual IEnumerator setBanner(UITexture t, string a)
	{
		// Runs as a coroutine, so the caller has to start it; the texture is set only after the
		// download completes.
		WWW wWW = new WWW(a);
		yield return wWW;
		t.mainTexture = wWW.texture;
	}

	public virtual void setTitle(string tx)
	{
		MenuPage.instance.switchTitleBarDisp(true);
		MenuPage.instance.setTitleTxt(tx);
	}

	public virtual void writeLblDiff(int val, UILabel lbl)
	{
		string text = string.Empty;
		string text2 = "[000000]";
		// 0 clears the label; 5 gives [66ccff](+ 5)[66ccff] and -3 gives [FF0066]( -3)[FF0066].
		if (val == 0)
		{
			lbl.text = string.Empty;
			return;
		}
		if (0 < val)
		{
			text = "+";
			text2 = "[66ccff]";
		}
		else
		{
			text = string.Empty;
			text2 = "[FF0066]";
		}
		lbl.text = text2 + "(" + text + " " + Convert.ToInt32(val) + ")" + text2;
	}

	public virtual void writeLblIfExist(int val, UILabel lbl)
	{
		string text = string.Empty;
		string text2 = "[000000]";
		if (val == 0)
		{
			lbl.text = string.Empty;
			return;
		}
		if (0 < val)
		{
			text = "+";
		}
		else
		{
			text = string.Empty;
			text2 = "[FF0066]";
		}
		lbl.text = text2 + "(" + text + " " + Convert.ToInt32(val) + ")" + text2;
	}

	public virtual string setProfileText(int ty)
	{
		string result = string.Empty;
		// ty / 1000 is integer division, so the thousands digit picks the block: 2005 gives 2 and
		// Fetch(29 + 4), entry 33. Any other thousands value returns an empty string.
		int num = (int)Mathf.Floor((float)(ty / 1000));
		if (num == 1)
		{
			result = Text.Fetch(0 + (ty - 1001));
		}
		else if (num == 2)
		{
			result = Text.Fetch(29 + (ty - 2001));
		}
		else if (num == 3)
		{
			result = Text.Fetch(66 + (ty - 3001));
		}
		return result;
	}

	public virtual string addComma(string num)
	{
		// Inserts dots after the 4th and 8th characters, so 123456789012 becomes 1234.5678.9012; a
		// string shorter than 8 throws ArgumentOutOfRangeException.
		return num.Substring(0, 4) + "." + num.Substring(4, 4) + "." + num.Substring(8);
	}

	public virtual void Main()
	{
	}
}
