/*
 * Polls the server for a friend-search match on FriendSearch.key. Update counts intervalTimer
 * down, and at zero OnIntervalTime queues the key and starts a FRIEND_SEARCH request. The reply
 * comes to DidReceiveResponse, which stores it, makes the next poll come after 5 seconds and
 * rebuilds the display. The state button's customMessage carries the matched public id to
 * OnButtonPressedRegister. Closing sends FRIEND_SEARCH_DEL and hides the modal.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class N_FriendSearch : MonoBehaviour {
   
   public UnityEngine.Transform template;
   public UITable content;
   public UISprite iconSpr;
   public UILabel nameLbl;
   public UILabel lblState;
   public GenericButton btnState;
   public UILabel btnLbl;
   public float intervalTimer;
   private BUTTON_ACTION action;
   private BinaryLoader.friend_search_data data;
   private Hashtable list;
   
   
   public N_FriendSearch () {
   }
   
   /// <summary>
   /// Awake sets 60 and Start then sets 5, so the first poll happens about 5 seconds after the
   /// window appears.
   /// </summary>
   public virtual void  Start ()  {
      intervalTimer = 5f;
   }
   
   public virtual void  Awake ()  {
      intervalTimer = 60f;
   }
   
   public virtual void  Update ()  {
      // Counts down by frame time. When the timer reaches zero or below, it resets to 60 before
      // polling, so without a reply the next poll comes a minute later.
      intervalTimer -= Time.deltaTime;
      if (0 < intervalTimer) {
         return;
      }
      else {
         intervalTimer = 60f;
         OnIntervalTime();
      }
   }
   
   public virtual void  Ondestroy ()  {
      intervalTimer = 60f;
   }
   
   public virtual void  DidReceiveResponse ( BinaryLoader.friend_search_data  d  )  {
      data = d;
      // After a reply, the next poll is due in 5 seconds instead of 60, so checks stay frequent
      // while results keep arriving.
      intervalTimer = 5f;
      ReFill();
   }
   
   public virtual void  ReFill ()  {
      // Only active children are destroyed, so inactive children under the table remain.
      // DestroyImmediate removes the rows at once, before Fill rebuilds them.
      if (list!=null) list.Clear();
      foreach (UnityEngine.Transform iter in content.children) {
         if (iter.gameObject.activeSelf) {
            UnityEngine.Object.DestroyImmediate( iter.gameObject);
         }
      }
      Fill();
   }
   
   /// <summary>
   /// Shows the player waiting on the same keyword (an empty record while nobody is); the button
   /// registers them while they are not yet a friend.
   /// </summary>
   public virtual void  Fill ()  {
      bool found = data.result.public_id != string.Empty;
      nameLbl.text = data.result.name;
      iconSpr.spriteName = found ? string.Empty + data.result.avatar : string.Empty;
      // A found record with pending 0 shows REGISTER_COMPLETED and hides the button. Pending 1 or
      // more shows REGISTER_UNREQUESTED and shows the button. An empty public id blanks the icon
      // and state and hides the button.
      lblState.text = found ? Text.Get((int)(data.result.pending < 1 ? TEXT.REGISTER_COMPLETED : TEXT.REGISTER_UNREQUESTED)) : string.Empty;
      btnState.customMessage = data.result.public_id;
      btnState.gameObject.SetActive(found && 1 <= data.result.pending);
   }
   
   /// <summary>
   /// Left-pads index with zeros to the number of digits in num. For example, index 7 with num 120
   /// counts 3 digits and returns "007". A num of 0 or less gives no padding.
   /// </summary>
   public virtual string  FormatName ( int  index ,  int  num  )  {
      // length of number of zero
      int num_of_zero = 0;
      
      for (; num > 0; num /= 10){
         num_of_zero ++;
      }
      
      string number = string.Empty + index;
      for (;number.Length < num_of_zero;number = "0" + number){
      }
      return number;
   }
   
   public virtual void  OnIntervalTime ()  {
      // Queues the search key into NetManager's input and then starts the request coroutine, which
      // presumably consumes that input.
      Singleton<NetManager>.Instance.input.Add(FriendSearch.key);
      StartCoroutine( Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_SEARCH,HUD_STATE.NONE,LOADING_TYPE.NONE));
   }
   
   public virtual void  OnButtonPressedEnd ( BUTTON_ACTION  act  )  {
      // Starts the delete request, stores the action and hides the modal. The coroutine runs on
      // this component.
      StartCoroutine( Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_SEARCH_DEL,HUD_STATE.NONE,LOADING_TYPE.NONE));
      action = act;
      Singleton<ModalManager>.Instance.Hide();
   }
   
   public virtual void  OnButtonPressedRegister ( string  msg  )  {
      // Queues the public id taken from the button's customMessage, and then the search key, in
      // that order, before starting the add request.
      Singleton<NetManager>.Instance.input.Add(msg);
      Singleton<NetManager>.Instance.input.Add(FriendSearch.key);
      StartCoroutine( Singleton<HudManager>.Instance.RequestConnection(CONNECTION_TYPE.FRIEND_SEARCH_ADD,HUD_STATE.NONE,LOADING_TYPE.NONE));
   }
   
   public virtual void  Main ()  {
   }
}
