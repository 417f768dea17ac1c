/*
 * Shows the list of serial campaigns. Start clears the selection statics and rebuilds the rows at
 * once only if an earlier reply with at least one campaign is still stored. Otherwise the list
 * stays empty until DidReceiveResponse stores output[0] and rebuilds it. Each rebuild destroys the
 * old rows, then clones the template once per campaign and sends each clone its index. The
 * select_id and select_imgUrl statics are later read by SerialInput.Init.
 */
using UnityEngine;

[System.Serializable]
public class SerialListMenu : MonoBehaviour
{
	public UITable lst_table;
	public Transform lst_template;
	private YuGUI yu;

	/// <summary>
	/// Static, so a stored reply outlives this page and lets the next Start redraw the list without
	/// waiting for a new one.
	/// </summary>
	public static bool isNotFirstStart;

	public static BinaryLoader.serial_getlist_data data;
	public static int select_id;
	public static string select_imgUrl;

	public SerialListMenu()
	{
	}

	public  void Awake()
	{
		yu 				= transform.GetComponent("YuGUI") as YuGUI;
	}

	public void Start()
	{
		SerialListMenu self = this;
		
		// Cleared on every start so that no earlier choice carries over.
		select_id 		= 0;
		select_imgUrl 	= string.Empty;
		
		if (SerialListMenu.isNotFirstStart
		    && !System.Object.ReferenceEquals(SerialListMenu.data, null)
		    && !System.Object.ReferenceEquals(SerialListMenu.data.campaigns, null)
		    && SerialListMenu.data.campaigns.Length > 0)
		{
			self.Refill();
		}
	}
	
	public void DidReceiveResponse()
	{
		SerialListMenu self = this;
		
		// The list is replaced only when the output is a non-null UnityScript Array with at least
		// one element; in every other case this only logs.
		if (!System.Object.ReferenceEquals(Singleton<NetManager>.Instance.output, null)
		    && Singleton<NetManager>.Instance.output is UnityScript.Lang.Array)
		{
			if (Singleton<NetManager>.Instance.output.length > 0)
			{
				SerialListMenu.data 		= (BinaryLoader.serial_getlist_data)Singleton<NetManager>.Instance.output[0];
				SerialListMenu.isNotFirstStart 	= true;
				self.Refill();
			}
			else
			{
				Debug.Log("NetManager.Instance.output.length 0.");
			}
		}
		else
		{
			Debug.Log("NetManager.Instance.output not array");
		}
		return;
	}
	
	public void Fill()
	{
		// Expects data and campaigns to be non-null. Start checks both before calling Refill, but
		// the response path does not.
		int len = SerialListMenu.data.campaigns.Length;
		for (int i = 0; i < len; i++)
		{
			Transform item 			= (Transform)Object.Instantiate(lst_template);
			item.parent 			= lst_table.transform;
			item.localScale  		= Vector3.one;
			item.localPosition 		= new Vector3(item.localPosition.x,item.localPosition.y,-1);
			item.gameObject.SetActive(true);
			// Rows are named "0list", "1list" and so on by index.
			item.name 				= i + "list";
			item.SendMessage("FillData", i);
		}
		lst_table.Reposition();
	}
	
	private void Refill()
	{
		Transform focused = (Transform)((Transform)lst_table.transform.FindChild("List")).GetComponent("Transform");
		// The old rows go first, so repeated refills do not stack duplicates.
		yu.destroyChildren(lst_table);
		Fill();
	}
}
