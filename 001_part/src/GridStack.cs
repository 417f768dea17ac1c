using UnityEngine;


/// <summary>
/// One column of tiles; itemList is ordered bottom row first, and the array index matches each
/// tile's index.
/// </summary>
[System.Serializable]
public class GridStack : MonoBehaviour
{
	public float size;
	public int index;
	public float x;						//X Position
	public float w;
	
	//Item => Content ID Card in Value in
	//GridItem.cs Class in
	//Created the Instance Card
	//Control of the (Click, Animation)
	public GridItem[] itemList;

	public Grid grid;
	public int topNum;					//Generating and higher Floor 
	
	public virtual void Init (int colId, int rowNum, int colNum, Grid parent)	//Instance Generation (Column Number, Settings of Line Number, Quantity, Parent Instance GridItem
	{
		size = rowNum;
		index = colId;
		itemList = new GridItem[(int)size];		//Prepare an array of GridItem
		
		grid = parent;
		
		w = grid.itemSize;
		// Column centres start at the left screen edge plus Grid.MARGIN, each one tile width
		// apart.
		x = w * index - Screen.width / 2 + w / 2 + Grid.MARGIN;
	}
	
	public virtual void Start ()
	{
		for (int i = 0; i < size; i++)
			AddItem(i, false, true);
	}
	
	public virtual void Reset ()
	{
		foreach (GridItem g in itemList)
			g.Reset();
		
		topNum = 0;
	}
	
	public virtual void AddItem(int id, bool top, bool result)       //Create / Add Card
	{
		Transform tItem = Singleton<PrefabPool>.Instance.Instantiate("GridItem");   //Retrieve the transform of Instantiated Prefab
		
		//Checks rows to ensure character disappearance events do not occur when there are no bonus events in a row
		if (result)
			grid.CheckMissingBonus(index, id);
		
		itemList[id] = (GridItem)tItem.FindChild("Background").GetComponent("GridItem");
		tItem.parent = GameObject.Find("GridPanel").transform.FindChild("Game");
		
		itemList[id].Init(id, x, w, this);
		
		//Add / to generate the outside of the after the sequence is to generate the top (Drop)
		if (top)
			itemList[id].FallFromTop();
	}
	
	//Erase instance
	public virtual void CleanItem(int id, int delay)
	{
		StartCoroutine(itemList[id].Clean(delay));
		
		//Change of the ID number of all the remaining Card
		for (int i = id+1; i < size; i++)
		{
			// Tiles above the removed one move down a slot; the top slot is left holding a
			// duplicate reference until AddItem fills it.
			itemList[i].SetNewId(i - 1);
			itemList[i - 1] = itemList[i];
		}
	}
	
	//Change content
	public virtual void UpdateChange(bool all)
	{
		foreach (GridItem g in itemList)
		{
			//Change animation delay value (0.5-(delay * 0.1) + (index * 0.1)) is the formula for determining the
			//When the order of color changes of the grid
			g.UpdateChange(0.5f - (g.index * 0.1f) + (index * 0.1f), all);
		}
	}

	public virtual void ForceChange()
	{
		foreach (GridItem g in itemList)
		{
			g.ForceChange();
		}
	}

	//To the hide the card
	public virtual void Hide(float duration)
	{
		foreach (GridItem g in itemList)
			g.Hide (duration);
	}
	
	//To display the card
	public virtual void Show(float duration)
	{
		foreach (GridItem g in itemList)
			g.Show(duration);
	}

	//Lock Card
	public virtual void Lock(bool on)
	{
		foreach(GridItem g in itemList)
			g.Lock(on);
	}

	//Dim Card
	public virtual void Darken(bool on)
	{
		foreach(GridItem g in itemList)
			g.Darken(on);
	}

	public virtual void Paralysis(bool on)
	{
		foreach(GridItem g in itemList)
			g.Paralysis(on);
	}
}
