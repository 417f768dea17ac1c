/*
 * Polls a network score each frame and shows it on a UILabel. Init sets the index. Until then, or
 * whenever the score is zero or less, the label shows dashes.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class UpdateNetScore : MonoBehaviour
{
	private UILabel label;

	private int index;

	public UpdateNetScore()
	{
		this.index = -1;
	}

	public virtual void Init(int id)
	{
		this.index = id;
	}

	public virtual void Start()
	{
		this.label = (UILabel)this.GetComponent("UILabel");
	}

	public virtual void Update()
	{
		if (this.index > -1)
		{
			// The score is read every frame, so the label follows changes without any further
			// calls.
			int num = RuntimeServices.UnboxInt32(Stage.GetNetScore(this.index));
			if (num > 0)
			{
				this.label.text = RuntimeServices.op_Addition(string.Empty, (object)num);
			}
			else
			{
				this.label.text = "-----";
			}
		}
		else
		{
			this.label.text = "-----";
		}
	}
}
