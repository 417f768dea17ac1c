/*
 * Switches between two windows. True shows b_window and hides a_window, false does the reverse, so
 * exactly one is active after each call.
 */
using UnityEngine;
using System;

[Serializable]
public class N_HelpMenu_delegate : MonoBehaviour {
   
   public UnityEngine.GameObject a_window;
   public UnityEngine.GameObject b_window;
   
   
   public N_HelpMenu_delegate () {
   }
   
   public virtual void  OnCallWindowSW ( bool  sw  )  {
      a_window.gameObject.SetActive( !sw);
      b_window.gameObject.SetActive( sw);
   }
   
   public virtual void  Main ()  {
   }
}
