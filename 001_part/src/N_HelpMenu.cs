/*
 * Help index window. Fill creates one row per entry in data.titles from lst_template under
 * lst_table, passes each row its title through FillData, and then repositions the table. The close
 * button is tagged 1000. OnPressBtn ignores codes above 999 and takes no action for the rest.
 * DidReceiveResponse has an empty body.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class N_HelpMenu : MonoBehaviour {
   
   public GenericButton btn_close;
   public UITable lst_table;
   public UnityEngine.Transform lst_template;
   public UnityEngine.Transform @delegate;
   
   private BinaryLoader.help_index_data data;
   
   /// <summary>
   /// Static and shared with N_HelpMenu_sub, which shows selectid_name as its title.
   /// </summary>
   [NonSerialized]
   public static int selectid_id;
   
   [NonSerialized]
   public static string selectid_name;
   
   
   
   public N_HelpMenu () {
   }
   
   public virtual void  Start ()  {
      btn_close.customMessage = string.Empty + 1000;
   }
   
   public virtual void  DidReceiveResponse ( BinaryLoader.help_index_data  ret  )  {
   }
   
   public virtual void  Fill ()  {
      int iLmt = data.titles.Length;
      for (int i = 0; i < iLmt; i++) {
         UnityEngine.Transform obj = (UnityEngine.Transform)UnityEngine.Object.Instantiate(lst_template);
         obj.parent = lst_table.transform;
         obj.localScale = UnityEngine.Vector3.one;
         // The row keeps its instantiated x and y, and z is set to -0.1.
         obj.localPosition = new UnityEngine.Vector3 (obj.localPosition.x, obj.localPosition.y, -0.1f);
         obj.gameObject.SetActive( true);
         // Rows are named by their index followed by "list", with no zero padding, such as "0list"
         // or "12list".
         obj.name = ""+i + "list";
         obj.SendMessage("FillData", data.titles[i]);
      }
      lst_table.Reposition();
   }

   public virtual void  OnPressBtn ( string  act_type  )  {
      int act = UnityBuiltins.parseInt(act_type);
      if (999 < act) {
         return;
      }
   }
   
   public virtual void  Main ()  {
   }
}
