/*
 * Help window whose only behaviour is to hide the modal when its button reports a press. The
 * action passed in is ignored.
 */
using UnityEngine;
using System;

[Serializable]
public class N_FriendHelp : MonoBehaviour {
   
   public GenericButton btn;
   
   
   public N_FriendHelp () {
   }
      
   public virtual void  Start ()  {
   }
   
   public virtual void  Update ()  {
   }

   public virtual void  OnButtonPressedEnd ( BUTTON_ACTION  act  )  {
      Singleton<ModalManager>.Instance.Hide();
   }
   
   public virtual void  Main ()  {
   }
}
