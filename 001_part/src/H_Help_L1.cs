/*
 * Shows the help index list by itself. On its first Update it asks ModalManager for HELP_INDEX,
 * and DidReceiveResponseN1 stores the reply and rebuilds the table. The rebuild destroys the
 * active children, clones the template once per title with FillData and repositions the table. The
 * static selected_name is read by H_Help_L2 for its title; the navigation handlers are empty.
 */
using UnityEngine;
using static BinaryLoader;

[System.Serializable]
public class H_Help_L1 : MonoBehaviour {
	public Transform 	n1_contents;
	public UITable 		n1_lst_table;
	public Transform	n1_lst_template;
	
	[System.NonSerialized]
	public static int	selected_id;
	[System.NonSerialized]
	public static string selected_name;
	
	bool isFirstStart = false;
	YuGUI	yu;
	
	help_index_data	n1D;
	
	public virtual void Awake()
	{
		this.yu = (YuGUI)transform.GetComponent("YuGUI");
	}
	
	// Use this for initialization
	public virtual void Start () {
	}
	
	public virtual void Update ()
	{
		if (!this.isFirstStart)
		{
			// The flag makes the request go out on the first frame only.
			this.isFirstStart = true;
			Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.HELP_INDEX);
		}
	}
	
	public virtual void DidReceiveResponseN1(help_index_data ret)
	{
		this.n1D = ret;
		this.reFill_n1();
	}
		
	public virtual void OnPressBack()
	{
	}

	public virtual void OnPressGoN1()
	{
	}

	public virtual void switchTab(int ty)
	{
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
			clone.name = i.ToString("D3") + "list";
			clone.SendMessage("FillData", n1D.titles[i]);
		}
		this.n1_lst_table.Reposition();
	}
	
	public virtual void reFill_n1()
	{			
		// DestroyImmediate removes the old rows at once, so Reposition in fill_n1 sees only the
		// new ones; inactive children are kept.
		foreach (Transform child in this.n1_lst_table.children)
		{
			if (child.gameObject.activeSelf)
			{
				UnityEngine.Object.DestroyImmediate(child.gameObject);
			}
		}
		this.fill_n1();
	}
}
