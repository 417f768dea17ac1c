/*
 * Runs a help screen with two panels, an index (n1) and a page (n2). On its first Update it asks
 * ModalManager for HELP_INDEX. The replies come in through DidReceiveResponseN1 and N2, which
 * store the data, show the matching panel and rebuild that panel's table. A rebuild destroys the
 * table's active children, clones the template once per entry, sends each clone FillData and then
 * repositions the table. OnPressBtn starts a timed scroll of sTarget along y, which Update moves
 * forward each frame.
 */
using UnityEngine;
using static BinaryLoader;

[System.Serializable]
public class H_Help : MonoBehaviour {
	public Transform 	n1_contents;
	public Transform 	n2_contents;
	public UITable 		n1_lst_table;
	public Transform	n1_lst_template;
	public UITable 		n3_lst_table;
	public Transform	n3_lst_template;
	
	//スクロールすべきオブジェクト
	public Transform	sTarget;
	//スクロールできる最下部にあるオブジェクト
	public Transform	sContents;
	
	public float	timer =0;
	public float	duration =1;
	
	[System.NonSerialized]
	public static help_page_data	n2D;

	int		stepNum;
	float	endPos =0;	
	float	contentsStartPos =0;
	[System.NonSerialized]
	public static int	selected_id;
	[System.NonSerialized]
	public static string selected_name;
	
	bool isFirstStart = false;
	YuGUI	yu;
	
	help_index_data	n1D;
	
	public H_Help()
	{
		this.duration = 1;
		// Distance for one scroll step, used by scrollContents.
		this.stepNum = 203;
	}
	public virtual void Awake()
	{
		this.yu = (YuGUI)transform.GetComponent("YuGUI");
	}
	
	// Use this for initialization
	public virtual void Start () {
		// The starting y of sContents is the reference for every scroll target.
		contentsStartPos =	sContents.localPosition.y;
	}
	
	public virtual void Update ()
	{
		// The flag makes the index request go out on the first frame only.
		if (!this.isFirstStart)
		{
			this.isFirstStart = true;
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.HELP_INDEX);
		}
		if (0 >= this.timer)
		{
		}
		else
		{
			this.timer -= Time.deltaTime;
			// Each frame lerps from the current y, not from a stored start, by a fraction that
			// grows as timer falls, so each frame covers a share of the distance still left.
			float y = Mathf.Lerp(this.sTarget.localPosition.y, this.endPos, Utils.EaseOut(0f, 1f, 1f - (this.timer / this.duration)));
			Vector3 localPosition = this.sTarget.localPosition;
			localPosition.y = y;
			this.sTarget.localPosition = localPosition;
		}
	}
	
	public virtual void DidReceiveResponseN1(help_index_data ret)
	{
		this.n1D = ret;
		// The panel is switched before the refill, so the n1 table is active when it is rebuilt.
		this.switchTab(1);
		this.switchRefill(1);
	}
	
	public virtual void DidReceiveResponseN2(help_page_data ret)
	{
		H_Help.n2D = ret;
		this.switchTab(2);
		this.switchRefill(2);
	}
	
	public virtual void OnPressBtn(string act_type) {
		int step = UnityScript.Lang.UnityBuiltins.parseInt(act_type);
		// Steps outside 0 to 1000 are ignored.
		if (0 <= step && step <= 1000)
		{
			this.scrollContents(step);
		}
	}

	public virtual void OnPressBack()
	{
	}

	public virtual void OnPressGoN1()
	{
		this.switchTab(1);
	}

	public virtual void switchTab(int ty)
	{
		switch (ty)
		{
		case 1:
			this.n1_contents.gameObject.SetActive(true);
			this.n2_contents.gameObject.SetActive(false);
			break;
		case 2:
			this.n1_contents.gameObject.SetActive(false);
			this.n2_contents.gameObject.SetActive(true);
			break;
		}
	}
	
	public virtual void switchRefill(int ty)
	{
		switch (ty)
		{
		case 1:
			this.reFill_n1();
			break;
		case 2:
			this.reFill_n2();
			break;
		}
	}
	
	public virtual void fill_n1()
	{
		int titles_length = n1D.titles.Length;
		for (int i = 0; i < titles_length; i++)
		{
			Transform clone = (Transform) UnityEngine.Object.Instantiate(this.n1_lst_template);
			clone.parent = this.n1_lst_table.transform;
			clone.localScale = Vector3.one;
			float z = -0.1f;
			Vector3 localPosition = clone.localPosition;
			localPosition.z = z;
			clone.localPosition = localPosition;
			clone.gameObject.SetActive(true);
			// The zero-padded index ("000list") keeps name order the same as data order.
			clone.name = i.ToString("D3") + "list";
			clone.SendMessage("FillData", n1D.titles[i]);
		}
		this.n1_lst_table.Reposition();
	}
	
	public virtual void reFill_n1()
	{			
		// Only active children are destroyed, so inactive ones are kept; DestroyImmediate removes
		// them at once, so they are gone before fill_n1 calls Reposition.
		foreach (Transform child in this.n1_lst_table.children)
		{
			if (child.gameObject.activeSelf)
			{
				UnityEngine.Object.DestroyImmediate(child.gameObject);
			}
		}
		this.fill_n1();
	}
	
	public virtual void fill_n2()
	{
		this.yu.setTitle(selected_name);
		int contents_length = n2D.contents.Length;
		for (int i = 0; i < contents_length; i++)
		{
			Transform clone = (Transform) UnityEngine.Object.Instantiate(this.n3_lst_template);
			clone.parent = this.n3_lst_table.transform;
			clone.localScale = Vector3.one;
			float z = -0.1f;
			Vector3 localPosition = clone.localPosition;
			localPosition.z = z;
			clone.localPosition = localPosition;
			clone.gameObject.SetActive(true);
			clone.name = i.ToString("D3") + "list";
			clone.SendMessage("FillData", n2D.contents[i]);
		}
		this.n3_lst_table.Reposition();
		// The page is moved back to the top and any running scroll is stopped, so a new page never
		// keeps the old offset.
		Vector3 localPosition2 = this.sTarget.localPosition;
		localPosition2.y = 0;
		this.sTarget.localPosition = localPosition2;
		this.timer = 0;
	}

	public virtual void reFill_n2()
	{			
		foreach (Transform child in this.n3_lst_table.children)
		{
			if (child.gameObject.activeSelf)
			{
				UnityEngine.Object.DestroyImmediate(child.gameObject);
			}                                                      
		}
		this.fill_n2();
	}
	
	void scrollContents(int step) {
		this.timer = duration;
		// The target is stepNum * step plus how far sContents has moved from its start: step 2
		// with sContents not moved gives 406.
		this.endPos = this.stepNum * step + ( this.contentsStartPos - this.sContents.localPosition.y);
	}
	
	void scrollBackContents() {
		this.timer = duration;
		// Scrolls back to the offset alone, without any step.
		this.endPos = this.contentsStartPos - this.sContents.localPosition.y;
	}
}
