/*
 * Gathers UI helpers for menu screens. It checks unit sets in NetManager's data, builds sprite
 * names from type numbers, switches displays and buttons, and formats labels with colour tags. It
 * also rebuilds UITable lists from a template, loads a banner texture and groups digit strings.
 * The switch-based name builders fall back to a default for unknown values.
 */
using UnityEngine;
using System;
using System.Collections;
using static BinaryLoader;

[System.Serializable]
public class YuGUI : MonoBehaviour
{
	public virtual void test()
	{
		Debug.Log("*  YuGUI  _  test !");
	}
//--------------------

	public virtual bool IsValidCharaSetExist()
	{
		// Returns true if any set has none of its chara, weapon and spirit ids below zero. emptyCt
		// is reset for each set and only goes down, so 0 <= emptyCt means the set is complete.
		bool isTrue = false;
		int setLen = Singleton<NetManager>.Instance.db._units.sets.Length;
		db_units_struct0 tmpSet;
		int emptyCt = 0;
		for(int i=0;i<setLen;i++) {
			emptyCt = 0;
			tmpSet = Singleton<NetManager>.Instance.db._units.sets[i];
			if(Convert.ToInt32(tmpSet.chara_unit_id) < 0) emptyCt--;
			if(Convert.ToInt32(tmpSet.weapon_unit_id) < 0) emptyCt--;
			if(Convert.ToInt32(tmpSet.spirit_unit_id) < 0) emptyCt--;
			if(0 <= emptyCt) isTrue = true;
		}
		return isTrue;
	}
	
	public virtual void setBatchNoticeNum(UILabel lbl, UISprite spr){
		int aCt = Singleton<NetManager>.Instance.db.request_count();
		if( 0 < aCt ) {
			switchDisp( lbl, true );
			switchDisp( spr, true );
			// Counts above 99 are shown as 99; with no requests the badge and label are hidden.
			lbl.text = "" + ((Singleton<NetManager>.Instance.db.request_count() <= 99 ) ? Singleton<NetManager>.Instance.db.request_count() : 99);
		} else {
			switchDisp( lbl, false );
			switchDisp( spr, false );
		}
	}
	
	public virtual bool getIsFriendFromPending (int pen) {
		bool ans = false;
		// A pending value below 1, zero or negative, counts as a friend.
		if( pen < 1) {
			ans = true;
		} else {
			ans = false;
		}
		return ans;
	}
	
	/// <summary>
	/// Types are zero-based here: type 0 gives "weapon-icon-1".
	/// </summary>
	public virtual string getWeaponTypeImageNamge (int ty) {  return ("weapon-icon-" + (ty + 1));  }	
	public virtual string getWeaponTypeImageNamge_l (int ty) {  return ("weapon_type" + (ty + 1));  }	
	public virtual string getSkillIconName(int ty) {
		string spr_nm = "icon-chara-skill";
		// Values other than 2 and 3 keep the chara skill icon.
		switch(ty) {
			case 1:
				spr_nm = "icon-chara-skill";
				break;
			case 2:
				spr_nm = "icon-weapon-skill";
				break;
			case 3:
				spr_nm = "icon-spirit-skill";
				break;
		}
		return spr_nm;	
	}
	
	public virtual string getWeaponAttributeImage (int ty) {  return ("attribute-icon-" + ty);  }	
	public virtual string getImageNamge_UnitListWaku (int ty) {  return ("unit_frame" + ty);  }	
	
	public virtual string getPrtAttributeRingImage (int ty) {  return ("helper_circle" + ty);  }	
	public virtual string getPrtAttributeIconImage (int ty) {  return ("icon_attrib_s" + ty);  }	
	public virtual string getSkillExplainBG (int ty) {  return ("detail_area_skill" + ty);  }
	public virtual string getImageName_skillExplain_listUnit (int ty) {  return ("listUnit_area_skill" + ty);  }
	
	public virtual string getItemImage (int ty, int id) {
		string spr_nm = string.Empty;
		// Type 2 uses the id itself as the sprite name; types other than 0 to 2 return an empty
		// string.
		if (ty == 0) {
			spr_nm = "item-" + id;
		} else if (1 == ty) {
			spr_nm = "money";
		} else if (2 == ty) {
			spr_nm = "" + id;
		}			
		return spr_nm;
	}
	
