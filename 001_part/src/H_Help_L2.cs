/*
 * Shows one help page. On its first Update it asks ModalManager for HELP_PAGE.
 * DidReceiveResponseN2 stores the reply in the static n2D and rebuilds the table: it clears the
 * active rows, clones the template once per entry with FillData, repositions the table, sets the
 * title from H_Help_L1.selected_name and resets the scroll to the top. OnPressBtn sets a scroll
 * target, and Update eases sTarget's y toward it while timer is positive.
 */
using UnityEngine;
using static BinaryLoader;

[System.Serializable]
public class H_Help_L2 : MonoBehaviour {
	public Transform 	n2_contents;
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
	
	bool isFirstStart = false;
	YuGUI	yu;
	
	public H_Help_L2()
	{
		this.duration = 1;
		// Each scroll step moves the target by 203 along y.
		this.stepNum = 203;
	}
	public virtual void Awake()
	{
		this.yu = (YuGUI)transform.GetComponent("YuGUI");
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Scroll targets are measured from this first y of sContents.
		contentsStartPos =	sContents.localPosition.y;
	}
	
	public virtual void Update ()
	{
		if (!this.isFirstStart)
		{
			this.isFirstStart = true;
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.HELP_PAGE);
		}
		if (0 >= this.timer)
		{
		}
		else
		{
			this.timer -= Time.deltaTime;
			// The lerp starts from the current y each frame, so every frame covers a growing share
			// of the distance still left.
			float y = Mathf.Lerp(this.sTarget.localPosition.y, this.endPos, Utils.EaseOut(0f, 1f, 1f - (this.timer / this.duration)));
			Vector3 localPosition = this.sTarget.localPosition;
			localPosition.y = y;
			this.sTarget.localPosition = localPosition;
		}
	}
	
	public virtual void DidReceiveResponseN2(help_page_data ret)
	{
		H_Help_L2.n2D = ret;
		this.reFill_n2();
	}
	
	public virtual void OnPressBtn(string act_type) {
		int step = UnityScript.Lang.UnityBuiltins.parseInt(act_type);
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
	}

	public virtual void fill_n2()
	{
		// The title comes from the name stored statically on H_Help_L1.
		this.yu.setTitle(H_Help_L1.selected_name);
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
		Vector3 localPosition2 = this.sTarget.localPosition;
		localPosition2.y = 0;
		this.sTarget.localPosition = localPosition2;
		// Setting timer to zero stops any scroll, so the page stays at the top it was just given.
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
		// For example, step 1 with sContents moved down by 50 from its start gives 203 + 50 = 253.
		this.endPos = this.stepNum * step + ( this.contentsStartPos - this.sContents.localPosition.y);
	}
	
	void scrollBackContents() {
		this.timer = duration;
		this.endPos = this.contentsStartPos - this.sContents.localPosition.y;
	}
}
