/*
 * Handles the game's traffic with its server as Unity coroutines on a singleton component. A
 * request method reads its arguments from the shared input array, or from fields and static menu
 * state, fills a WWWForm and yields Send with the name of a callback. Send posts the form with the
 * session cookie and key, checks the common binary header through ReadHeader, and only then passes
 * the raw response bytes to the named callback through SendMessage. Callbacks decode their part
 * with BinaryLoader, update the db mirror, the output array or static menu fields, open menus or
 * popups, and then clear input and the BinaryLoader buffers. Results are reported through the
 * static success, error and maintenance fields, and the static busy flag lets only one request run
 * at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;
using B = Boo.Lang;

// デバイスからサーバーにリクエストして、サーバーからの応答(バイナリ)
// をデコードしてハッシュにを作ります。
// 上記の処理のどこかでエラーが起きた場合は、NetManager.successがfalse
// のままなので、それを見てutilに投げて、ErrorPopupを作り、
// それが消えたらApplication.Quit()に投げます。

[System.Serializable]
public class NetManager : Singleton<NetManager>{

   /// <summary>
   /// True from the moment Send posts until the response arrives. While it is set, a further Send
   /// returns at once with success false and error "Network busy" instead of queueing.
   /// </summary>
   [System.NonSerialized]
   public static bool busy = false;
   /// <summary>
   /// Outcome of the last exchange. Send clears it before posting and sets it once the header
   /// parses, and FormatError or a callback that finds a failure in the payload sets it back to
   /// false.
   /// </summary>
   [System.NonSerialized]
   public static bool success = false;
   /// <summary>
   /// Text of the last failure: a fixed message from Send or a callback, or the server's numeric
   /// error code turned into a string by ReadHeader. Send empties it when a request starts.
   /// </summary>
   [System.NonSerialized]
   public static string error = string.Empty;
   /// <summary>
   /// Set by ReadHeader from the header's maintenance flag; when true, the request fails and
   /// maintenance_start and maintenance_end hold the announced window.
   /// </summary>
   [System.NonSerialized]
   public static bool maintenance = false;
   /// <summary>
   /// Copied from the cancel argument at the very start of Send, before the busy check, so it
   /// reflects the most recent call even when that call was rejected.
   /// </summary>
   [System.NonSerialized]
   public static bool cancelable = false;
   /// <summary>
   /// Marks that a session exists. RequestSessionCallback, Init and MirrorDb set it; a header error
   /// 2 and a successful inherit transfer clear it, which makes the next Init request a new session
   /// first.
   /// </summary>
   [System.NonSerialized]
   public static bool initialized = false;
   /// <summary>
   /// Starts true and is set to false by ReadHeader when the header reports error 8; no method here
   /// sets it back.
   /// </summary>
   [System.NonSerialized]
   public static bool activated = true;

   /// <summary>
   /// When true, Dbg writes its argument to the Unity log; Send uses this to log each request URL.
   /// </summary>
   public bool debug = false; // debug mode
   /// <summary>
   /// Prefix for every endpoint path below, and for relative image, banner and link paths coming
   /// from the server.
   /// </summary>
   public string rootUrl = string.Empty; // server uri
   public string packageUrl = string.Empty;  // download file uri

   /// <summary>
   /// Sent as appver with each request and shown under the public ID. The User-Agent header copies
   /// it once in the constructor, while Send reads the field on every call.
   /// </summary>
   public string version = "1.0.0";
   public string officialWebsite = "http://www.wordgame.example";
   public string inquiryWebsite = "http://www.wordgame.example/contact";

   public int fakeUid = 0;

   /// <summary>
   /// Filled by InitCallback. The ID label splits it into groups of four, four and the rest, so the
   /// value must have at least eight characters.
   /// </summary>
   public string publicId = string.Empty;
   /// <summary>
   /// Path prefixes joined to rootUrl by the banner URL helpers, which append a sequence or product
   /// number and ".png".
   /// </summary>
   public string gachaBanner = "static/banner_gacha_";
   public string eventBanner = "static/banner_event_";
   public string inviteBanner = "static/banner_invite";
   /// <summary>
   /// Label that InitCallback fills with the formatted public ID and the version on a second line.
   /// </summary>
   public UILabel publicIdLbl;

   /* Url Constants */
   private string setScoreUrl = "score/send";
   /// <summary>
   /// Endpoint paths relative to rootUrl. Some serve several requests: friendsAddUrl is used for
   /// add, approve and both refer calls, friendsRemoveUrl for dissolve and reject, friendsSearchUrl
   /// for both ID searches, shopGetlistUrl for the shop, exchange and gashapon lists told apart by
   /// the shop field, shopBuyUrl for exchanges and AP recovery, and equipwordlistUrl for both word
   /// list calls.
   /// </summary>
   private string initUrl = "app/init";
   private string sessionUrl = "app/session";
   private string registerUrl = "app/register";
   private string notificationScriptUrl = "notification/script";
   private string notificationListUrl = "notification/";
   private string notificationHistoryUrl = "notification/history";
   private string notificationAgreementUrl = "notification/agreement";
   private string notificationCommodityUrl = "notification/commodity";
   private string createInheritSessionUrl = "inherit/init";
   private string transferInheritSessionUrl = "inherit/transfer";
   private string getHiscoreUrl = "quest/highscore";
   private string questStartUrl = "quest/start";
   private string questClearUrl = "quest/clear";
   private string questFailUrl = "quest/fail";
   private string questScoresUrl = "quest/scores";
   private string getPresentListUrl = "present/getlist";
   private string acceptPresentUrl = "present/accept";
   private string acceptAllPresentsUrl = "present/acceptall";
   private string changeNameUrl = "app/changename";
   private string friendsSearchInitUrl = "friend/init";
   private string friendsSearchUrl = "friend/search";
   private string friendsAddUrl = "friend/add";
   private string friendsRemoveUrl = "friend/remove";
   private string friendsSearchCloseUrl = "friend/close";
   private string friendsGetlistUrl = "friend/getlist";
   private string friendsGetrequestUrl = "friend/getrequest";
   private string friendsSendUrl = "friend/send";
   private string friendPickupUrl = "friend/pickup";
   private string friendsInvitedUrl = "friend/invited";
   private string serialGetlistUrl = "serial/getlist";
   private string serialUsedUrl = "serial/used";
   private string HelpInfoUrl = "help/info";
   private string HelpMainUrl = "help/index";
   private string HelpSubUrl = "help/page";
   private string shopGetlistUrl = "shop/products";
   private string equipSetUrl = "equip/set";
   private string equipwordlistUrl = "equip/wordlist";
   private string shopBuyUrl = "shop/buy";
   private string shopPurchaseUrl = "shop/purchase";
   private string mirrorDbUrl = "app/db";
   private string drawLotteryUrl = "lottery/draw";
   private string encyclopediaUrl = "app/encyclopedia";
   private string loginBonusUrl = "app/login";
   private string continueUrl = "quest/use_continue";
   private string storyUrl = "app/story";
   private string eventListUrl = "event/getlist";
   private string eventDailyUrl = "event/getdaily";

   private string equipLevelUpUrl = "equip/levelup";
   private string equipSimulateUrl = "equip/simulate";

   /* Status */
   private Transform indicator;
   /// <summary>
   /// Counts RequestSession calls since the last nonempty session id. SetSessionId resets it to 0;
   /// once it exceeds authorizationMaxAttempts, RequestSession fails without sending. With the
   /// default of 5, the sixth call in a row is refused.
   /// </summary>
   private int authTimeOut = 0;
   public int authorizationMaxAttempts = 5;

   /// <summary>
   /// Unix epoch used by GetDate and GetTimestamp. Its kind is unspecified, which ToLocalTime
   /// treats as UTC, so server timestamps come out in device local time.
   /// </summary>
   private System.DateTime epoch = new System.DateTime(1970,1,1,0,0,0,0);
   public FelloPush felloPush = null;

   /// <summary>
   /// Headers passed to every WWW post. The constructor sets Content-Type and User-Agent;
   /// SetSessionId adds, replaces or removes the Cookie entry.
   /// </summary>
   private Hashtable header;
   /// <summary>
   /// Current session cookie value. SetSessionId keeps it, the PlayerPrefs key "PHPSESSID" and the
   /// Cookie header in step.
   /// </summary>
   public string PHPSESSID = string.Empty;
   /// <summary>
   /// Key received from the session request and sent as keychk by Send; it is empty until
   /// RequestSessionCallback has run.
   /// </summary>
   public string sessionKey = string.Empty;
   public bool isRegistered = false;
   public string userName = string.Empty;
   public string inheritId = string.Empty;
   /// <summary>
   /// Tutorial progress from the init response; InitCallback wipes all PlayerPrefs when it is below
   /// 10.
   /// </summary>
   public int tutorialStatus = 100;
   /// <summary>
   /// Local mirror of server state. MirrorDbCallback creates it when it is null; ReadHeader and
   /// many callbacks write tables and counters into it, so it has to exist before those run.
   /// </summary>
   public DB db = null;

   /// <summary>
   /// Accumulates overlimit_struct0 entries from quest clears and accepted presents; callbacks here
   /// only append to it.
   /// </summary>
   public Array overlimit = null;
   /// <summary>
   /// Public id of the helper chosen for the next quest, sent as friend by QuestStart.
   /// </summary>
   public string selectedFriend = string.Empty;
   public UnitDescriptor friendData = null;
   /// <summary>
   /// Helpers offered for a quest, keyed by public id; PickupFriendCallback clears and refills it.
   /// </summary>
   public Hashtable friendList = null;
   /// <summary>
   /// Public id with the highest hp + attack + heal among the picked-up helpers, or empty when none
   /// scores above zero.
   /// </summary>
   public string recommendedFriend = string.Empty;
   /// <summary>
   /// Per-quest item flags. QuestStartCallback sets entries by the item byte taken as a 0-based
   /// index, while CheckFlag takes a 1-based number; ResetFlags clears them before each quest
   /// start.
   /// </summary>
   public bool[] questItemFlags = new bool[11];
   /// <summary>
   /// Bit field copied from the response header; CheckGenericFlag reads single bits from it.
   /// </summary>
   public int genericFlags = 0;
   /// <summary>
   /// Set by ReadHeader when the present count changes; Send consumes it after the callback and
   /// reloads the HUD once.
   /// </summary>
   private bool reloadHud = false;

   // input is for setting parameters to Send() or its callback, to avoid
   // huge amount of method overloadings.
   public Array input = null;
   /// <summary>
   /// Results passed back to the code that started a request. Send clears it before posting, and
   /// callbacks append values in a fixed order, so it must be read before the next request starts.
   /// </summary>
   public Array output = null;
   /// <summary>
   /// Maintenance window in local time, filled by ReadHeader and formatted by GetMaintenanceInfo.
   /// </summary>
   public System.DateTime maintenance_start;
   public System.DateTime maintenance_end;
   [System.NonSerialized]
   public static bool downloadPackage = false;
   /// <summary>
   /// Remembers CheckLoginBonus's banner argument so the callback knows whether to read banner
   /// data.
   /// </summary>
   public bool getBanner = false;

   /// <summary>
   /// One label for scheduling and cancelling, so a new AP notification and its cancellation refer
   /// to the same entry.
   /// </summary>
   private string localPushLabel = "ap_max";

   /// <summary>
   /// Builds the request headers once, before any request; the session cookie is added later by
   /// SetSessionId.
   /// </summary>
   public NetManager() {
      header = new Hashtable {
         { "Content-Type", "application/x-www-form-urlencoded" },
         { "User-Agent", "KotodamaUnity (Version:"+version+", Device:"+Application.platform+")" }
      };
   }

   public virtual void Awake () {}

   public virtual void Start() {
		// Takes the push component from the first child transform, so that child must carry a
		// FelloPush component.
		felloPush = (FelloPush)transform.GetChild(0).GetComponent("FelloPush");

      // The shared arrays are created here; methods that touch input, output or overlimit rely on
      // Start having run.
      input = new Array();
      output = new Array();
      overlimit = new Array();

      friendList = new Hashtable();
// リワードボタンバッファの初期化
      RewardMenu.newBuffer = new Array();
		// Starts each run without a cookie and deletes any stored one. The PlayerPrefs key that
		// Init and MirrorDb look for therefore exists only after a response in this run has set a
		// cookie.
		SetSessionId(string.Empty);
   }

   public virtual void Update () {}

	/// <summary>
	/// An empty id deletes the stored cookie and the Cookie header. Any other id resets the
	/// authorization attempt counter, stores the id and sets the header. Both paths save
	/// PlayerPrefs at once.
	/// </summary>
	public virtual void SetSessionId(string sessid) {
		PHPSESSID = sessid;
		if (sessid == string.Empty) {
			PlayerPrefs.DeleteKey("PHPSESSID");
			header.Remove("Cookie");
		} else {
			authTimeOut = 0;
			PlayerPrefs.SetString("PHPSESSID", PHPSESSID);
			// Replaces an existing Cookie entry rather than adding a second one, which
			// Hashtable.Add would reject for a duplicate key.
			if (header.ContainsKey("Cookie"))
				header["Cookie"] = "PHPSESSID=" + PHPSESSID;
			else
				header.Add("Cookie", "PHPSESSID=" + PHPSESSID);
		}
		PlayerPrefs.Save();
	}

   /// <summary>
   /// Drops pending request arguments and the BinaryLoader buffers, for use when a flow is
   /// abandoned before its callback clears them.
   /// </summary>
   public virtual void Cleanup() {
		input.Clear();
      BinaryLoader.Clean();
   }

   /// <summary>
   /// Starts the request without waiting and without a callback; only the shared status fields show
   /// the result.
   /// </summary>
   public virtual void Send(string url, WWWForm form) {
      StartCoroutine (Send (url, form, string.Empty));
   }

   /// <summary>
   /// Waits for the full request, not cancelable.
   /// </summary>
   public virtual IEnumerator Send(string url, WWWForm form, string callback) {
      yield return StartCoroutine (Send (url, form, callback, false));
   }

   /// <summary>
   /// Core request path. Reject if busy, reset the status fields, show the connecting indicator,
   /// add appver and keychk, post, then pick up a new session cookie from the response. An empty
   /// body or a header that ReadHeader rejects leaves success false and skips the callback.
   /// Otherwise success becomes true and the callback runs synchronously before the indicator is
   /// hidden and the HUD is reloaded.
   /// </summary>
   public virtual IEnumerator Send (string url, WWWForm form, string callback, bool cancel) {

      cancelable = cancel;

      // A rejected call leaves output, error state and the indicator of the running request
      // untouched, apart from success and error.
      if (busy) {
         success = false;
         error = "Network busy";
         yield break;
      }

      // Clearing here means any values from the previous request are gone as soon as the next
      // request starts.
      if (!B.Runtime.RuntimeServices.EqualityOperator(output, null)) 
         output.Clear();

      error = string.Empty;
      maintenance = false;
      busy = true;
      success = false;

      // The first request creates the "Connecting" prefab from the pool and keeps it; later
      // requests only reactivate it.
      if(indicator) indicator.gameObject.SetActive(true);
      else indicator = Singleton<PrefabPool>.Instance.Instantiate("Connecting");

      // The fields are added to the caller's form, so reusing one form for a second Send would add
      // them again.
      form.AddField("appver", version);
      form.AddField("keychk", sessionKey);
      Dbg(rootUrl + url);

      // Passing form.data makes WWW send a POST with the shared headers, including the session
      // cookie when one is set.
      WWW w = new WWW(rootUrl + url, form.data, header);

      yield return w;
      // busy is cleared before the callback runs, so a callback can start the next request.
      busy = false;

      // On a transport error the message goes into a PlayerPrefs ring of error_log_N entries. For
      // example, with count 3 it writes error_log_3 and stores 4; when the count reaches
      // Utils.MAX_ERROR_LOG it wraps to 0 and overwrites the oldest entries.
      if (!System.String.IsNullOrEmpty(w.error)) {

         error = "Network Error";
			int log_count = 0;
			if (PlayerPrefs.HasKey("error_log_count"))
				log_count = PlayerPrefs.GetInt("error_log_count");
			PlayerPrefs.SetString("error_log_" + log_count, w.error);
			log_count++;
			if (log_count >= Utils.MAX_ERROR_LOG)
				log_count = 0;
			PlayerPrefs.SetInt("error_log_count", log_count);

      } else {

         // The header is split on ';' and each part on '='. "PHPSESSID=abc; path=/" gives
         // ("PHPSESSID","abc") and (" path","/"), which are trimmed; only the PHPSESSID pair is
         // used, and parts without '=' are skipped by the length check.
         if (w.responseHeaders.ContainsKey("SET-COOKIE")) {
            string[] cookies = w.responseHeaders["SET-COOKIE"].Split(";"[0]);
				foreach (string cookie in cookies) {
					string[] pair = cookie.Split("="[0]);
					if (pair.Length < 2)
						continue;
					pair[0] = pair[0].Trim();
					pair[1] = pair[1].Trim();
					if (pair[0] == "PHPSESSID") {
						Debug.Log("Session id received.");
						SetSessionId(pair[1]);
					}
				}
         }

         // An empty body is reported without parsing, so ReadHeader never sees zero bytes.
         if (w.bytes.Length == 0) {
				error = "Empty Reponse.";
         } else if (ReadHeader(w.bytes)) {
				success = true;
            // The callback name is resolved by SendMessage on this GameObject and gets the whole
            // response, header included; an empty name means nothing is called.
            if (callback != string.Empty)
               SendMessage(callback, w.bytes);
         }
      }

      // セッションを無効にしたときにトップに戻す時にはこれを通さないと
      // かなり後にBackMenuButtonを押した時に、バグる。
      indicator.gameObject.SetActive(false);
      // Uses the flag ReadHeader set, after the callback, so the HUD reads the already updated
      // present count.
      if (reloadHud) {
         reloadHud = false;
         Singleton<HudManager>.Instance.ReloadData();
      }
   }

   /// <summary>
   /// Shared catch handler for the callbacks. It undoes the success Send set, marks the response as
   /// inconsistent, frees the parser buffers and logs the caller's name with the exception message.
   /// </summary>
   public virtual void FormatError(System.Exception err, string caller) {
      success = false;
      error = "Inconsistent response.";
      BinaryLoader.Clean();
      Debug.LogWarning(caller + ": " + err.Message);
   }

   /// <summary>
   /// Parses the common header of every response. It returns false for maintenance, for a nonzero
   /// error code or for a header that cannot be parsed. On success it updates server time, the
   /// present and request counters, genericFlags and downloadPackage. The return value decides
   /// whether Send calls the callback.
   /// </summary>
   public virtual bool ReadHeader(byte[] response) {
      BinaryLoader.header_data header;
      try {
         header = BinaryLoader.get_header(response);
      } catch (System.Exception ex) {
         FormatError(ex, "ReadHeader");
         return false;
      }

      // The maintenance flag is checked before the error code, so a maintenance response reports
      // maintenance with an empty error string.
      maintenance = header.maintenance.flag == 1;

      if (maintenance) {
         // The window bounds are Unix seconds, turned into local times with GetDate.
         BinaryLoader.maintenance_data m_header = BinaryLoader.get_maintenance(response);
         maintenance_start = GetDate(m_header.maintenance.started_at);
         maintenance_end = GetDate(m_header.maintenance.finished_at);
         BinaryLoader.Clean();
         return false;
      }

      // Any positive code fails the request. Code 2 also drops the session so that Init starts
      // over, and code 8 clears activated; other codes only set error.
      if(header.error > 0){
			if (header.error == 2) {
				Debug.Log("UNAUTHORIZED");
				initialized = false;
				SetSessionId(string.Empty);
			} else if (header.error == 8) {
				Debug.Log("DEACTIVATED");
				activated = false;
			}
         // For example, code 2 leaves error as "2".
         error = string.Empty + header.error;

		   BinaryLoader.Clean();
         return false;
      }

      // The server clock is taken from each successful header, before any callback reads
      // time-dependent data.
      Singleton<TimeManager>.Instance.SetServerTime(header.server_time);
      
      // Compared before overwriting, so a change in the present count schedules one HUD reload at
      // the end of Send.
      if (db._present_count != header.present_count)
         reloadHud = true;

      db._present_count = header.present_count;
      db._request_count = header.request_count;

      genericFlags = header.flags;

      // True only when a package was downloaded before (time above 0) and the server's package is
      // newer. For example, 100 against 150 gives true, and 0 against 150 gives false.
      downloadPackage = false;
      if (TimeManager.packageDownloadTime > 0 && TimeManager.packageDownloadTime < header.pack_update_time)
         downloadPackage = true;

      return true;
   }


   /// <summary>
   /// Counts the attempt, refuses once the limit is exceeded, and otherwise sends the device
   /// identifier and model. A session cookie in the response is stored by Send.
   /// </summary>
   public virtual IEnumerator RequestSession() {

      authTimeOut++;
      if (authTimeOut > authorizationMaxAttempts) {
         success = false;
         error = "Authorization Failed";
         yield break;
      }

      WWWForm form = new WWWForm();
      form.AddField("unique_id", SystemInfo.deviceUniqueIdentifier);
      form.AddField("os", 1); // iPhone
      form.AddField("model", SystemInfo.deviceModel);

      yield return StartCoroutine (Send (sessionUrl, form, "RequestSessionCallback"));
   }

   /// <summary>
   /// Keeps the key that later requests send as keychk and marks the client initialized.
   /// </summary>
   public virtual void RequestSessionCallback(byte[] response) {
      try {
         BinaryLoader.session_data session = BinaryLoader.get_session(response);
         sessionKey = session.key;
         initialized = true;
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "RequestSessionCallback");
      }
   }

   /// <summary>
   /// Order matters: request a session when none exists, then apply any cookie stored since Start,
   /// then send init. A purchase saved as unfinished is sent with it so the server can recover it.
   /// </summary>
   public virtual IEnumerator Init() {
      if (!initialized)
         yield return StartCoroutine(RequestSession());

		// After RequestSession this picks up the cookie Send just stored, and marks the client
		// initialized even when the session request failed but a cookie exists.
		if (PlayerPrefs.HasKey("PHPSESSID")) {
			SetSessionId(PlayerPrefs.GetString("PHPSESSID"));
			initialized = true;
		}

		WWWForm form = new WWWForm();
		// purchase情報があるか? 
		if(PlayerPrefs.HasKey("purchase_save") && PlayerPrefs.GetInt("purchase_save") == 1){
			// These keys and the id, p and r field names match what ShopBuyBallOk sends, so a
			// recovered purchase looks the same as a normal one, with recover added.
			int type = PlayerPrefs.GetInt("purchase_item");
			int platform = PlayerPrefs.GetInt("purchase_platform");
			string receipt = PlayerPrefs.GetString("purchase_receipt");
			
			// 送信して、recoverすることをあらわすフラグをリクエストに乗せる
			form.AddField("recover", 1);
			form.AddField("id", type);
			form.AddField("p", platform);
			form.AddField("r", receipt);
		}
		yield return StartCoroutine(Send(initUrl, form, "InitCallback"));
	}

