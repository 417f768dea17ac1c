using UnityEngine;

/// <summary>
/// Plays scripted sequences of the UITweener components on its object. commands holds every
/// sequence one after the other, each ended by YIELD, and StartSequence(n) runs the n-th. The
/// sequence advances in Update, so disabling the component holds it. Registers hold values set at
/// run time through SetRegister, which DELAY waits on.
/// </summary>
[System.Serializable]
public class Tweener : MonoBehaviour
{
	public TweenCommand[] commands;

	public float[] registers = new float[4];

	// The sequence played when the object starts; -1 plays none until StartSequence.
	public int playOnStart = -1;

	// Index of the next command, or -1 while no sequence runs.
	private int pc = -1;

	private int start;

	private float wait;

	public virtual void Start()
	{
		if (playOnStart >= 0) StartSequence(playOnStart);
	}

	public virtual void StartSequence(int index)
	{
		// Sequence n begins after the n-th YIELD.
		pc = 0;
		while (index > 0 && pc < commands.Length)
		{
			if (commands[pc++].command == TWEEN_COMMAND.YIELD) index--;
		}
		start = pc;
		wait = 0;
	}

	public virtual void StopSequence()
	{
		pc = -1;
	}

	public virtual void SetRegister(float[] reg)
	{
		// reg is (index, value).
		registers[(int)reg[0]] = reg[1];
	}

	public virtual void Update()
	{
		if (wait > 0)
		{
			wait -= Time.deltaTime;
			return;
		}
		// Commands run until one waits or the sequence ends.
		while (pc >= 0 && wait <= 0)
		{
			if (pc >= commands.Length)
			{
				pc = -1;
				return;
			}
			TweenCommand c = commands[pc++];
			Component[] tweens = GetComponents(typeof(UITweener));
			switch (c.command)
			{
				case TWEEN_COMMAND.PLAY:
					foreach (UITweener t in tweens)
					{
						t.Reset();
						t.Play(true);
					}
					break;
				case TWEEN_COMMAND.REWIND:
					foreach (UITweener t in tweens) t.Play(false);
					break;
				case TWEEN_COMMAND.RESET:
					foreach (UITweener t in tweens) t.Reset();
					break;
				case TWEEN_COMMAND.DURATION:
					foreach (UITweener t in tweens) t.duration = c.param;
					break;
				case TWEEN_COMMAND.EASING:
					foreach (UITweener t in tweens) t.method = (UITweener.Method)(int)c.param;
					break;
				case TWEEN_COMMAND.WAIT:
					wait = c.param;
					break;
				case TWEEN_COMMAND.DELAY:
					// param names the register that holds the wait.
					wait = registers[(int)c.param];
					break;
				case TWEEN_COMMAND.NOTIFY:
					Singleton<HudManager>.Instance.OnTweenNotify(c.param);
					break;
				case TWEEN_COMMAND.LOOP:
					pc = start;
					break;
				case TWEEN_COMMAND.DESTROY:
					pc = -1;
					Destroy(gameObject);
					return;
				case TWEEN_COMMAND.YIELD:
					pc = -1;
					return;
			}
		}
	}
}
