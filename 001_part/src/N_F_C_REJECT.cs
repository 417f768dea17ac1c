/*
 * Asks whether to reject a friend request. Awake builds the text once from
 * FriendsMenu.send_friend_name and a fixed suffix. Red hides the modal and passes true to
 * FriendsMenu.OnRejectCallBack, and OnPressBule passes false.
 */
using UnityEngine;
using System;

[Serializable]
public class N_F_C_REJECT : MonoBehaviour {
   
   public UILabel lbl_message;
   public GenericButton btn_Red;
   public GenericButton btn_Blue;
   private string const_message;
   
   
   public N_F_C_REJECT () {
   }

   public virtual void  Awake ()  {
      const_message = "さんからのフレンド申請を拒否しますか？";
      lbl_message.text = FriendsMenu.send_friend_name+const_message;
   }
   
   public virtual void  OnPressRed ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnRejectCallBack(true);
   }
   
   public virtual void  OnPressBule ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnRejectCallBack(false);
   }
   
   public virtual void  Main ()  {
   }
}
