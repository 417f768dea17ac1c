/*
 * Exchange prompt shown on a resizable window background. Awake caches the YuGUI component. Start
 * tags the buttons, caches the jewel balance and creates the Window1 background once from the
 * prefab pool, sized "s". The first Update places the main layer against that background. On yes,
 * a balance of at least one goes to the gashapon screen, and otherwise to the jewel trade screen.
 * No goes back a page.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class N_Gasha_exchange : MonoBehaviour {
   public UnityEngine.Transform main_layer;
   public GenericButton btn_red_yes;
   public GenericButton btn_blue_no;
   private YuGUI yu;
   private UnityEngine.Transform background;
   private bool isFirst;
   private int jewel;
   
   public N_Gasha_exchange () {
   }
   
   public virtual void  Awake ()  {
      yu = (YuGUI)this.transform.GetComponent("YuGUI");
   }
   
   public virtual void  Start ()  {
      btn_red_yes.customMessage = string.Empty + ((int)ACT_N_GASHA_EX.BTN_RED_YES);
      btn_blue_no.customMessage = string.Empty + ((int)ACT_N_GASHA_EX.BTN_BLUE_NO);
		jewel = Singleton<NetManager>.Instance.db.status().jewel;

      if (background == null) {
         // Created only while no background exists, so the window does not get a second
         // background. The resize message is sent on every Start.
         background = Singleton<PrefabPool>.Instance.AddTo("Window1",this.transform, UnityEngine.Vector3.one, UnityEngine.Vector3.zero);
      }
      background.SendMessage( "resize", "s");
   }
   
   public virtual void  Update ()  {
      // Runs once, on the first Update after Start has created and resized the background. isFirst
      // only blocks repeats.
      if (!isFirst) {
         isFirst = true;
         UISprite sp = (UISprite)background.FindChild("BG").FindChild("02_Center").FindChild("1_Tile").GetComponent("UISprite");
         // Puts main_layer's y half a centre tile below the background's y, and keeps this
         // window's x and z. For example, a background y of 0 and a tile y-scale of 200 give -100.
         main_layer.localPosition = new UnityEngine.Vector3 (this.transform.localPosition.x, background.localPosition.y - sp.transform.localScale.y / 2, this.transform.localPosition.z);
         Debug.Log(background.localScale);
      }
   }
   
   public virtual void  Reload ()  {
      // Refreshes the cached balance. Without this, OnPressBtn keeps using the value read at
      // Start.
      jewel = Singleton<NetManager>.Instance.db.status().jewel;
   }
   
   public virtual void  OnPressBtn ( string  act_type  )  {
      int act = UnityBuiltins.parseInt(act_type);
      switch (act) {
         case (int)ACT_N_GASHA_EX.BTN_BLUE_NO:
            MenuPage.Back();
            break;
         case (int)ACT_N_GASHA_EX.BTN_RED_YES:
            // Uses the cached balance. For example, 1 or more goes to GO_TO_GASHAPON_GA and 0 goes
            // to GO_TO_GASHAPON_GA's alternative, GO_TO_JEWEL_TRADE. Each branch hides this modal
            // before executing the next action.
            if (1 <= jewel) {
               Singleton<ModalManager>.Instance.Hide();
               Debug.Log("ACT_N_GASHA_EX.BTN_RED_YES  1 <= jewel");
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GO_TO_GASHAPON_GA);
            }
            else {
               Singleton<ModalManager>.Instance.Hide();
               Debug.Log("ACT_N_GASHA_EX.BTN_RED_YES  1 > jewel");
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GO_TO_JEWEL_TRADE);
            }
            break;
      }
   }
   
   public virtual void  Main ()  {
   }
}
