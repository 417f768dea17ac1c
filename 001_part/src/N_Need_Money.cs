/*
 * Prompt shown when the player lacks money. Start tags the buttons with their ACT_N_NEED_MONEY
 * values as text. Blue hides the modal. Red runs TO_MONEY_GET without hiding this modal first.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class N_Need_Money : MonoBehaviour {
   
   public GenericButton btn_blue;
   public GenericButton btn_red;
   public UnityEngine.Transform @delegate;
   
   public N_Need_Money () {
   }
   
   public virtual void  Start ()  {
      btn_blue.customMessage = string.Empty + ((int)ACT_N_NEED_MONEY.BTN_BLUE);
      btn_red.customMessage = string.Empty + ((int)ACT_N_NEED_MONEY.BTN_RED);
   }
   
   public virtual void  OnPressBtn ( string  act_type  )  {
      int act = UnityBuiltins.parseInt(act_type);
      switch (act) {
         case (int)ACT_N_NEED_MONEY.BTN_BLUE:
            Singleton<ModalManager>.Instance.Hide();
            break;
         case (int)ACT_N_NEED_MONEY.BTN_RED:
            Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.TO_MONEY_GET);
            break;
      }
   }
   
   public virtual void  Main ()  {
   }
}
