/*
 * Holds an alert message and font size in static fields shared by every alert window, and copies
 * them onto the label each time a window runs Awake or OnStart. Callers set the values first,
 * through setMessage, setTextSize, setMessageWithSize or setDefault, and then open the window. The
 * values are read only when the window starts, so changing them later does not update a window
 * already shown. The red button only hides the modal.
 */
using UnityEngine;
using System;

[Serializable]
public class N_COMM_ALERT : MonoBehaviour {
   
   public UILabel lbl_message;
   
   [NonSerialized]
   public static int textSize;
   
   
   public N_COMM_ALERT () {
   }
   
   public static void  setMessage ( string  txt  )  {
      message = txt;
   }
   
   public static void  setTextSize ( string  size  )  {
      // Maps size codes to font sizes: s is 20, m is 24, l is 29 and ll is 34. Any other code,
      // such as "xl", leaves the previous value unchanged.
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
   
   public static void  setMessageWithSize ( string  txt ,  string  size  )  {
      setMessage(txt);
      setTextSize(size);
   }

   [NonSerialized]
   public static string message = String.Empty;

   public virtual void  OnStart ()  {
      dispTextMsg();
   }
   
   public virtual void  Awake ()  {
      dispTextMsg();
   }
   
   public virtual void  OnPressRed ()  {
      Singleton<ModalManager>.Instance.Hide();
   }
   
   public virtual void  dispTextMsg ()  {
      int size = textSize;
      UnityEngine.Vector3 scale = lbl_message.transform.localScale;
      // The scale is written back after each axis is changed. For "m", x and y both become 24, and
      // z keeps its current value.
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
