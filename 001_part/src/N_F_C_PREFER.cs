/*
 * Asks whether to send a friend request. Awake adds a fixed Japanese suffix to
 * FriendsMenu.send_friend_name. Each button hides the modal and then calls
 * FriendsMenu.OnPressPreferCallBack, with true for red and false for OnPressBule.
 */
using UnityEngine;
using System;

[Serializable]
public class N_F_C_PREFER : MonoBehaviour {
   
   public UILabel lbl_message;
   public GenericButton btn_Red;
   public GenericButton btn_Blue;
   private string const_message;
   
   
   public N_F_C_PREFER () {
   }

   public virtual void  Awake ()  {
      const_message = "さんにフレンド申請をしますか？";
      lbl_message.text = FriendsMenu.send_friend_name+const_message;
   }
   
   public virtual void  OnPressRed ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnPressPreferCallBack(true);
   }
   
   public virtual void  OnPressBule ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnPressPreferCallBack(false);
   }
   
   public virtual void  Main ()  {
   }
}
