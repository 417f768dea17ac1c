/*
 * Help page with two lists and a scroll animation. DidReceiveResponse stores the page in a static,
 * clears both tables and refills them. Fill creates a paired main row and sub row for each content
 * entry, resets sTarget to y 0 and stops the scroll. Button codes from 0 to 999 start a scroll of
 * 242 units per step. Update then eases sTarget toward the target over duration seconds.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class N_HelpMenu_sub : MonoBehaviour {
   
   public GenericButton btn_close;
   public GenericButton btn_back;
   public UILabel lbl_title;
   public UITable lst_main_table;
   public UnityEngine.Transform lst_main_template;
   public UITable lst_sub_table;
   public UnityEngine.Transform lst_sub_template;
   public UnityEngine.Transform sTarget;
   public float timer;
   public float duration;
   private int stepNum;
   private float startPos;
   private float endPos;
   public  UnityEngine.Transform @delegate;
   
   [NonSerialized]
   public static BinaryLoader.help_page_data data;
   
   
   public N_HelpMenu_sub () {
      // Defaults: a one-second scroll and 242 units per step. duration is also the divisor in
      // Update, so it must not be 0.
      duration = 1f;
      stepNum = 242;
   }
   
   public virtual void  Start ()  {
      btn_close.customMessage = string.Empty + ((int)ACT_HELPMENU_SUB.CLOSE);
      btn_back.customMessage = string.Empty + ((int)ACT_HELPMENU_SUB.BACK);
   }
   
   public virtual void  DidReceiveResponse ( BinaryLoader.help_page_data  ret  )  {
      // Static, so the page data outlives this window and is shared by all instances.
      data = ret;
      ReFill();
   }
   
   public virtual void  Fill ()  {
      lbl_title.text = N_HelpMenu.selectid_name;
      int iLmt = data.contents.Length;
      for (int i = 0; i < iLmt; i++) {
         UnityEngine.Transform mainObj = (UnityEngine.Transform)UnityEngine.Object.Instantiate(lst_main_template);
         mainObj.parent = lst_main_table.transform;
         mainObj.localScale = UnityEngine.Vector3.one;
         mainObj.localPosition = new UnityEngine.Vector3 (mainObj.localPosition.x, mainObj.localPosition.y, -0.1f);
         mainObj.gameObject.SetActive( true);
         // Zero-padded to three digits, so row 7 is named "007list". The main row and sub row for
         // the same index get the same name.
         mainObj.name = ""+i.ToString("D3") + "list";
         // Main rows get only their index, and sub rows get the content entry itself.
         mainObj.SendMessage("FillData", i );
         UnityEngine.Transform subObj = (UnityEngine.Transform)UnityEngine.Object.Instantiate(lst_sub_template);
         subObj.parent = lst_sub_table.transform;
         subObj.localScale = UnityEngine.Vector3.one;
         subObj.localPosition = new UnityEngine.Vector3 (subObj.localPosition.x, subObj.localPosition.y, -0.1f);
         subObj.gameObject.SetActive( true);
         subObj.name = ""+i.ToString("D3") + "list";
         subObj.SendMessage("FillData", data.contents[i]);
      }
      lst_main_table.Reposition();
      lst_sub_table.Reposition();
      int coordinateY = 0;
      // Resets the scroll to the top, and timer 0 keeps Update idle until a button starts a
      // scroll.
      sTarget.localPosition = new UnityEngine.Vector3 (sTarget.localPosition.x, coordinateY, sTarget.localPosition.z);
      startPos = sTarget.localPosition.y;
      timer = 0.0f;
   }
   
   public virtual void  ReFill ()  {
      // Destroys only active children, leaving inactive ones under each table, before Fill
      // rebuilds both lists.
      foreach (UnityEngine.Transform iter_1 in lst_main_table.children) {
         if (iter_1.gameObject.activeSelf) {
            UnityEngine.Object.DestroyImmediate(iter_1.gameObject);
         }
      }
      foreach (UnityEngine.Transform iter_2 in lst_sub_table.children) {
         if (iter_2.gameObject.activeSelf) {
            UnityEngine.Object.DestroyImmediate(iter_2.gameObject);
         }
      }
      Fill();
   }
   
   public virtual void  OnPressBtn ( string  act_type  )  {
      int act = UnityBuiltins.parseInt(act_type);
      // Codes above 999 are control codes whose cases take no action here. Every other code is a
      // step index for scrolling.
      if (999 < act) {
         switch (act) {
            case 1000:
               break;
            case 1001:
               break;
            case 1002:
               break;
         }
      }
      else {
         this.scrollContents(act);
      }
   }
   
   private void  scrollContents ( int  step  )  {
      timer = duration;
      startPos = sTarget.localPosition.y;
      // The target is 242 times the step. For example, step 3 scrolls to 726 and step 0 scrolls
      // back to 0.
      endPos = stepNum * step;
   }
   
   private void  scrollBackContents ()  {
      timer = duration;
      startPos = sTarget.localPosition.y;
      endPos = 0;
   }
   
   public virtual void  Update ()  {
      // A timer of 0 or below means no scroll is running.
      if (0 >= timer) {
         return;
      }
      timer -= Time.deltaTime;
      // Progress runs from 0 to 1 as the timer drains. At 0.5 seconds left of 1, sTarget sits at
      // the eased midpoint. On the last frame the timer can drop below 0, and Mathf.SmoothStep
      // clamps progress so the scroll ends at endPos.
      float num = Mathf.SmoothStep(startPos, endPos, 1 - (timer / duration));
      sTarget.localPosition = new UnityEngine.Vector3 (sTarget.localPosition.x, num, sTarget.localPosition.z);
   }
   
   public virtual void  Main ()  {
   }
}
