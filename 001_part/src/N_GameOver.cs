/*
 * Game-over window with give up, continue and buy choices. Start reads the jewel balance and tags
 * each button's customMessage with its ACT_N_GAMEOVER value as text. FillData then shows continue
 * or buy depending on whether the balance covers Settings.continueCost. OnPressBtn parses the tag
 * back and branches on it. Buying sets afterShop, and OnFocus uses that flag to refresh the
 * balance and button text when the window comes back.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class N_GameOver : MonoBehaviour {
   
   public GenericButton btn_blue_giveup;
   public GenericButton btn_red_continue;
   public GenericButton btn_green_buy;
   
   [NonSerialized]
   public static bool afterShop;
   private int needJewel;
   
   [NonSerialized]
   public static int jewel;
   
   [NonSerialized]
   public static bool callTipsFlg;
   
   
   
   public N_GameOver () {
   }
   
   public virtual void  OnFocus ()  {
      // Only refreshes after a shop trip: it rereads the balance, redoes the choice of button, and
      // broadcasts SetText to the children. The flag stays set afterwards.
      if (afterShop) {
         afterShop = true;
         jewel = Singleton<NetManager>.Instance.db.status().jewel;
         needJewel = Settings.continueCost;
         FillData();
         this.transform.BroadcastMessage("SetText");
      }
   }
   
   public virtual void  Start ()  {
      jewel = Singleton<NetManager>.Instance.db.status().jewel;
      needJewel = Settings.continueCost;
      callTipsFlg = false;
      btn_blue_giveup.customMessage = string.Empty + ((int)ACT_N_GAMEOVER.BTN_BLUE_GIVEUP);
      btn_red_continue.customMessage = string.Empty + ((int)ACT_N_GAMEOVER.BTN_RED_CONTINUE);
      btn_green_buy.customMessage = string.Empty + ((int)ACT_N_GAMEOVER.BTN_GREEN_BUY);
      FillData();
   }
   
   public virtual void  FillData ()  {
      // Exactly one of continue and buy is shown. For example, with a cost of 3, a balance of 3
      // shows continue and a balance of 2 shows buy. The balance is read live from the database,
      // not from jewel.
      if (Settings.continueCost <= Singleton<NetManager>.Instance.db.status().jewel) {
         btn_red_continue.gameObject.SetActive(true);
         btn_green_buy.gameObject.SetActive(false);
      }
      else {
         btn_red_continue.gameObject.SetActive(false);
         btn_green_buy.gameObject.SetActive(true);
      }
   }

   public virtual void  OnPressBtn ( string  act_type  )  {
      int act = UnityBuiltins.parseInt(act_type);
      switch (act) {
         case (int)ACT_N_GAMEOVER.BTN_BLUE_GIVEUP:
            // Giving up clears recorded state, treasure, drops, the three drop counters and wave
            // treasure locally before the result request starts.
            callTipsFlg = true;
            StateRecorder.Clear();
            Singleton<Manager>.Instance.gameRoot.BroadcastMessage("CleanTreasure", SendMessageOptions.DontRequireReceiver);
            Singleton<HudManager>.Instance.drops.Clear();
            Singleton<HudManager>.Instance.dropCount[0] = 0;
            Singleton<HudManager>.Instance.dropCount[1] = 0;
            Singleton<HudManager>.Instance.dropCount[2] = 0;
            Singleton<HudManager>.Instance.waveTreasure = 0;
            if (!EnemyController.lockExperience) {
               // Awards experience in proportion to the last completion. For example, a stage exp
               // of 100 with completionLast 0.45 gives 45, and the cast drops any fraction. When
               // lockExperience is set, the existing expAmount is sent unchanged.
               Parameters.expAmount = (int) (Stage.current.exp * Singleton<Manager>.Instance.wave.completionLast);
            }
            
            // The stage id and then the experience amount are queued into NetManager's input for
            // the NAME_USE_ITEM request.
            Singleton<NetManager>.Instance.input.Add(Stage.current.id);
            Singleton<NetManager>.Instance.input.Add(Parameters.expAmount);
            StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.NAME_USE_ITEM,HUD_STATE.NONE,LOADING_TYPE.NONE));
            break;
         case (int)ACT_N_GAMEOVER.BTN_RED_CONTINUE:
            // Continuing queues only the stage id before the NAME_CONTINUE request.
            Singleton<NetManager>.Instance.input.Add(Stage.current.id);
            StartCoroutine(Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.NAME_CONTINUE,HUD_STATE.NONE,LOADING_TYPE.NONE));
            break;
         case (int)ACT_N_GAMEOVER.BTN_GREEN_BUY:
            // Flags the shop trip: this window goes, and the shop's close opens it again with the
            // balance then held (Shop.OnMenuClose).
            afterShop = true;
            Singleton<ModalManager>.Instance.Hide();
            Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.JEWEL_TRADE);
            break;
      }
   }
   
   public virtual void  Main ()  {
   }}
