/*
 * Confirms spending the gashapon price. The title is the value of GashaponMenu.gashapon_price
 * followed by a fixed suffix, and the buttons carry their ACT_N_GASHA_GO values as text. Awake and
 * Start both set these, so the title shows the price again at Start. No hides the modal. Yes sets
 * GashaponMenu.isNeedBackPosition, hides the modal and runs GO_TO_GASHAPON_GC.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class N_Gasha_go : MonoBehaviour {
   
   public GenericButton btn_red_yes;
   public GenericButton btn_blue_no;
   public UILabel lbl_title;
   
   
   public N_Gasha_go () {
   }
   
   public virtual void  Start ()  {
      btn_red_yes.customMessage = string.Empty + ((int)ACT_N_GASHA_GO.BTN_RED_YES);
      btn_blue_no.customMessage = string.Empty + ((int)ACT_N_GASHA_GO.BTN_BLUE_NO);
      // For example, a price of 300 gives "300" followed by the fixed suffix.
      lbl_title.text = GashaponMenu.gashapon_price + "銭を使います。";
   }
   
   public virtual void  Awake ()  {
      btn_red_yes.customMessage = string.Empty + ((int)ACT_N_GASHA_GO.BTN_RED_YES);
      btn_blue_no.customMessage = string.Empty + ((int)ACT_N_GASHA_GO.BTN_BLUE_NO);
      lbl_title.text = GashaponMenu.gashapon_price + "銭を使います。";
   }
   
   public virtual void  OnPressBtn ( string  act_type  )  {
      int act = UnityBuiltins.parseInt(act_type);
      switch (act) {
         case (int)ACT_N_GASHA_GO.BTN_BLUE_NO:
            Singleton<ModalManager>.Instance.Hide();
            break;
         case (int)ACT_N_GASHA_GO.BTN_RED_YES:
            // Set before hiding and executing, so the flag is already in place when the next
            // action runs.
            GashaponMenu.isNeedBackPosition = true;
            Singleton<ModalManager>.Instance.Hide();
            Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GO_TO_GASHAPON_GC);
            break;
      }
   }
   
   public virtual void  Main ()  {
   }
}