	public virtual string getGashaponImage (int ty) {
		string spr_nm = "gashapon_btn_event";
		switch(ty) {
			case 1:
				spr_nm = "gashapon_btn_chara";
				break;
			case 2:
				spr_nm = "gashapon_btn_wepon";
				break;
			case 3:
				spr_nm = "gashapon_btn_samon";
				break;
			case 4:
				spr_nm = "gashapon_btn_event";
				break;
		}
		return spr_nm;
	}		
	
	public virtual string getStoryIconImage (int ty) {	
		string sty_nm = "areaicon-1";
		// Out-of-range types are logged and fall back to area icon 1.
		if( (1 <= ty) && (ty <= 5) ) {
			sty_nm = "areaicon-" + ty;
		} else {
			Debug.Log("Over int StoryIconImage");
		}
		return sty_nm ;
	}
	public virtual string getQuestBGImageNamge (int ty) {  return ("quest_bg" + Convert.ToInt32(ty) );  }
	
	public virtual object getUnitInfo(int unit_id) {
		db_units_struct1 data = new db_units_struct1();
		int unitLen = Singleton<NetManager>.Instance.db._units.units.Length;
		// Linear search: the first unit with a matching id is returned as object, and null means
		// none matched.
		for(int i=0; i<unitLen; i++) {
			data = Singleton<NetManager>.Instance.db._units.units[i];
			if(data.unit_id == unit_id) {
				return data;
			}
		}
		return null;
	}
	
	public virtual void switchDisp(Transform trans, bool bl){
		trans.gameObject.SetActive(bl);
	}
	public virtual void switchDisp(UISprite trans, bool bl){
		trans.gameObject.SetActive(bl);
	}
	public virtual void switchDisp(UILabel trans, bool bl){
		trans.gameObject.SetActive(bl);
	}
	public virtual void switchDisp(GenericButton trans, bool bl){
		trans.gameObject.SetActive(bl);		
	}
	public virtual void switchBtn(GenericButton btn, bool bl){
		btn.SetAvailable(bl);
	}
	public virtual void switchBtnAtStart(GenericButton btn, bool bl){
		btn.availabledAtStart = bl;
	}
	public virtual void setAlpha(UISprite spr, float fl) {
		float alfEye = fl;
		Color cColEye = ((spr.transform.GetComponent("UISprite") as UISprite).color);
		cColEye.a =  alfEye;
		(spr.transform.GetComponent("UISprite") as UISprite).color = cColEye;
	}
	
