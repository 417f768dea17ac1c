/*
 * Asks whether to approve a friend request. Awake builds the question once from
 * FriendsMenu.send_friend_name followed by a fixed Japanese suffix. The red button hides the modal
 * and then passes true to FriendsMenu.OnPressApprovCallBack. OnPressBule passes false instead.
 */
using UnityEngine;
using System;

[Serializable]
public class N_F_C_APPROV : MonoBehaviour {
   
   public UILabel lbl_message;
   public GenericButton btn_Red;
   public GenericButton btn_Blue;
   private string const_message;
   
   
   public N_F_C_APPROV () {
   }

   public virtual void  Awake ()  {
      const_message = "さんからのフレンド申請を承認しますか？";
      lbl_message.text = FriendsMenu.send_friend_name+const_message;
   }
   
   public virtual void  OnPressRed ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnPressApprovCallBack(true);
   }
   
   public virtual void  OnPressBule ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnPressApprovCallBack(false);
   }
   
   public virtual void  Main ()  {
   }
}
