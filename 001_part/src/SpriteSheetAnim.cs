/*
 * Cycles a UISprite through sprite names built from root and sequence, showing one frame per
 * frameTime seconds. Start shows the first frame, and Update advances to the next when the timer
 * runs out.
 */
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SpriteSheetAnim : MonoBehaviour
{
	public string root;

	public int[] sequence;

	public float frameTime;

	private UISprite sprite;

	private float timer;

	private int pointer;

	public SpriteSheetAnim()
	{
	}

	public virtual void Start()
	{
		this.sprite = (UISprite)this.GetComponent("UISprite");
		this.pointer = 0;
		this.Next();
	}

	public virtual void Update()
	{
		this.timer -= Time.deltaTime;
		if (!(this.timer > 0f))
		{
			this.Next();
		}
	}

	public virtual void Next()
	{
		// Wraps back to the start. For example, root "run" and sequence {1,2} loop run1, run2,
		// run1.
		if (this.pointer >= this.sequence.Length)
		{
			this.pointer = 0;
		}
		this.sprite.spriteName = RuntimeServices.op_Addition(this.root, (object)this.sequence[this.pointer]);
		this.pointer++;
		// The timer is reset rather than carried over, so any time past zero is dropped.
		this.timer = this.frameTime;
	}
}
