/*
 * Yes/no prompt. Start stores each button's ACT_N_GASHA_BUYB value as text in its customMessage,
 * and OnPressBtn parses that text back and switches on it. No calls MenuPage.Back. Yes falls
 * through with no action in this class.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class N_Gasha_buyBall : MonoBehaviour {
   
   public GenericButton btn_red_yes;
   public GenericButton btn_blue_no;
   
   
   public N_Gasha_buyBall () {
   }
   
   public virtual void  Start ()  {
      btn_red_yes.customMessage = string.Empty + ((int)ACT_N_GASHA_BUYB.BTN_RED_YES);
      btn_blue_no.customMessage = string.Empty + ((int)ACT_N_GASHA_BUYB.BTN_BLUE_NO);
   }
   
   public virtual void  OnPressBtn ( string  act_type  )  {
      // Turns the button's text tag back into the enum's integer value for the switch.
      int act = UnityBuiltins.parseInt(act_type);
      switch (act) {
         case (int)ACT_N_GASHA_BUYB.BTN_RED_YES:
            break;
         case (int)ACT_N_GASHA_BUYB.BTN_BLUE_NO:
            MenuPage.Back();
            break;
      }
   }
   
   public virtual void  Main ()  {
   }
}
