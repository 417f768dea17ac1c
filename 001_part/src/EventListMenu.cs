/*
 * Builds a scrollable list of event banners from a server response and turns a banner press into
 * stage data for the next screen. The static DidReceiveResponse stores the response and raises a
 * flag; Update polls that flag and calls fill once per response, which starts one AddBanner
 * coroutine per event. Each banner is cloned from a template, tagged with its event id and given a
 * texture downloaded from the network. OnBannerPressed maps the id back to the stored stage
 * details and publishes them through the static stageInfo.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class EventListMenu : MonoBehaviour
{
    public UITable content;
    public Transform template;
    /// <summary>
    /// Event id to an array of stage id, stage name, load and opening; created on first use in
    /// AddBanner.
    /// </summary>
    private Hashtable stageList;
    private YuGUI yu;
    [System.NonSerialized]
    public static BinaryLoader.event_getlist_data eD;
    [System.NonSerialized]
    public static bool didReceive;
    [System.NonSerialized]
    public static UnityScript.Lang.Array stageInfo;

    public static void DidReceiveResponse(BinaryLoader.event_getlist_data ret)
    {
        // Data is stored before the flag is seen by Update, which then hands it to fill and clears
        // the flag so each response is processed once.
        didReceive = true;
        eD = ret;
    }

    public void Awake()
    {
        yu = (YuGUI)transform.GetComponent("YuGUI");
    }

    public void Start()
    {
    }

    public void Update()
    {
        if (didReceive)
        {
            didReceive = false;
            fill();
        }
    }

    public void fill()
    {
        int num = Extensions.get_length((System.Array)eD.events);

        for (int _ = 0; _ < num; _++)
        {
            // One coroutine per event, so banner downloads run side by side rather than one after
            // another.
            StartCoroutine_Auto(AddBanner((int)eD.events[_].id, (int)eD.events[_].stage_id, eD.events[_].stage_name, eD.events[_].load, eD.events[_].opening));
        }
    }

    public IEnumerator AddBanner(int id, int stage_id, string stage_name, string load, string opening)
    {
        if (RuntimeServices.EqualityOperator(stageList, null))
            stageList = new Hashtable();
        // Hashtable.Add throws on a key already present, so a response that repeats an event id
        // fails here.
        stageList.Add(id, new UnityScript.Lang.Array(stage_id, stage_name, load, opening));
        (template.GetComponent("GenericButton") as GenericButton).customMessage = RuntimeServices.op_Addition(string.Empty, id);
        UITexture clone1 = (UITexture)((Transform)Object.Instantiate(template)).GetChild(0).GetComponent("UITexture");
        clone1.transform.parent.gameObject.name = RuntimeServices.op_Addition("Banner", id);
        clone1.transform.parent.parent = content.transform;
        clone1.transform.parent.localScale = Vector3.one;
        clone1.transform.parent.gameObject.SetActive(true);
        content.Reposition();
        WWW www = new WWW(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Singleton<NetManager>.Instance.rootUrl, Singleton<NetManager>.Instance.eventBanner), id), ".png"));
        yield return www;
        // The banner may have been destroyed while the download was pending, so the texture is
        // applied only if the widget still exists.
        if (clone1 != null)
        {
            clone1.mainTexture = www.textureNonReadable;
            clone1.mainTexture.wrapMode = TextureWrapMode.Clamp;
        }
    }

    public void OnBannerPressed(string msg)
    {
        Singleton<HudManager>.Instance.transition = true;
        // msg is the id set as customMessage in AddBanner, e.g. "7" selects the entry stored under
        // 7.
        int n = UnityBuiltins.parseInt(msg);
        object obj = (object)stageList[n];
        if (!(obj is UnityScript.Lang.Array))
            obj = RuntimeServices.Coerce(obj, typeof(UnityScript.Lang.Array));
        stageInfo = (UnityScript.Lang.Array)obj;
        Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.GotoGachapon;
        Singleton<ModalManager>.Instance.Hide();
    }

    public void Main()
    {
    }

    static EventListMenu()
    {
    }
}
