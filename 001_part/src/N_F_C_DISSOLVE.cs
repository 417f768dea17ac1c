/*
 * Asks whether to remove a friend. Awake builds the text once from FriendsMenu.send_friend_name
 * and a fixed Japanese suffix, so the name must be set before the window starts. Red passes true
 * to FriendsMenu.OnDissolveCallBack after hiding the modal, and OnPressBule passes false.
 */
using UnityEngine;
using System;

[Serializable]
public class N_F_C_DISSOLVE : MonoBehaviour {
   
   public UILabel lbl_message;
   public GenericButton btn_Red;
   public GenericButton btn_Blue;
   private string const_message;
   
   
   public N_F_C_DISSOLVE () {
   }

   public virtual void  Awake ()  {
      const_message = "さんとのフレンド登録を解除しますか？";
      lbl_message.text = FriendsMenu.send_friend_name+const_message;
   }
   
   public virtual void  OnPressRed ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnDissolveCallBack(true);
   }
   
   public virtual void  OnPressBule ()  {
      Singleton<ModalManager>.Instance.Hide();
      FriendsMenu.OnDissolveCallBack(false);
   }
   
   public virtual void  Main ()  {
   }
}
