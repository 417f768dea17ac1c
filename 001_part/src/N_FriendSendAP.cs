/*
 * Shows a fixed Japanese message, appended to FriendsMenu.send_friend_name, saying that a 5 AP
 * rice ball was given. The button only hides the modal.
 */
using UnityEngine;
using System;

[Serializable]
public class N_FriendSendAP : MonoBehaviour {
   
   public UILabel lbl_result;
   public GenericButton btn_red;
   
   
   public N_FriendSendAP () {
   }
      
   public virtual void  Start ()  {
      FillData();
   }
   
   public virtual void  FillData ()  {
      lbl_result.text = FriendsMenu.send_friend_name + "さんにおにぎり(５AP)をプレゼントしました。";
   }

   public virtual void  OnPressBtn ( BUTTON_ACTION  act  )  {
      Singleton<ModalManager>.Instance.Hide();
   }
   
   public virtual void  Main ()  {
   }
}