// Callbacks

   public virtual void InitCallback(byte[] response) {
      try {
         if (CheckGenericFlag(2) != 0) {
            success = false;
         } else {
            BinaryLoader.init_data data = BinaryLoader.get_init(response);
            publicId = data.public_id;
            // For example, public id "123456789012" with version "1.0.0" shows "ID:1234.5678.9012"
            // and "v1.0.0" on the next line.
            publicIdLbl.text = "ID:" + publicId.Substring(0,4) + "." + publicId.Substring(4,4) + "." + publicId.Substring(8) + "\nv" + version;

            isRegistered = data.registered == 1;
            userName = data.name;
            inheritId = data.inherit_id;
		      tutorialStatus = data.tutorial;
  
		      // initリクエストから復帰した時に、レシートなし(通常のセーブ)で
		      // チュートリアルに戻った場合は、全削除して初めから。
		      if (tutorialStatus < 10)
			      PlayerPrefs.DeleteAll();

		      // サーバーから情報を取得したら、購入保存データは削除する

		      PlayerPrefs.SetInt("purchase_save", 0);
		      // DeleteAll also removes the stored cookie and error logs; purchase_save is written
		      // back as 0 in the same save.
		      PlayerPrefs.Save();

		      Singleton<TimeManager>.Instance.PackageListDownloaded();
         }

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "InitCallback");
      }
   }

   /* 連続クリアの為の情報取得
    */

   public virtual IEnumerator GetScoreList(int area){
      // ここでScore連続クリアの為の積み重ねをクリアしておく。
      Stage.ResetNetScore();

      // input must hold the quest ids. The callback pairs the i-th returned score with input[i],
      // so input must not change until the response arrives.
      WWWForm form = new WWWForm();
      form.AddField ("list", input.Join(","));
		form.AddField ("tutorial", TutorialManager.scene);
      yield return StartCoroutine(Send (getHiscoreUrl, form, "GetScoreListCallback"));
   }

   /// <summary>
   /// Adds scores only for quest ids not yet in Stage.netscore, so an id already filled keeps its
   /// first score.
   /// </summary>
   public virtual void GetScoreListCallback(byte[] response) {
      try {
         BinaryLoader.quest_score_data list = BinaryLoader.get_quest_score(response);
         for (int i = 0; i < list.scores.Length; i++)
         if (!Stage.netscore.ContainsKey(input[i])) 
            Stage.netscore.Add(input[i], list.scores[i]);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetScoreListCallback");
      }
   }

   /// <summary>
   /// The modal is shown before the request so the callback can find its ScriptedNotification
   /// component on the current window. GetAgreementDetail and GetCommodityDetail use the same
   /// callback.
   /// </summary>
   public virtual IEnumerator GetScriptedNotification(int id) {
      Singleton<ModalManager>.Instance.Show(MODAL_TYPE.SCRIPTED_NOTIFICATION, Singleton<HudManager>.Instance.transform, true, 2);
      WWWForm form = new WWWForm();
      form.AddField("nid", id);
      yield return StartCoroutine(Send(notificationScriptUrl, form, "GetScriptedNotificationCallback"));
   }

   public virtual IEnumerator GetAgreementDetail() {
      Singleton<ModalManager>.Instance.Show(MODAL_TYPE.SCRIPTED_NOTIFICATION, Singleton<HudManager>.Instance.transform, true, 2);
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(notificationAgreementUrl, form, "GetScriptedNotificationCallback"));
   }

   public virtual IEnumerator GetCommodityDetail() {
      Debug.Log("* GetCommodityDetail");
      Singleton<ModalManager>.Instance.Show(MODAL_TYPE.SCRIPTED_NOTIFICATION, Singleton<HudManager>.Instance.transform, true, 2);
      // Sent as nid, the same field name GetScriptedNotification uses.
      string platformExt = "6";
      Debug.Log("platformExt :" + platformExt);
      WWWForm form = new WWWForm();
      form.AddField("nid", platformExt);
      yield return StartCoroutine(Send(notificationCommodityUrl, form, "GetScriptedNotificationCallback"));
   }

   /// <summary>
   /// Builds the notification from a script list: an entry of type 0 adds text from string_list at
   /// its id, type 1 starts an image load from image_list at its id, and other types are skipped.
   /// Images finish loading after this method returns.
   /// </summary>
   public virtual void GetScriptedNotificationCallback(byte[] response) {
      try {
         BinaryLoader.notification_script_data script = BinaryLoader.get_notification_script(response);

         ScriptedNotification sn = (ScriptedNotification)Singleton<ModalManager>.Instance.window.GetComponent("ScriptedNotification");
         sn.InitNotification(script.notification.type);

         sn.SetTitle(script.notification.title);
         for (int i = 0; i < script.script.Length; i ++) {
            byte type = script.script[i].type;
            if (type == 0) {
               sn.SetString(script.string_list[script.script[i].id].content,
                  script.string_list[script.script[i].id].size,
                  script.string_list[script.script[i].id].color,
                  script.string_list[script.script[i].id].link);

            }else if (type == 1){
               // 画像の取得
               StartCoroutine(sn.SetImage(rootUrl + script.image_list[script.script[i].id].url,
                        (int)script.image_list[script.script[i].id].w,
                        (int)script.image_list[script.script[i].id].h,
								script.image_list[script.script[i].id].link));
            }
         }
         
        input.Clear();
        BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetScriptedNotificationCallback");
      }
   }



   /// <summary>
   /// Shown first so the callback can reach the NotificationList component; news entries are added
   /// at once, banners load as coroutines.
   /// </summary>
   public virtual IEnumerator GetNotificationList() {
      Singleton<ModalManager>.Instance.Show(MODAL_TYPE.NOTIFICATION_LIST, Singleton<HudManager>.Instance.transform, true, 1);
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(notificationListUrl, form, "GetNotificationListCallback"));
   }

   public virtual void GetNotificationListCallback(byte[] response) {
      try {
         BinaryLoader.notification_index_data script = BinaryLoader.get_notification_index(response);
         NotificationList nl = (NotificationList)Singleton<ModalManager>.Instance.window.GetComponent("NotificationList");
         for (int i = 0; i < script.news.Length; i ++)
            nl.SetNews(script.news[i].id, script.news[i].title, GetDate(script.news[i].displayed_at), script.news[i].type);
         for (int i = 0; i < script.banners.Length; i ++)
            StartCoroutine(nl.SetBanner(rootUrl + script.banners[i].image_url, script.banners[i].link_url));
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetNotificationListCallback");
      }
   }



   /// <summary>
   /// The history window is shown without the flag the other notification modals pass, and its
   /// callback fills only news, no banners.
   /// </summary>
   public virtual IEnumerator GetNotificationHistory() {
      Singleton<ModalManager>.Instance.Show(MODAL_TYPE.NOTIFICATION_LIST_ALL, Singleton<HudManager>.Instance.transform, false);
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(notificationHistoryUrl, form, "GetNotificationHistoryCallback"));
   }


   public virtual void GetNotificationHistoryCallback(byte[] response) {
      try {
         BinaryLoader.notification_history_data script = BinaryLoader.get_notification_history(response);
         NotificationListAll nl = (NotificationListAll)Singleton<ModalManager>.Instance.window.GetComponent("NotificationListAll");
         for (int i = 0; i < script.news.Length; i ++)
            nl.SetNews(script.news[i].id, script.news[i].title, GetDate(script.news[i].displayed_at), script.news[i].type);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetNotificationHistoryCallback");
      }
   }

   /// <summary>
   /// Sends the userName field, which the caller sets first. A rejected name leaves success true
   /// from Send and is shown only through the popup.
   /// </summary>
   public virtual IEnumerator Register() {
      WWWForm form = new WWWForm();
      form.AddField("name", userName);
      yield return StartCoroutine(Send(registerUrl, form, "RegisterCallback"));
   }

   public virtual void RegisterCallback(byte[] response) {
      try {
         bool result = BinaryLoader.get_success(response).success == 1;

         if (result) {
            Singleton<ModalManager>.Instance.Hide();
            isRegistered = true;
            input.Clear(); // 名前記憶のためこっそりクリア
         } else {
            Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.LOGIN_NAME_ASK_INVALID, MODAL_TYPE.NONE), TEXT.CLOSE, BUTTON_ACTION.CLOSE);
         }
			BinaryLoader.Clean();
		} catch (System.Exception ex) {
			FormatError(ex, "RegisterCallback");
		}
	}

   /// <summary>
   /// input[0] is the password. The callback appends the expiry time, in local time, as output[0]
   /// and shows the caution popup.
   /// </summary>
   public virtual IEnumerator CreateInheritSession() {
      WWWForm form = new WWWForm();
      form.AddField("password", input[0] as string);
      yield return StartCoroutine(Send(createInheritSessionUrl, form, "CreateInheritSessionCallback", true));
   }

   public virtual void CreateInheritSessionCallback(byte[] response) {
      try {
         BinaryLoader.inherit_init_data data = BinaryLoader.get_inherit_init(response);

         output.Add(GetDate(data.expire_at));

         Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.INHERIT_SESSION_CAUTION, MODAL_TYPE.NOTIFICATION_INHERIT_CAUTION), TEXT.OK, BUTTON_ACTION.INHERIT_SESSION_COMPLETE);

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "CreateInheritSessionCallback");
      }
   }

   /// <summary>
   /// input[0] is the inherit id and input[1] the password. On success the callback drops the
   /// current session and schedules the HUD action for a first visit, so the next Init starts a new
   /// session.
   /// </summary>
   public virtual IEnumerator TransferInheritSession() {
      WWWForm form = new WWWForm();
      form.AddField("id", input[0] as string);
      form.AddField("password", input[1] as string);
      yield return StartCoroutine(Send(transferInheritSessionUrl, form, "TransferInheritSessionCallback"));
   }

   public virtual void TransferInheritSessionCallback(byte[] response) {
      try {
         BinaryLoader.success_data data = BinaryLoader.get_success(response);

         if (data.success > 0) {
            initialized = false;
            SetSessionId(string.Empty);
            Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.MAIN_MAP_ON_FIRST_VISIT_PLAY_PACK;
            Singleton<ModalManager>.Instance.Hide();
         } else {
            Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.SAVE_SESSION_INVALID, MODAL_TYPE.NONE), TEXT.CLOSE, BUTTON_ACTION.CLOSE);
         }

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "TransferInheritSessionCallback");
      }
   }

   /// <summary>
   /// Each string in input is sent as its own field with value 1, and "all" asks for every table. A
   /// session cookie stored this run is applied first when the client is not yet initialized.
   /// </summary>
   public virtual IEnumerator MirrorDb() {
		if (!initialized && PlayerPrefs.HasKey("PHPSESSID")) {
			SetSessionId(PlayerPrefs.GetString("PHPSESSID"));
			initialized = true;
		}
      WWWForm form = new WWWForm();
      foreach (string db in input) {
         form.AddField(db, 1);
      }
      yield return StartCoroutine(Send(mirrorDbUrl, form, "MirrorDbCallback"));
   }

   /// <summary>
   /// Creates db on first use, then decodes each requested table from the same response. Names
   /// outside the eight known ones are ignored. For "all" the fixed list is used and the user name,
   /// registration and inherit id are copied out of the new user table.
   /// </summary>
   public virtual void MirrorDbCallback(byte[] response) {
      if (System.Object.Equals(db, null))
         db = new DB();

      Array requests = new Array();
      bool all = false;

      // Only input[0] is checked, so "all" must come first; input cannot be empty here.
      if (B.Runtime.RuntimeServices.EqualityOperator(input[0], "all")) {
         all = true;
         requests.Add("user");
         requests.Add("status");
         requests.Add("units");
         requests.Add("quests");
         requests.Add("matrices");
         requests.Add("flow");
         requests.Add("items");
         requests.Add("mission");
      } else {
         // In this case requests is the input array itself, so the Clear below also empties input.
         requests = input;
      }

		foreach (string i in requests) {
			switch (i) {
			case "user":
				db._user = BinaryLoader.get_db_user(response);
				break;
			case "status":
				db._status = BinaryLoader.get_db_status(response);
				break;
			case "units":
				db._units = BinaryLoader.get_db_units(response);
				break;
			case "quests":
				db._quests = BinaryLoader.get_db_quests(response);
				break;
			case "matrices":
				db._matrices = BinaryLoader.get_db_matrices(response);
				break;
			case "flow":
				db._flow = BinaryLoader.get_db_flow(response);
				break;
			case "items":
				db._items = BinaryLoader.get_shop_list(response);
				break;
			case "mission":
				db._mission = BinaryLoader.get_friend_mission(response);
				break;
			}
		}

      if (all) {
         userName = db.user().name;
         isRegistered = db.user().registered == 1;
         inheritId = db.user().inherit_id;
      }

      requests.Clear();
      requests = null;
      input.Clear();
      BinaryLoader.Clean();
   }

   /// <summary>
   /// input[0] must be a boxed int quest id and input[1] the item list string. ResetFlags runs
   /// before posting so the flags show only this quest's items.
   /// </summary>
   public virtual IEnumerator QuestStart() {
      WWWForm form = new WWWForm();
      int qid = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      string items = input[1] as string;
      form.AddField("qid", qid);
      form.AddField("items", items);
      form.AddField("set", Singleton<HudManager>.Instance.selectedSet);
      if (TutorialManager.activated) 
         form.AddField("tutorial", TutorialManager.scene);
      form.AddField("friend", selectedFriend);
      ResetFlags();
      yield return StartCoroutine(Send(questStartUrl, form, "QuestStartCallback"));
   }

   /// <summary>
   /// Reads status, the quest start data and the word list from one response. Item flags and hint
   /// are set, then Dictionary is rebuilt with the words the selected set's character can use.
   /// </summary>
   public virtual void QuestStartCallback(byte[] response) {
      BinaryLoader.quest_start_data buf;
      try {
         db._status = BinaryLoader.get_db_status(response);
         buf = BinaryLoader.get_quest_start(response);
         Singleton<WordEffect>.Instance.hint = buf.special;
         // Each item byte is used directly as an index, so an item value must be below 11.
         foreach (byte item in buf.items)
            questItemFlags[item] = true;
         BinaryLoader.equip_wordlist_data buf2 = BinaryLoader.get_equip_wordlist(response);
         N_Skill_explain.setWordsData(buf2);

         Dictionary.wordlist.Clear();
         Dictionary.wordkeys.Clear();
         // A word is kept when its lv is not 0, lv - 1 is at most the character unit's level and
         // its key is new. With unit level 5, lv 6 passes, lv 7 fails and lv 0 is always dropped;
         // duplicate keys keep the first entry.
         for (int i=0; i<buf2.wordlist.Length; i++) {
            if (buf2.wordlist[i].lv != 0 && (buf2.wordlist[i].lv-1) <= db.units()[(int)db.sets()[Singleton<HudManager>.Instance.selectedSet].chara_unit_id].level 
                && !Dictionary.wordlist.ContainsKey(buf2.wordlist[i].key)) {
               Dictionary.wordlist.Add(buf2.wordlist[i].key, buf2.wordlist[i]);
               Dictionary.wordkeys.Add(buf2.wordlist[i].key);
            }
         }
 
         db._status.status.current_set = Singleton<HudManager>.Instance.selectedSet;
         
         input.Clear();
         BinaryLoader.Clean();

      } catch (System.Exception ex) {
         FormatError(ex, "QuestStartCallback");
      }
   }

   /// <summary>
   /// input[0..3] must be boxed ints for qid, score, exp and money. The other fields come from
   /// HudManager counters and the words WordEffect recorded as used.
   /// </summary>
   public virtual IEnumerator QuestClear() {
      int qid = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      int score = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[1]);
      int exp = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[2]);
      int money = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[3]);
      string words = Singleton<WordEffect>.Instance.GetUsed();
      WWWForm form = new WWWForm();
      form.AddField("qid", qid);
      form.AddField("score", score);
      form.AddField("exp", exp);
      form.AddField("money", money);
      form.AddField("words", words);

      form.AddField("char", Singleton<HudManager>.Instance.statCharCount);
      form.AddField("summon", Singleton<HudManager>.Instance.statSummonCount);
      form.AddField("combo", Singleton<HudManager>.Instance.statComboCount);
      form.AddField("color", Singleton<HudManager>.Instance.statColorCount);
      form.AddField("miss", Singleton<HudManager>.Instance.statMissCount);
      form.AddField("success", Singleton<HudManager>.Instance.statSuccessCount);


      // Longest and average word length come from statWordLength. For lengths 3, 5 and 4, longest
      // is 5 and total 12 over 3 words sends "4".
      int longest = 0;
      int total = 0;
      int count = 0;
      foreach (int i in Singleton<HudManager>.Instance.statWordLength) {
         if (i > longest)
            longest = i;
         total += i;
         count ++;
      }
      form.AddField("longest", longest);
      form.AddField("average", string.Empty + (total * 1.0f / (count * 1.0f)));


      form.AddField("friend", Singleton<HudManager>.Instance.statFriendSummonCount);
      form.AddField("special", Singleton<HudManager>.Instance.statSpecialCount);
      // The drops field is sent only when something dropped.
      if (Singleton<HudManager>.Instance.drops.length > 0)
         form.AddField("drops", Singleton<HudManager>.Instance.drops.Join(","));
		if (TutorialManager.activated)
			form.AddField ("tutorial", TutorialManager.scene);


      // Missed and successful words go as comma-joined lists.
      form.AddField("mw", Singleton<HudManager>.Instance.statMissWords.Join(","));
      form.AddField("sw", Singleton<HudManager>.Instance.statSuccessWords.Join(","));



      yield return StartCoroutine(Send(questClearUrl, form, "QuestClearCallback"));
   }

   /// <summary>
   /// On success the quest is cleared locally, flow, status and units are refreshed, and seven
   /// values go to output in this order: reward type, id, amount, name, then growth before, after
   /// and levelup. Overlimit results and mission clear data go to the menus. On failure only error
   /// and success are set.
   /// </summary>
   public virtual void QuestClearCallback(byte[] response) {
      BinaryLoader.quest_clear_data buf;

      BinaryLoader.success_data buf2;
      buf2 = default(BinaryLoader.success_data);

      buf2 = BinaryLoader.get_success(response);

      if (buf2.success == 1) {
         int qid = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
         db.ClearQuest(qid);
         // Request1ステージクリア時に練習ステージをクリアにして
         // 練習の結果をこっそりとサーバーへ送っている。
         if (qid == 10101003) db.ClearQuest(qid-1);
         db._flow = BinaryLoader.get_db_flow(response);
         db._status = BinaryLoader.get_db_status(response);
         db._units = BinaryLoader.get_db_units(response);
         buf = BinaryLoader.get_quest_clear(response);
         output.Add(buf.reward.reward_type);
         output.Add(buf.reward.reward_id);
         output.Add(buf.reward.reward_amount);
         output.Add(buf.reward.reward_name);
         output.Add(buf.user_growth.before);
         output.Add(buf.user_growth.after);
         output.Add(buf.user_growth.levelup);

         // Overlimit entries are appended to the shared list, new units go into RewardMenu's
         // buffer, and converted entries replace N_Present's data.
         BinaryLoader.overlimit_data overlimitData = BinaryLoader.get_overlimit(response);
         foreach (BinaryLoader.overlimit_struct0 item in overlimitData.overlimit){
            overlimit.Add(item);
         } 
         foreach (BinaryLoader.overlimit_struct1 item in overlimitData.newunit){
            RewardMenu.newBuffer.Add(item);
         }
         // presentへ持って行くデータを作成
         N_Present.overlimitConvertedLength = overlimitData.converted.Length;
         N_Present.overData = overlimitData.converted;

         db._mission = BinaryLoader.get_friend_mission(response);

         // The reward name is built from the type. For example, type 0 with amount 5 gives "勾玉5個"
         // and type 1 gives "5銭"; other types leave the previous name.
         if (db._mission.clear_flag == 1) {
            if (db._mission.mission.reward_type == 0) {
               FriendsMenu.clearChallengeRewordName = "勾玉" + db._mission.mission.reward_amount + "個";
            } else if (db._mission.mission.reward_type == 1) {
               FriendsMenu.clearChallengeRewordName = db._mission.mission.reward_amount + "銭";
            }
            FriendsMenu.displayClearedMessage = true;
         }

         input.Clear();

      }else{
         error = "Quest clear failed";
         success = false;
      }

      BinaryLoader.Clean();
   }

   /// <summary>
   /// input[0] is the quest id and input[1] the exp, both boxed ints.
   /// </summary>
   public virtual IEnumerator QuestFail() {
      int qid = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      int exp = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[1]);
      WWWForm form = new WWWForm();
      form.AddField("qid", qid);
      form.AddField("exp", exp);
      yield return StartCoroutine(Send(questFailUrl, form, "QuestFailCallback"));
   }

   /// <summary>
   /// On success output gets four zeros in place of the reward, then growth before, after and
   /// levelup, so it has the same seven positions as a quest clear. The game over modal opens
   /// whatever the success value.
   /// </summary>
   public virtual void QuestFailCallback(byte[] response) {
      BinaryLoader.success_data success;
      success = default(BinaryLoader.success_data);
      try {
         success = BinaryLoader.get_success(response);
         if (success.success == 1) {
            db._status = BinaryLoader.get_db_status(response);
            db._units = BinaryLoader.get_db_units(response);
            BinaryLoader.quest_fail_data fail = BinaryLoader.get_quest_fail(response);
            output.Add(0);
            output.Add(0);
            output.Add(0);
            output.Add(0);
            output.Add(fail.user_growth.before);
            output.Add(fail.user_growth.after);
            output.Add(fail.user_growth.levelup);
            input.Clear();
         }
         Singleton<ModalManager>.Instance.Show(MODAL_TYPE.GAMEOVERMENU, transform, false);
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "QuestFailCallback");
      }
   }


   /// <summary>
   /// input[0] is the quest id; the callback stores the scores in N_Quest_Hiscore before opening
   /// its modal.
   /// </summary>
   public virtual IEnumerator QuestHiscore() {
      int qid = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);

      WWWForm form = new WWWForm();
      form.AddField("quest", qid);
      yield return StartCoroutine(Send(questScoresUrl, form, "QuestHiscoreCallBack"));
   }

   public virtual void QuestHiscoreCallBack(byte[] response) {
      try {

         BinaryLoader.quest_scores_data buf = BinaryLoader.get_quest_scores(response);
         N_Quest_Hiscore.data = buf;
         Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_QUEST_HISCORE, Singleton<HudManager>.Instance.transform, true);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "QuestHiscoreCallBack");
      }
   }

   /* Get present getlist
   */
   public virtual IEnumerator GetPresentList() {
      // Cancelable request. The callback puts the present list in output and either reinitializes
      // an open present page or creates one.
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(getPresentListUrl, form, "GetPresentListCallback", true));
   }

   public virtual void GetPresentListCallback(byte[] response) {
      try {
         BinaryLoader.present_getlist_data present = BinaryLoader.get_present_getlist(response);
         output.Add(present);
         if (Present.activated)
            MenuPage.instance.SendMessageToContent("Init");
         else
            MenuPage.Instantiate(MENUPAGE_TYPE.PRESENT);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetPresentListCallback");
      }
   }

   /* Accept present
   */
   public virtual IEnumerator AcceptPresent() {
      // input[0] is the present id and input[1] the no_units value. A negative id accepts all
      // presents through the separate endpoint and sends no_units; otherwise only pid is sent.
      int id = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      int nounit = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[1]);
      WWWForm form = new WWWForm();
      if (id < 0) {
         form.AddField("no_units", nounit);
         yield return StartCoroutine(Send(acceptAllPresentsUrl, form, "AcceptPresentCallback"));
      } else {
         form.AddField("pid", id);
         yield return StartCoroutine(Send(acceptPresentUrl, form, "AcceptPresentCallback"));
      }
   }

   /// <summary>
   /// Each accepted id is broadcast as "Accept" to the current window before overlimit data, status
   /// and units are refreshed and the confirmation modal opens on top of that window.
   /// </summary>
   public virtual void AcceptPresentCallback(byte[] response) {
      BinaryLoader.present_accept_data buf;
      buf = default(BinaryLoader.present_accept_data);

      try {
         buf = BinaryLoader.get_present_accept(response);
         for (int i=0; i<buf.accepted_ids.Length; i++)
            Singleton<ModalManager>.Instance.window.BroadcastMessage("Accept", buf.accepted_ids[i]);

         BinaryLoader.overlimit_data overlimitData = BinaryLoader.get_overlimit(response);
         foreach (BinaryLoader.overlimit_struct0 item in overlimitData.overlimit){
            overlimit.Add(item);
         }

         foreach (BinaryLoader.overlimit_struct1 item in overlimitData.newunit){
            RewardMenu.newBuffer.Add(item);
         }

         // presentへ持って行くデータを作成
         N_Present.overlimitConvertedLength = overlimitData.converted.Length;
         N_Present.overData = overlimitData.converted;

         db._status = BinaryLoader.get_db_status(response);
         db._units = BinaryLoader.get_db_units(response);

         Singleton<HudManager>.Instance.ReloadData();
         Singleton<ModalManager>.Instance.Show(MODAL_TYPE.NOTIFICATION_PRESENT_ACCEPTED, Singleton<ModalManager>.Instance.window, true);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "AcceptPresentCallback");
      }
   }

   /// <summary>
   /// input[0] is the new name. The callback reads input[0] again, so input must stay unchanged
   /// until the response.
   /// </summary>
   public virtual IEnumerator ChangeName() {
      WWWForm form = new WWWForm();
      string name = input[0] as string;
      form.AddField("name", name);
      yield return StartCoroutine(Send(changeNameUrl, form, "ChangeNameCallback", true));
   }

   /// <summary>
   /// On success the name is written to the field and to db's user table and the HUD is reloaded; a
   /// rejected name shows the invalid name popup and keeps input.
   /// </summary>
   public virtual void ChangeNameCallback(byte[] response) {
      try {
         bool result = BinaryLoader.get_success(response).success == 1;

         if (result) {
            userName = input[0] as string;
            db._user.user.name = userName;
            Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, "名前を変更しました。", TEXT.OK, BUTTON_ACTION.CLOSE);
            Singleton<HudManager>.Instance.ReloadData();
            input.Clear();
         } else {
            Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.LOGIN_NAME_ASK_INVALID, MODAL_TYPE.NONE), TEXT.CLOSE, BUTTON_ACTION.CLOSE);
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "ChangeNameCallback");
      }
   }


   /// <summary>
   /// The callback broadcasts the decoded data to the current modal window; receivers are optional.
   /// </summary>
   public virtual IEnumerator Encyclopedia() {
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(encyclopediaUrl, form, "EncyclopediaCallBack"));
   }

   public virtual void EncyclopediaCallBack(byte[] response) {
      try {
         BinaryLoader.encyclopedia_data data = BinaryLoader.get_encyclopedia(response);
         Singleton<ModalManager>.Instance.window.BroadcastMessage("DidReceiveResponse", data, SendMessageOptions.DontRequireReceiver);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "EncyclopediaCallBack");
      }
   }


   // 装備編成の登録
   public virtual IEnumerator EquipUpdate() {
      // input[0..3] must be boxed ints; they are sent as id, chara, weapon and spirit. The
      // callback refreshes units and goes back one menu page.
      int t0 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      int t1 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[1]);
      int t2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[2]);
      int t3 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[3]);

      WWWForm form = new WWWForm();
      form.AddField("id", System.Convert.ToInt32(input[0]));
      form.AddField("chara", System.Convert.ToInt32(input[1]));
      form.AddField("weapon", System.Convert.ToInt32(input[2]));
      form.AddField("spirit", System.Convert.ToInt32(input[3]));
      yield return StartCoroutine(Send(equipSetUrl, form, "EquipUpdatetCallBack"));

   }

   public virtual void EquipUpdatetCallBack(byte[] response) {

      try {
         db._units = BinaryLoader.get_db_units(response);
         MenuPage.Back();
         Singleton<HudManager>.Instance.ReloadData();
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "EquipUpdatetCallBack");
      }
   }

   /// <summary>
   /// input[0] is sent as chara. The callback hands the list to N_Skill_explain and opens the word
   /// list modal on the current window.
   /// </summary>
   public virtual IEnumerator wordlist() {

      int t0 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);//app_unit_id

      WWWForm form = new WWWForm();
      form.AddField("chara", System.Convert.ToInt32(input[0]));
      yield return StartCoroutine(Send(equipwordlistUrl, form, "wordlistCallBack"));

   }

   public virtual void wordlistCallBack(byte[] response) {

      try {
         BinaryLoader.equip_wordlist_data buf = BinaryLoader.get_equip_wordlist(response);

         N_Skill_explain.setWordsData(buf);

         Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_E_WORDLIST, Singleton<ModalManager>.Instance.window, true);
         // マスク解除、入力の解除は N_Eに委譲する。

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "wordlistCallBack");
      }
   }

   /// <summary>
   /// Same request as wordlist, but the callback only stores the list without opening anything.
   /// </summary>
   public virtual IEnumerator wordlistStock() {

      int t0 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);

      WWWForm form = new WWWForm();
      form.AddField("chara", System.Convert.ToInt32(input[0]));
      Debug.Log(t0);
      yield return StartCoroutine(Send(equipwordlistUrl, form, "wordlistStockCallBack"));
   }

   public virtual void wordlistStockCallBack(byte[] response) {
      try {
         BinaryLoader.equip_wordlist_data buf = BinaryLoader.get_equip_wordlist(response);
         N_Skill_explain.setWordsData(buf);
         input.Clear();
         BinaryLoader.Clean();

      } catch (System.Exception ex) {
         FormatError(ex, "wordlistStockCallBack");
      }
   }

   //　フレンド検索　firstArrival /////////
   public virtual IEnumerator FriendsSearchInit() {
      // FriendsSearchInit, FriendsSearch and FriendsAdd use the same callback, which broadcasts
      // the decoded search data to the current window.
      WWWForm form = new WWWForm();
      string key = input[0] as string;
      form.AddField("key", key); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsSearchInitUrl, form, "FriendsSearchCallBack"));
   }


   //　フレンド検索　ユーザーID入力 /////////
   public virtual IEnumerator FriendsSearch() {
      WWWForm form = new WWWForm();
      string key = input[0] as string;
      form.AddField("key", key); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsSearchUrl, form, "FriendsSearchCallBack"));
   }

   public virtual void FriendsSearchCallBack(byte[] response) {
      try {
         BinaryLoader.friend_search_data data = BinaryLoader.get_friend_search(response);
         // Modalにブロードキャストでデータを送る。
         Singleton<ModalManager>.Instance.window.BroadcastMessage("DidReceiveResponse", data, SendMessageOptions.DontRequireReceiver);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "FriendsSearchCallBack");
      }
   }

   // フレンドアドレス  hold
   public virtual IEnumerator FriendsAdd() {
      // input[0] is the friend id and input[1] the key; the add result is decoded and broadcast as
      // search data.
      WWWForm form = new WWWForm();
      string friend = input[0] as string;
      string key = input[1] as string;
      form.AddField("friend", friend);
      form.AddField("key", key);

      yield return StartCoroutine(Send(friendsAddUrl, form, "FriendsSearchCallBack"));

   }


   //　フレンドアドレス hold
   public virtual IEnumerator FriendSearchClose() {
      WWWForm form = new WWWForm();

      yield return StartCoroutine(Send(friendsSearchCloseUrl, form, "FriendSearchCloseCallback"));

   }

   /// <summary>
   /// Only clears input and the buffers; the request matters on the server side.
   /// </summary>
   public virtual void FriendSearchCloseCallback(byte[] response) {

      try {

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "FriendSearchCloseCallback");
      }
   }



   /* つながり   firstArrival   */
   public virtual IEnumerator friendGetList_firstArrival() {
      // The callback puts the list in output, creates the friends menu and then passes the data to
      // it; friendGetList hands the data to an already open menu.
      WWWForm form = new WWWForm();

      yield return StartCoroutine(Send(friendsGetlistUrl, form, "friendGetList_firstArrivalCallBack"));
   }


   public virtual void friendGetList_firstArrivalCallBack(byte[] response) {
      try {
         BinaryLoader.friend_getlist_data data = BinaryLoader.get_friend_getlist(response);
         output.Add(data);
         MenuPage.Instantiate(MENUPAGE_TYPE.FRIENDS_MENU);
         FriendsMenu.call_DidReceiveResponse_getList(data);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "friendGetList_firstArrivalCallBack");
      }
   }

   /* つながり   */
   public virtual IEnumerator friendGetList() {
      WWWForm form = new WWWForm();

      yield return StartCoroutine(Send(friendsGetlistUrl, form, "friendGetListCallBack"));
   }


   public virtual void friendGetListCallBack(byte[] response) {
      try {
         BinaryLoader.friend_getlist_data data = BinaryLoader.get_friend_getlist(response);
         FriendsMenu.call_DidReceiveResponse_getList(data);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "friendGetListCallBack");
      }
   }



   /* つながり：　受けた申請リストの取得　，　リストをそのまま */
   public virtual IEnumerator friendGetRequest() {
      WWWForm form = new WWWForm();

      yield return StartCoroutine(Send(friendsGetrequestUrl, form, "friendGetRequestCallBack"));
   }

   /// <summary>
   /// Received requests come back in the same format as the friend list and go to the menu's accept
   /// list.
   /// </summary>
   public virtual void friendGetRequestCallBack(byte[] response) {
      try {
         // listをそのまま送る　
         BinaryLoader.friend_getlist_data data = BinaryLoader.get_friend_getlist(response);
         FriendsMenu.call_DidReceiveResponse_acceptList(data);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "friendGetRequestCallBack");
      }
   }



   /* つながり：　申請ID検索 */
   public virtual IEnumerator friendIdSeach() {
      // Takes the id from FriendsMenu.inputUserId instead of input and sends it as friend, while
      // FriendsSearch sends key. Success 1 passes the result to the menu, any other value sets the
      // not-found flag.
      string friend = FriendsMenu.inputUserId;

      WWWForm form = new WWWForm();
      form.AddField("friend", friend); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsSearchUrl, form, "friendIdSeachCallBack", true));

   }

   public virtual void friendIdSeachCallBack(byte[] response) {
      try {

         BinaryLoader.success_data buff_success;
         buff_success = BinaryLoader.get_success(response);

         if (buff_success.success == 1) {
            BinaryLoader.friend_search_data data = BinaryLoader.get_friend_search(response);
            // PHPの結果
            FriendsMenu.call_DidReceiveResponse_seekResult(data);
            input.Clear();
         } else { // notfound
            FriendsMenu.didPrefer_NOTFOUND = true;
         }
         BinaryLoader.Clean();

      } catch (System.Exception ex) {
         FormatError(ex, "friendIdSeachCallBack");
      }
   }





   /* つながり：　あっぷ送信*/
   public virtual IEnumerator FriendSendAP() {
      // input[0] is the friend id; on success the sent-AP modal opens on top of the current
      // window.
      string friend = input[0] as string;
      WWWForm form = new WWWForm();
      form.AddField("friend", friend);
      yield return StartCoroutine(Send(friendsSendUrl, form, "FriendSendAPCallBack"));
   }


   public virtual void FriendSendAPCallBack(byte[] response) {
      try {
         BinaryLoader.success_data buff_success;
         buff_success = BinaryLoader.get_success(response);


         if (buff_success.success == 1) {
            // MODALを開いてメッセージ、BackButtonで戻す
            Singleton<ModalManager>.Instance.Show(MODAL_TYPE.N_FRIEND_SENDAP, Singleton<ModalManager>.Instance.window, true);

            input.Clear();
         } else {
            error = "FriendSendAP failed"; success = false;
         }
         BinaryLoader.Clean();

      } catch (System.Exception ex) {
         FormatError(ex, "FriendSendAPCallBack");
      }
   }

   /* つながり：　承認　*/
   public virtual IEnumerator friend_Approv() {
      // Approve, dissolve and reject take the id from FriendsMenu.send_friend_id. Approve posts to
      // the add endpoint, the other two to the remove endpoint, and each callback sets its own
      // FriendsMenu flag.
      WWWForm form = new WWWForm();
      form.AddField("friend", FriendsMenu.send_friend_id); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsAddUrl, form, "friend_ApprovCallBack"));
   }


   public virtual void friend_ApprovCallBack(byte[] response) {
      try {
         // 通信結果
         BinaryLoader.success_data buf;
         buf = BinaryLoader.get_success(response);
         Debug.Log(" OK " + buf.success);
         if (buf.success == 1) {
            input.Clear();
            FriendsMenu.didApprovSuccess = true;
            Singleton<HudManager>.Instance.ReloadData();
         } else {
            success = false;
            error = "friend_Approv failed";
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "friend_ApprovCallBack");
         Debug.Log(" Err ");
      }
   }


   /* つながり：　解除 */
   public virtual IEnumerator friend_Dissolve() {
      WWWForm form = new WWWForm();
      form.AddField("friend", FriendsMenu.send_friend_id); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsRemoveUrl, form, "friend_DissolveCallBack"));
   }

   public virtual void friend_DissolveCallBack(byte[] response) {
      try {
         BinaryLoader.success_data buf = BinaryLoader.get_success(response);
         Debug.Log(" OK " + buf.success);

         if (buf.success == 1) {
            Debug.Log(" OK & success ");
            input.Clear();
            FriendsMenu.didDissolveSuccess = true;
            Singleton<HudManager>.Instance.ReloadData();
         } else {
            success = false;
            error = "friend_Dissolve failed";
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "friend_DissolveCallBack");
         Debug.Log(" Err ");
      }

   }





   /* つながり  　拒否 */
   public virtual IEnumerator friend_Reject() {
      WWWForm form = new WWWForm();
      form.AddField("friend", FriendsMenu.send_friend_id); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsRemoveUrl, form, "friend_RejectCallBack"));
   }


   public virtual void friend_RejectCallBack(byte[] response) {
      try {
         // 通信結果
         BinaryLoader.success_data buf = BinaryLoader.get_success(response);
         Debug.Log(" OK " + buf.success);

         if (buf.success == 1) {
            input.Clear();
            FriendsMenu.didRejectSuccess = true;
         } else {
            success = false;
            error = "friend_Reject failed";
         }
         BinaryLoader.Clean();

      } catch (System.Exception ex) {
         FormatError(ex, "friend_RejectCallBack");
         Debug.Log(" Err ");
      }
   }

   /* つながり  　応募　 */
   public virtual IEnumerator friend_Rrefer() {
      // input[0] is the friend id. Success 1 means the request went through, 0 means the friend
      // limit was reached, and other values fail the request.
      WWWForm form = new WWWForm();
      string friend = input[0] as string;
      form.AddField("friend", friend); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsAddUrl, form, "friend_RreferCallBack"));
   }

   public virtual void friend_RreferCallBack(byte[] response) {

      try {
         // 通信結果
         BinaryLoader.success_data buf = BinaryLoader.get_success(response);
         Debug.Log(" OK " + buf.success);

         if (buf.success == 1) {
            input.Clear();
            FriendsMenu.didPrefer_OK = true;
            Singleton<HudManager>.Instance.ReloadData();
         } else if (buf.success == 0) {
            FriendsMenu.didPrefer_MAX_FRIEND = true;
         } else {
            success = false;
            error = "friend_RreferCallBack failed";
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "friend_RreferCallBack");
         Debug.Log(" Err ");
      }

   }

  


   /* つながり  　応募　QUEST　 */
   public virtual IEnumerator friend_Q_Rrefer() {

      // Same request and result codes as friend_Rrefer, but the results go to RewardMenu flags for
      // the end of a quest.
      WWWForm form = new WWWForm();
      string friend = input[0] as string;
      form.AddField("friend", friend); ; // 他のユーザーのID
      yield return StartCoroutine(Send(friendsAddUrl, form, "friend_Q_RreferCallBack"));
   }

   public virtual void friend_Q_RreferCallBack(byte[] response) {
      try {
      
         // 通信結果
         BinaryLoader.success_data buf = BinaryLoader.get_success(response);

         if (buf.success == 1) {
            RewardMenu.didQuestEnd = true;
            input.Clear();
         } else if (buf.success == 0) {
            RewardMenu.didBeforeEnd_PreferMAX_FRIEND = true;
         } else {
            success = false;
            error = "friend_Q_RreferCallBack failed";
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "friend_Q_RreferCallBack");
         Debug.Log(" Err ");
      }
   }


   public virtual IEnumerator SerialGetlist() {
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(serialGetlistUrl, form, "SerialGetlistCallBack"));
   }

   /// <summary>
   /// The list goes to output before the serial page is created, and the broadcast tells the page
   /// to read it.
   /// </summary>
   public virtual void SerialGetlistCallBack(byte[] response) {
      try {
         BinaryLoader.serial_getlist_data buf = BinaryLoader.get_serial_getlist(response);
         output.Add(buf);
         MenuPage.Instantiate(MENUPAGE_TYPE.SERIAL);
         Singleton<ModalManager>.Instance.window.BroadcastMessage("DidReceiveResponse");
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "SerialGetlistCallBack");
      }
   }

   /// <summary>
   /// input[0] is the boxed int campaign id and input[1] the serial string; the callback puts the
   /// result in output and notifies SerialInput.
   /// </summary>
   public virtual IEnumerator SerialUsed() {
      int campaign = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      string serial = input[1] as string;
      WWWForm form = new WWWForm();
      form.AddField("campaign", campaign);
      form.AddField("serial", serial);
      yield return StartCoroutine(Send(serialUsedUrl, form, "SerialUsedCallBack"));
   }

   public virtual void SerialUsedCallBack(byte[] response) {
      BinaryLoader.serial_used_data buf = BinaryLoader.get_serial_used(response);
      output.Add(buf);
      SerialInput.DidReceiveResponse();
      input.Clear();
      BinaryLoader.Clean();
   }

   public virtual IEnumerator InviteInput() {
      // input[0] is the inviter's id. On success the invite data goes to output and the user is
      // marked invited locally.
      string id = input[0] as string;
      WWWForm form = new WWWForm();
      form.AddField("id", id);
      yield return StartCoroutine(Send(friendsInvitedUrl, form, "InviteInputCallBack"));
   }

   public virtual void InviteInputCallBack(byte[] response) {
      try {
         // 通信結果
         BinaryLoader.success_data buf_success;
         buf_success = BinaryLoader.get_success(response);

         if (buf_success.success == 1) {
            BinaryLoader.friend_invited_data data = BinaryLoader.get_friend_invited(response);
            output.Add(data);
            db._user.user.invited = 1;
            InviteMenu.DidReceiveResponse();
         } else {
            Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, StaticText.Parse(TEXT.NEW_INVITE_SUBMIT_GENERIC_ERROR, MODAL_TYPE.NONE), TEXT.CLOSE, BUTTON_ACTION.CLOSE);
         }

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "InviteInputCallBack");
      }
   }


   /* ヘルプ：リクエスト */
   public virtual IEnumerator GetHelpMain() {
      // The main and sub help requests broadcast their data to the current window under different
      // message names, so one window can tell the index from a page.
      WWWForm form = new WWWForm();

      yield return StartCoroutine(Send(HelpMainUrl, form, "GetHelpMainCallBack"));
   }


   public virtual void GetHelpMainCallBack(byte[] response) {
      try {
         BinaryLoader.help_index_data buf = BinaryLoader.get_help_index(response);
         Singleton<ModalManager>.Instance.window.BroadcastMessage("DidReceiveResponseN1", buf);

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetHelpMainCallBack");
      }
   }


   public virtual IEnumerator GetHelpSub() {
      int id = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      WWWForm form = new WWWForm();
      form.AddField("id", id);
      yield return StartCoroutine(Send(HelpSubUrl, form, "GetHelpSubCallBack"));
   }


   public virtual void GetHelpSubCallBack(byte[] response) {
      try {
         BinaryLoader.help_page_data buf = BinaryLoader.get_help_page(response);
         // help-pageのリクエスト
         Singleton<ModalManager>.Instance.window.BroadcastMessage("DidReceiveResponseN2", buf);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetHelpSubCallBack");
      }
   }



   /* ショップ： 投石リスト */
   public virtual IEnumerator ShopGetlist() {
      // Shop list type 0; the exchange list uses 1 and gashapon 2 on the same endpoint. The
      // callback creates the shop page only when it is not already current.
      int type = 0;
      WWWForm form = new WWWForm();
      form.AddField("shop", type);
      yield return StartCoroutine(Send(shopGetlistUrl, form, "ShopGetlistCallBack"));
   }


   public virtual void ShopGetlistCallBack(byte[] response) {
      try {
         BinaryLoader.shop_list_data data = BinaryLoader.get_shop_list(response);
         if (MenuPage.GetCurrentPage() != MENUPAGE_TYPE.SHOP)
            MenuPage.Instantiate(MENUPAGE_TYPE.SHOP);
         Shop.DidReceiveResponse(data);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "ShopGetlistCallBack");
      }
   }


   public virtual IEnumerator ShopBuyBallOk() {
      // input[0] is the product id, input[1] the platform and input[2] the receipt, the same trio
      // Init resends when purchase_save is still 1.
      int type = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      int platform = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[1]);
      string receipt = input[2] as string;
      WWWForm form = new WWWForm();
      form.AddField("id", type);
      form.AddField("p", platform);
      form.AddField("r", receipt);
      yield return StartCoroutine(Send(shopPurchaseUrl, form, "ShopBuyBallOkCallBack"));
   }


   /* ショップ： 投石レスポンス　正常時　*/
   public virtual void ShopBuyBallOkCallBack(byte[] response) {
      try {
         Debug.Log("-- OK --");
         // 通信結果
         BinaryLoader.success_data buf_success;
         buf_success = BinaryLoader.get_success(response);
         if(buf_success.success == 1){
				PlayerPrefs.SetInt("purchase_save", 0);
				PlayerPrefs.Save();
            db._status = BinaryLoader.get_db_status(response);
            Singleton<HudManager>.Instance.ReloadData();

            // 勾玉の購入完了のポップアップを表示する
				Singleton<ModalManager>.Instance.GenericPopupOneButton (string.Empty, "勾玉" + System.Convert.ToInt32 (ShopBall.selected.product_amount) + "個の購入が完了しました。", TEXT.CLOSE, BUTTON_ACTION.CLOSE);

            input.Clear();
         } else {
            error = "Purchase failed";
            success = false;
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "ShopBuyBallOkCallBack");
      }
   }



   /* ショップ： アイテムの交換   引き換え、購入権、HPドリンク */
   public virtual IEnumerator ShopExchangeOk() {
      // input[0] is the item id for shop/buy; success refreshes status and closes the modal.
      int type = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      WWWForm form = new WWWForm();
      form.AddField("id", type);
      yield return StartCoroutine(Send(shopBuyUrl, form, "ShopExchangeOkCallBack"));
   }


   /* ショップ： 交換レスポンス　正常時　*/
   public virtual void ShopExchangeOkCallBack(byte[] response) {
      try {
         Debug.Log("-- OK --");
         // 通信結果
         BinaryLoader.success_data buf_success;
         buf_success = BinaryLoader.get_success(response);
         if(buf_success.success == 1){
            db._status = BinaryLoader.get_db_status(response);
            Singleton<HudManager>.Instance.ReloadData();
            Singleton<ModalManager>.Instance.Hide();
            input.Clear();
         } else {
            error = "Exchange failed";
            success = false;
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "ShopExchangeOkCallBack");
      }
   }

   // AP回復
   public virtual IEnumerator recoverAP_WithJewell() {
      // Sends a fixed id through the same shop/buy endpoint as ShopExchangeOk; success closes the
      // not-enough-AP modal and reloads the HUD.
      int type = 401;
      WWWForm form = new WWWForm();
      form.AddField("id", type);
      yield return StartCoroutine(Send(shopBuyUrl, form, "recoverAP_WithJewellCallBack"));
   }
    
   public virtual void recoverAP_WithJewellCallBack(byte[] response) {
      try {
         // 通信結果
         BinaryLoader.success_data buf_success;
         buf_success = BinaryLoader.get_success(response);
         if(buf_success.success == 1){
            db._status = BinaryLoader.get_db_status(response);
            Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.NOT_ENOUGH_AP_MODAL_CLOSE);
            Singleton<HudManager>.Instance.ReloadData();
            input.Clear();
         } else {
            error = "Not enough Jewell?  AP回復 failed.";
            success = false;
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "recoverAP_WithJewellCallBack");
      }
   }



   /* ガチャポン： リクエスト */
   public virtual IEnumerator GashaponGetlist() {
      int type = 2;
      WWWForm form = new WWWForm();
      form.AddField("shop", type); // Gashaponのみリクエストなくても良い。
      yield return StartCoroutine(Send(shopGetlistUrl, form, "GashaponCallBack"));
   }


   /* ガチャポン：　レスポンス */
   public virtual void GashaponCallBack(byte[] response) {
      try {
         BinaryLoader.shop_list_data data = BinaryLoader.get_shop_list(response);
         // The page is created before it gets the data, as in friendGetList_firstArrivalCallBack.
         MenuPage.Instantiate(MENUPAGE_TYPE.GASHAPON);
         GashaponMenu.DidReceiveResponse(data);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GashaponCallBack");
      }
   }


   /* ガチャポン： ガチャする */
   public virtual IEnumerator DrawLottery() {
      WWWForm form = new WWWForm();
      // input[0] is the lottery id.
      int gId = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      form.AddField("lid", gId);
      yield return StartCoroutine(Send(drawLotteryUrl, form, "DrawLotteryCallback"));

   }


   /* ガチャポン： result  */
   public virtual void DrawLotteryCallback(byte[] response) {
      try {
         BinaryLoader.lottery_result_data result = BinaryLoader.get_lottery_result(response);


         // 成功
         if (result.result == 0) {
            BinaryLoader.overlimit_data overlimitData = BinaryLoader.get_overlimit(response);
            db._status = BinaryLoader.get_db_status(response);
            db._units = BinaryLoader.get_db_units(response);
            output.Add(result.unit);
            output.Add(result.unit_id);

            // 提示の取得ダイアログに設定する値を保存
            DetailUnit.setDetail(db.units()[(int)result.unit_id]);
            // Only the first overlimit entry is passed to the detail dialog.
            if (0 < overlimitData.overlimit.Length) {
               DetailUnit.checkOverlimit(overlimitData.overlimit[0].before, overlimitData.overlimit[0].after);
            }
            if (0 < overlimitData.newunit.Length) {
               // 新規GetのDialogを表示する
               DetailUnit.displayNewUnitGet();
            }

            Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SHOW_RESULT_DETAIL);
            input.Clear();
         } else {
            success = false;
            if (result.result == 1) {
               error = "Not enough money";
            } else {
               error = "Draw failed";
            }
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "DrawLotteryCallback");
      }
   }


   public virtual IEnumerator ExchangeGetlist() {
      // Exchange list type 1; unlike ShopGetlistCallBack, the callback passes the data to Shop
      // without creating a page.
      int type = 1;
      WWWForm form = new WWWForm();
      form.AddField("shop", type);
      yield return StartCoroutine(Send(shopGetlistUrl, form, "ExchangeGetlistCallBack"));
   }


   // 銭リスト のレスポンス 
   public virtual void ExchangeGetlistCallBack(byte[] response) {
      try {
         BinaryLoader.shop_list_data data = BinaryLoader.get_shop_list(response);
         Shop.DidReceiveResponse(data);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "ExchangeGetlistCallBack");
      }
   }


   /// <summary>
   /// Returns without a request while the tutorial runs or before registration, so no callback and
   /// no change to the status fields happen then. When banner is true, the callback expects
   /// input[0] to be a MainMap.
   /// </summary>
   public virtual IEnumerator CheckLoginBonus(bool banner) {
      if (TutorialManager.activated || !isRegistered) yield break; // Wait until tutorial ends, and while it hasn't started

      WWWForm form = new WWWForm();
      form.AddField("banner", banner ? 1 : 0);

      getBanner = banner;

      yield return StartCoroutine(Send(loginBonusUrl, form, "CheckLoginBonusCallback"));
   }

   // Lightweight parser for [LB][LR][CB][CR]
   public virtual void CheckLoginBonusCallback(byte[] response) {

		bool flag = false;

      try {
         BinaryLoader.bonus_result_data results = BinaryLoader.get_bonus_result(response);

         FriendsMenu.todayChallengeName = results.mission_name;

         output.Clear();

			// Login bonus
			if (results.login_bonus_flag != 0) {
				output.Add (ACT_LB.NORMAL);
            output.Add(BinaryLoader.get_bonus_login(response));
				flag = true;
			}

			// Consecutive login bonus
			if (results.renzoku_bonus_flag != 0) {
            output.Add(BinaryLoader.get_bonus_renzoku(response));
            flag = true;
			}

			// Event bonuses
			if (results.campaign_bonus_flag != 0) {
            BinaryLoader.bonus_campaign_data data = BinaryLoader.get_bonus_campaign(response);
				foreach (BinaryLoader.bonus_campaign_struct0 struct0 in data.campaign_bonus) {
					output.Add (ACT_LB.CAMPAIGN);
					output.Add (struct0);
					// A campaign's rewards are consecutive in reward_list, starting at reward_id;
					// with reward_id 4 and days 3, entries 4, 5 and 6 are added.
					for (int i = 0; i < struct0.days; i++) {
                  output.Add(data.reward_list[struct0.reward_id + i]);
					}
				}
				flag = true;
			}

			// At least one type of bonus was obtained, show receiving panel
			if (flag) {
				Singleton<ModalManager>.Instance.Execute (BUTTON_ACTION.CHECK_BONUS);
				Singleton<ModalManager>.Instance.window.BroadcastMessage("ShowNext");
			}

			if (getBanner) {
            // Set banner
            BinaryLoader.banner_data banner = BinaryLoader.get_banner(response);
				for (int i = 0; i < banner.banners.Length; i++) {
					// Each banner path is joined to rootUrl and loaded by the MainMap passed in
					// input[0].
					StartCoroutine((input[0] as MainMap).SetBanner(rootUrl + banner.banners[i]));
				}
			}

         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "CheckLoginBonusCallback");
      }
   }

   public virtual IEnumerator ContinueQuest() {
      // input[0] is the quest id. On success the callback changes status locally instead of
      // reading it from the response, then sets the HUD to continue the quest.
      int qid = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);

      WWWForm form = new WWWForm();
      form.AddField("qid", qid);
      yield return StartCoroutine(Send(continueUrl, form, "ContinueQuestCallback"));
   }

   public virtual void ContinueQuestCallback(byte[] response) {
      try {
         BinaryLoader.success_data buf = BinaryLoader.get_success(response);

         // Jewels are subtracted locally.
         if (buf.success == 1) {

            db._status.status.jewel = db._status.status.jewel - Settings.continueCost;
            Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.CONTINUE_QUEST;
            Singleton<ModalManager>.Instance.Hide();

         } else {
            Debug.Log("TODO: continue failed on serverside");
         }
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "ContinueQuestCallback");
      }
   }

   public virtual IEnumerator PickupFriend() {
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(friendPickupUrl, form, "PickupFriendCallback"));
   }

	// Create helper panels. One at a time, purely to distribute the load.
   public virtual void PickupFriendCallback(byte[] response) {
      // Rebuilds friendList from friends, then candidates, and starts the HUD helper list from the
      // same data. The recommended helper has the largest hp + attack + heal; because the test is
      // strictly greater, a tie keeps the earlier entry. A public id repeated in either list makes
      // Hashtable.Add throw, which ends in FormatError.
      try {
         friendList.Clear();
         BinaryLoader.friend_pickup_data data = BinaryLoader.get_friend_pickup(response);
         StartCoroutine (Singleton<HudManager>.Instance.CreateAndSetHelperList (data));

			recommendedFriend = string.Empty;
			int best_score = 0;
			UnitDescriptor current = null;
         for (int i = 0; i < data.friends.Length; i++) {
				current = new UnitDescriptor();
				current.name = data.friends[i].name;
				current.level = data.friends[i].level;
				current.friend = true;
				current.unit_id = data.friends[i].avatar;
				current.prefab = data.friends[i].prefab;
				current.attribute = (ATTRIBUTE_TYPE)data.friends[i].attribute;
				current.skill_id = data.friends[i].skill_id;
				current.hp = data.friends[i].hp;
				current.attack = data.friends[i].attack;
				current.defense = data.friends[i].defense;
				current.heal = data.friends[i].heal;
				current.overlimit = data.friends[i].overlimit;
				current.last_active_at = data.friends[i].last_active_at;
				current.public_id = data.friends[i].public_id;
				current.flag = data.friends[i].flag == 1;
				current.spirit_name = data.friends[i].spirit_name;
				current.spirit_description = data.friends[i].spirit_description;
				friendList.Add (data.friends[i].public_id, current);
				// For example, a friend scoring 300 and a candidate scoring 300 leave the friend
				// recommended; if every sum is 0, none is recommended.
				if (current.hp + current.attack + current.heal > best_score) {
					best_score = current.hp + current.attack + current.heal;
					recommendedFriend = data.friends[i].public_id;
				}
         }

         for (int i = 0; i < data.candidates.Length; i++) {
				current = new UnitDescriptor();
				current.name = data.candidates[i].name;
				current.level = data.candidates[i].level;
				current.friend = false;
				current.unit_id = data.candidates[i].avatar;
				current.prefab = data.candidates[i].prefab;
				current.attribute = (ATTRIBUTE_TYPE)data.candidates[i].attribute;
				current.skill_id = data.candidates[i].skill_id;
				current.hp = data.candidates[i].hp;
				current.attack = data.candidates[i].attack;
				current.defense = data.candidates[i].defense;
				current.heal = data.candidates[i].heal;
				current.overlimit = data.candidates[i].overlimit;
				current.last_active_at = data.candidates[i].last_active_at;
				current.public_id = data.candidates[i].public_id;
				current.flag = data.candidates[i].flag == 1;
				current.spirit_name = data.candidates[i].spirit_name;
				current.spirit_description = data.candidates[i].spirit_description;
				friendList.Add (data.candidates[i].public_id, current);
				if (current.hp + current.attack + current.heal > best_score) {
					best_score = current.hp + current.attack + current.heal;
					recommendedFriend = data.candidates[i].public_id;
				}
         }
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "PickupFriendCallback");
      }
   }

   public virtual IEnumerator GetStoryEpisodes() {
      WWWForm form = new WWWForm();

      // input[0] is the chapter number; the callback stores the episodes in db before creating the
      // story page.
      int chapter = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      form.AddField("chapter", chapter);
      yield return StartCoroutine(Send(storyUrl, form, "GetStoryEpisodesCallback"));
   }

   public virtual void GetStoryEpisodesCallback(byte[] response) {
      try {
         db._story = BinaryLoader.get_story(response);
         MenuPage.Instantiate(MENUPAGE_TYPE.STORY_EPISODE);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetStoryEpisodesCallback");
      }
   }


   public virtual IEnumerator GetEventList() {
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(eventListUrl, form, "GetEventListCallback"));
   }

   /// <summary>
   /// The page is created before EventListMenu receives the list.
   /// </summary>
   public virtual void GetEventListCallback(byte[] response) {
      try {
         BinaryLoader.event_getlist_data data = BinaryLoader.get_event_getlist(response);
         MenuPage.Instantiate(MENUPAGE_TYPE.EVENT_LIST);
         EventListMenu.DidReceiveResponse(data);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetStoryEpisodesCallback");
      }
   }

   public virtual IEnumerator GetDailyEvent() {
      WWWForm form = new WWWForm();
      yield return StartCoroutine(Send(eventDailyUrl, form, "GetDailyEventCallback"));
   }

   /// <summary>
   /// Only the first event is used. Its stage becomes the map's selection, and the HUD either plays
   /// its opening story, when there is one not yet seen, or goes straight to the quest flow. No
   /// events shows the popup instead.
   /// </summary>
   public virtual void GetDailyEventCallback(byte[] response) {
      try {
         BinaryLoader.event_getlist_data data = BinaryLoader.get_event_getlist(response);
         if (data.events.Length > 0) {
            MapHandler.isEvent = true;
            MapHandler.selectedStageId = data.events[0].stage_id;
            MapHandler.selectedStageName = data.events[0].stage_name;
            Debug.Log("quest is ... " + data.events[0].stage_name);
            MapHandler.selectedStage = data.events[0].load;

            string opening = data.events[0].opening;
            if (opening != string.Empty && !StoryManager.AlreadySeen(opening)) {
               StoryManager.storyName = opening;
               StoryManager.callback = STORY_CALLBACK.STAGE;
               Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.SHOW_DIALOG;
            } else {
               Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.ON_QUEST_RELATED_STORY_END;
            }

            Singleton<HudManager>.Instance.HideSubMenu(0);
            
         } else {
            Singleton<ModalManager>.Instance.GenericPopupOneButton(string.Empty, "曜日クエストは終了しました。 ", TEXT.CLOSE, BUTTON_ACTION.CLOSE);
         }
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "GetDailyEventCallback");
      }
   }

   public virtual IEnumerator EquipLevelUp() {
      WWWForm form = new WWWForm();
      // input[0] is the unit id and input[1] the amount.
      int unitId = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      int amount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[1]);
      form.AddField("id", unitId);
      form.AddField("amount", amount);
      yield return StartCoroutine(Send(equipLevelUpUrl, form, "EquipLevelUpCallback"));
   }

   /// <summary>
   /// On success the level-up effect mode replaces level-up mode and the simulation is refreshed
   /// from the same response; a failure only clears input and buffers.
   /// </summary>
   public virtual void EquipLevelUpCallback(byte[] response) {
      try {
         //成功
         if (BinaryLoader.get_success(response).success == 1) {
            db._status = BinaryLoader.get_db_status(response);
            db._units = BinaryLoader.get_db_units(response);
            DetailUnit.levelupEffectMode = true;
            DetailUnit.levelupMode = false;
            db._simulation = BinaryLoader.get_equip_simulate(response);
            Singleton<HudManager>.Instance.ReloadData();
         }
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "EquipLevelUpCallback");
      }
   }

   public virtual IEnumerator EquipSimulate() {
      WWWForm form = new WWWForm();
      int unitId = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(input[0]);
      form.AddField("id", unitId);
      yield return StartCoroutine(Send(equipSimulateUrl, form, "EquipSimulateCallback"));
   }

   /// <summary>
   /// Stores the simulation and turns on level-up mode before opening the detail page, so the page
   /// starts in that mode.
   /// </summary>
   public virtual void EquipSimulateCallback(byte[] response) {
      try {
         db._simulation = BinaryLoader.get_equip_simulate(response);
         DetailUnit.levelupMode = true;
         MenuPage.Instantiate(MENUPAGE_TYPE.DETAIL_UNIT);
         input.Clear();
         BinaryLoader.Clean();
      } catch (System.Exception ex) {
         FormatError(ex, "EquipSimulateCallback");
      }
   }

   #region Utility

   /// <summary>
   /// When both ends fall on the same day only the end time is added, as in "M/dd(day) HH:mm ~
   /// HH:mm"; otherwise the end gets its own date and day. The day name is looked up in
   /// Utils.CONVERT_DAY_JP by the abbreviated day name ToString("ddd") returns.
   /// </summary>
   public virtual string GetMaintenanceInfo() {
      string text = string.Empty;
      if (maintenance_start.ToString("M/dd") == maintenance_end.ToString("M/dd")) {
         text = maintenance_start.ToString("M/dd(") + Utils.CONVERT_DAY_JP[maintenance_start.ToString("ddd")] + maintenance_start.ToString(") HH:mm ~ ") + maintenance_end.ToString("HH:mm");
      } else {
         text = maintenance_start.ToString("M/dd(") + Utils.CONVERT_DAY_JP[maintenance_start.ToString("ddd")] + maintenance_start.ToString(") HH:mm ~ ") + maintenance_end.ToString("M/dd(") + Utils.CONVERT_DAY_JP[maintenance_end.ToString("ddd")] + maintenance_end.ToString(") HH:mm");
      }
      return text;
   }

   /// <summary>
   /// Seconds since the epoch to local time; for example, 86400 gives the epoch plus one day,
   /// converted to device local time.
   /// </summary>
   public virtual System.DateTime GetDate(object timestamp) {
      return epoch.AddSeconds(Boo.Lang.Runtime.RuntimeServices.UnboxDouble(timestamp)).ToLocalTime();
   }

   /// <summary>
   /// Inverse of GetDate: converts to UTC first, so a local time from GetDate comes back as the
   /// same second count.
   /// </summary>
   public virtual double GetTimestamp(System.DateTime datetime) {
      return (datetime.ToUniversalTime() - epoch).TotalSeconds;
   }

   public virtual void Dbg (object obj) {
      if (debug)
         UnityEngine.Debug.Log(obj); 
   }

   /// <summary>
   /// Clears every item flag; QuestStart calls it before each quest.
   /// </summary>
   public virtual void ResetFlags() {
      for (int i = 0; i < questItemFlags.Length; i++) {
         questItemFlags[i] = false;
      }
   }

   /// <summary>
   /// Takes a 1-based item number: CheckFlag(1) reads index 0 and valid numbers run from 1 to 11.
   /// </summary>
   public virtual bool CheckFlag(int flag) {
      return questItemFlags[flag - 1];
   }

   /// <summary>
   /// Returns bit n of genericFlags as 0 or 1. With flags 5, binary 101, bit 2 gives 1 and bit 1
   /// gives 0.
   /// </summary>
   public virtual int CheckGenericFlag(int flag) {
      return (genericFlags >> flag) & 1;
   }

   #endregion

   #region Banner Manager

   /// <summary>
   /// For example, seq 3 gives rootUrl + "static/banner_gacha_3.png".
   /// </summary>
   public virtual string getGashaponURL (int seq) {
      return rootUrl + gachaBanner + seq + ".png";
   }

   /// <summary>
   /// For example, product 7 gives "..._s_7.png", and getGashaponSubURL_afew(7, 2) gives
   /// "..._s_7_2.png".
   /// </summary>
   public virtual string getGashaponSubURL (int product) {
      return rootUrl + gachaBanner + "s_" + product + ".png";
   }

   public virtual string getGashaponSubURL_afew (int product, int seq) {
      return rootUrl + gachaBanner + "s_" + product + "_" + seq + ".png";
   }

   public virtual string getInviteURL () {
      return rootUrl + inviteBanner + ".png";
   }

   /// <summary>
   /// Builds the page address from rootUrl and the user's invite id, so db must hold the user
   /// table.
   /// </summary>
   public virtual void OpenInvitePage () {
      OpenBrowser(rootUrl + "invite?id=" + db.user().invite_id);
   }

   #endregion

   #region Launchers

   /// <summary>
   /// Collects garbage before handing control to the browser.
   /// </summary>
   public virtual void OpenBrowser (string url) {
      System.GC.Collect();
      Application.OpenURL(url);
   }

   public virtual void ExecuteLink (string link) {
      if (link != string.Empty) {
         if (link.StartsWith("#")) {
            switch (link) {
            case "#gacha":
               Singleton<ModalManager>.Instance.HideAll();
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.GACHA_LIST);
               break;
            case "#event":
               Singleton<ModalManager>.Instance.HideAll();
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.EVENT_LIST);
               break;
            case "#daily":
               Singleton<ModalManager>.Instance.HideAll();
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SHOW_DAILY_EVENT);
               break;
            case "#serial":
               Singleton<ModalManager>.Instance.HideAll();
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.SERIAL);
               break;
            // This case closes the current window and lowers the modal layer count directly
            // instead of HideAll, and clears the menu page stack before opening the invite page.
            case "#invite":
               MenuPage.ClearStack();
               Singleton<ModalManager>.Instance.window.SendMessage("OnClose");
               ModalManager.layer--;
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.NEW_INVITE_PAGE);
               break;
            case "#map":
               Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.CLOSE_ALL_PANELS);
               break;
            }
         } else {
            if (link.StartsWith("http://")) {
               Singleton<NetManager>.Instance.OpenBrowser(link);
            } else if (link.StartsWith("www")) {
               Singleton<NetManager>.Instance.OpenBrowser("http://" + link);
            } else {
               link = rootUrl + link;
               Singleton<NetManager>.Instance.OpenBrowser(link);
            }
         }
      }
   }

   #endregion

   #region FelloPush

   /// <summary>
   /// Going to the background schedules the notifications; coming back cancels the AP notification
   /// and turns notifications off.
   /// </summary>
   public virtual void OnApplicationPause(bool pause) {
      if (pause)
         setLocalPush();
      else
         unsetLocalPush();
   }

   /// <summary>
   /// The time is UTC now plus sec, scheduled under localPushLabel so a later cancel can find it.
   /// </summary>
   public virtual void setLocalPushWithSecond(int sec, string str){
      if (felloPush == null) {
         Debug.Log(" FelloPush is null ! ...");
      }
      System.DateTime now = System.DateTime.UtcNow;
      now = now.AddSeconds(sec);
      felloPush.ScheduleLocalNotification(str, now, localPushLabel);
   }

   /// <summary>
   /// Cancels by the shared label, then turns notifications off.
   /// </summary>
   public virtual void unsetLocalPush() {
      felloPush.CancelLocalNotification(localPushLabel);
      felloPush.SetNotificationsEnabled(false);
   }

   /// <summary>
   /// The AP notification is scheduled only when the AP option is on and the time until AP is fully
   /// recovered exceeds 480 seconds. Separately, notifications are turned on when the notice option
   /// is on.
   /// </summary>
   public virtual void setLocalPush() {
      if (OptionMenu.tellMeSettingPushAP()) {
         int sec = db.GetSecondUntilRecoverAP();
         // 全回復するまでの時間が、最小期間を超える場合にLocalPushを設定する。
         if (480 < sec) {
            Debug.Log("***** **** *** 最低期間を超えるので、AP回復通知を設定します。**"); 
            setLocalPushWithSecond(sec, "体力が全回復したよ！冒険に出かけよう！");
         }
      }
      bool flag2 = OptionMenu.tellMeSettingPushNotice();
      Debug.Log("OptionMenu.tellMeSettingPushNotice() = " + flag2);
      if (flag2) {
         felloPush.SetNotificationsEnabled(true);
      }
   }

   public virtual void setLocalNotificationEnabled(bool b){
	}

   public virtual void getLocalNotificationSetting(){
   }

   /// <summary>
   /// Passes the setting straight to the FelloPush component found in Start.
   /// </summary>
   public virtual void SetNotificationsEnabled(bool b){
      felloPush.SetNotificationsEnabled(b);
   }

   #endregion

}
