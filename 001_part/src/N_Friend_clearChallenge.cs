/*
 * On Start, writes FriendsMenu.clearChallengeRewordName between Japanese corner brackets into the
 * first message label. No other label or button is changed here.
 */
using UnityEngine;
using System;

[Serializable]
public class N_Friend_clearChallenge : MonoBehaviour {
   
   public GenericButton btn_red_yes;
   public UILabel lbl_titile;
   public UILabel lbl_message1;
   public UILabel lbl_message2;
   
   
   public N_Friend_clearChallenge () {
   }
   
   public virtual void  Start ()  {
      lbl_message1.text = "「"+FriendsMenu.clearChallengeRewordName+"」";
   }
   
   public virtual void  Main ()  {
   }
}
