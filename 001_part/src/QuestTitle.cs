/*
 * Holds a title string and shows it on lbl_ttl at Start and whenever setTitle is called.
 */
using UnityEngine;
using System;

[Serializable]
public class QuestTitle : MonoBehaviour
{
	public UILabel lbl_ttl;

	public string str_ttl;

	public virtual void Start()
	{
		lbl_ttl.text = str_ttl;
	}

	public virtual void setTitle(string newTitle)
	{
		str_ttl = newTitle;
		lbl_ttl.text = str_ttl;
	}

	public virtual void Main()
	{
	}
}
