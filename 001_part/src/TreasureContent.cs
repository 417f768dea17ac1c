/*
 * Plain data for one treasure item.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class TreasureContent
{
	public int type;

	public int param;

	public int color;

	public TreasureContent()
	{
	}

	public override string ToString()
	{
		// Formats as type|param and leaves out color, so type 2 and param 150 give 2|150.
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)this.type, "|"), (object)this.param);
	}
}