	public virtual void destroyChildren(UITable tbl){
		// Only active children are destroyed, so an inactive template child survives for reuse.
		foreach (Transform child in tbl.children) {
			if (child.gameObject.activeSelf) {
	        	DestroyImmediate(child.gameObject);
	       	}
	   	}
	}
	public virtual void createChildren (UITable tbl, Transform tmp, short[] arr){
		int listCt = arr.Length;
		for(int i=0; i<listCt; i++) {
			// Each clone is activated and named by zero-padded index ("000List", "001List"). It is
			// pushed slightly forward in z and given its value through FillData, and the table is
			// laid out once at the end.
			Transform obj = (Transform) Instantiate(tmp);
			obj.parent = tbl.transform;
			obj.localScale = Vector3.one;
			obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, -0.1f);
			obj.gameObject.SetActive(true);
			obj.name = i.ToString("D3") + "List";
			obj.SendMessage("FillData", arr[i]);
		}
		tbl.Reposition();
	}
	public virtual void RefillWithData (UITable lst_table, short[] lst_data) {
		// The "List" template is found before clearing. It must be inactive, or destroyChildren
		// removes it before createChildren clones it.
		Transform child_list = (Transform) lst_table.transform.FindChild("List").GetComponent("Transform");
		destroyChildren(lst_table);
		createChildren(lst_table, child_list, lst_data);
	}
	
	public virtual IEnumerator setBanner(UITexture t, String a){
		// Must be started with StartCoroutine. After the download the texture is applied and the
		// transform is scaled to its pixel size: a 640 by 100 image sets scale x to 640 and y to
		// 100.
		WWW www = new WWW(a);
		yield return www;
		t.mainTexture = www.texture;	
		int w = www.texture.width;
		Vector3 ts = t.transform.localScale;
		ts.x = w;
		t.transform.localScale = ts;
		int h = www.texture.height;
		Vector3 hs = t.transform.localScale;
		hs.y = h;
		t.transform.localScale = hs;
	}
	public virtual void setTitle (string tx) {
		MenuPage.instance.switchTitleBarDisp(true);
		MenuPage.instance.setTitleTxt(tx);
	}
	public virtual void writeLblDiff(int val, UILabel lbl) {
		string sgn = string.Empty;
		string cg_clr = "[000000]";

		if (0 == val) {
			lbl.text = string.Empty;
		} else {
			if (0 < val) {
				sgn = "+";
				cg_clr = "[66ccff]";
			} else {
				sgn = string.Empty;
				cg_clr = "[FF0066]";
			}
			// The colour tag wraps the text: 5 gives "[66ccff](+ 5)[66ccff]" and -3 gives
			// "[FF0066]( -3)[FF0066]"; 0 clears the label.
			lbl.text = cg_clr +"("+ sgn +" "+ Convert.ToInt32(val) +")"+ cg_clr;
		}
	}
	public virtual void writeLblIfExist(int val, UILabel lbl) {
		string sgn = string.Empty;
		string cg_clr = "[000000]";

		if (0 == val) {
			lbl.text = string.Empty;
		} else {
			// Unlike writeLblDiff, positive values keep the black tag.
			if (0 < val) {
				sgn = "+";
			} else {
				sgn = string.Empty;
				cg_clr = "[FF0066]";
			}
			lbl.text = cg_clr +"("+ sgn +" "+ Convert.ToInt32(val) +")"+ cg_clr;
		}
	}
	public virtual string setProfileText (int ty) {
		string rc = string.Empty;
		// The thousands digit picks a block of text entries: 2005 gives type 2 and Text.Fetch(33).
		// Values outside 1000 to 3999 return an empty string.
		int  ch_ty= (int) Mathf.Floor(ty/1000);
		if(ch_ty == 1) {
			rc = Text.Fetch(0 + (ty - 1001));
		} else if(ch_ty == 2) {
			rc = Text.Fetch(29 + (ty - 2001));
		} else if(ch_ty == 3) {
			rc = Text.Fetch(66 + (ty - 3001));
		}	
		return rc;
	}
	public virtual string setItemName (int ty, int id, int amt) {
	
		string rc = string.Empty;	
		if(ty == 0) {
			// Item ids are one-based offsets from entry 86, and a positive amount is appended with
			// a unit suffix. Type 1 returns the amount with another suffix.
			rc = Text.Get(86 + (id-1));
			if(0 < amt) {
				rc = rc + " " + amt + "個";
			}	
		} else if(ty == 1) {
			rc = string.Empty + (amt); 
			rc = rc + "銭";
		}	
		return rc;
	}
	public virtual string addComma (string num) {
		string rc = string.Empty;
		// The remainder sets the size of the first group: "1234567" has remainder 1, so commas
		// follow index 0 and 3, giving "1,234,567". No separator follows the last digit.
		int ketu = num.Length % 3;// あまり	
		 for(int i = 0; i<num.Length; i++) {
		 	rc = rc + num.Substring(i,1);
		 	if( (i + 1 - ketu) % 3 == 0 && (i + 1) != num.Length ) {		
				rc = rc + ",";		 		
		 	}
		 }
		 return rc;
	}
	public virtual string addPeriod (string num) {
		string rc = string.Empty;
		int ketu = num.Length % 3;// あまり	
		 for(int i = 0; i<num.Length; i++) {
		 	rc = rc + num.Substring(i,1);
		 	if( (i + 1 - ketu) % 3 == 0 && (i + 1) != num.Length ) {		
				rc = rc + ".";		 		
		 	}
		 }
		 return rc;
	}
	public virtual string addPeriodBy4 (string num) {
		string rc = string.Empty;
		// Same grouping in fours: "123456" becomes "12.3456".
		int ketu = num.Length % 4;// あまり	
		 for(int i = 0; i<num.Length; i++) {
		 	rc = rc + num.Substring(i,1);
		 	if( (i + 1 - ketu) % 4 == 0 && (i + 1) != num.Length ) {		
				rc = rc + ".";		 		
		 	}
		 }
		 return rc;
	}	
}
