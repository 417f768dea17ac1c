/*
 * Confirmation window that shares the alert pattern. Static setters store a message and a size
 * code, and dispTextMsg copies them to the label when the window runs Awake or OnStart. Both
 * buttons only hide the modal, so this class does not report which one was pressed.
 * setAfterPressRed, fadeIn, fadeOut and OnGUI have empty bodies.
 */
using UnityEngine;
using System;

[Serializable]
public class N_COMM_CONFIRM : MonoBehaviour {
   
   public UILabel lbl_message;
   public GenericButton btn_Red;
   public GenericButton btn_Blue;
   
   [NonSerialized]
   public static int textSize;
   
   
   public N_COMM_CONFIRM () {
   }
   
   public static void  setMessage ( string  txt  )  {
      message = txt;
   }
   
   public static void  setTextSize ( string  size  )  {
      // Codes map to sizes: s is 20, m is 24, l is 29 and ll is 34. An unknown code keeps the size
      // set before, which is 0 if no size was ever set.
      switch (size) {
         case "s":
            textSize = 20;
            break;
         case "m":
            textSize = 24;
            break;
         case "l":
            textSize = 29;
            break;
         case "ll":
            textSize = 34;
            break;
      }
   }
   
   public static void  setDefault ()  {
      setMessage( String.Empty);
      setTextSize("m");
   }
   
   /// <summary>
   /// Sets the message and then the size. Both are static, so they apply to the next confirmation
   /// window that starts.
   /// </summary>
   public static void  setMessageWithSizeAndAfter ( string  txt ,  string  size  )  {
      setMessage(txt);
      setTextSize(size);
   }
   
   public virtual void  setAfterPressRed ( Boo.Lang.ICallable  cbf  )  {
   }

   [NonSerialized]
   public static string message = String.Empty;

   public virtual void  OnStart ()  {
      dispTextMsg();
   }
   
   public virtual void  Awake ()  {
      dispTextMsg();
   }
   
   public virtual void  fadeIn ()  {
   }
   
   public virtual void  fadeOut ()  {
   }

   public virtual void  OnGUI ()  {
   }

   public virtual void  OnPressBlue ()  {
      Singleton<ModalManager>.Instance.Hide();
   }

   public virtual void  OnPressRed ()  {
      Singleton<ModalManager>.Instance.Hide();
   }
   
   public virtual void  dispTextMsg ()  {
      int size = textSize;
      // Uses the same size for the x and y scale, so "ll" gives 34 by 34, and z is left unchanged.
      // The message is copied only when this method runs, at Awake and OnStart.
      UnityEngine.Vector3 scale = lbl_message.transform.localScale;
      scale.y = size;
      lbl_message.transform.localScale = scale;
      scale = lbl_message.transform.localScale;
      scale.x = size;
      lbl_message.transform.localScale = scale;
      lbl_message.text = message;
   }
   
   public virtual void  Main ()  {
   }
}
