/*
 * Shows an over-limit result. Start adds a content prefab and labels it with the next queued
 * before/after pair as "before>after". LoadingOver spawns the particle effect and starts Animate,
 * which arms a one-second timer, then fades the foreground and broadcasts StartSequence to sub.
 * Once the timer runs out, Update unlocks. A press then tears down the content, unit visual and
 * effect, hides the modal and fires the tutorial trigger.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class OverlimitMenu : MonoBehaviour
{
	private Transform content;

	private Transform effect;

	private float timer;

	private bool unlock;

	public Transform sub;

	public UILabel lbl;

	public virtual void Start()
	{
		content = Singleton<PrefabPool>.Instance.AddTo("OverlimitContent", Singleton<ModalManager>.Instance.textBgParent);
		// Shift removes the record from NetManager.overlimit, so each menu instance consumes one
		// queued entry.
		BinaryLoader.overlimit_struct0 overlimit_struct = (BinaryLoader.overlimit_struct0)Singleton<NetManager>.Instance.overlimit.Shift();
		lbl.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition((object)overlimit_struct.before, ">"), (object)overlimit_struct.after);
	}

	public virtual void Update()
	{
		if (unlock && AutoFilter.pressed)
		{
			if (content != null)
			{
				UnityEngine.Object.Destroy(content.gameObject);
			}
			if (Singleton<HudManager>.Instance.unitVisual != null)
			{
				UnityEngine.Object.Destroy(Singleton<HudManager>.Instance.unitVisual.gameObject);
			}
			if (effect != null)
			{
				UnityEngine.Object.Destroy(effect.gameObject);
			}
			Singleton<HudManager>.Instance.callbackOnFocus = HUD_CALLBACK.COMMAND_IDLE;
			Singleton<ModalManager>.Instance.Hide();
			TutorialManager.Trigger(TUTO_TRIGGER.EVOLUTION_OVER);
		}
		// timer stays 0 until Animate sets it to 1, so presses are ignored until about one second
		// after LoadingOver.
		if (!(timer <= 0f))
		{
			timer -= Time.deltaTime;
			if (!(timer > 0f))
			{
				timer = 0f;
				unlock = true;
			}
		}
	}

	public virtual void LoadingOver()
	{
		effect = Singleton<PrefabPool>.Instance.AddTo("OverlimitEffect", Singleton<Manager>.Instance.gameRoot);
		Component[] componentsInChildren = effect.GetComponentsInChildren(typeof(ParticleSystem));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			ParticleSystem particleSystem = (ParticleSystem)componentsInChildren[i];
			particleSystem.renderer.sortingLayerName = "EFFECT";
		}
		StartCoroutine_Auto(Animate());
	}

	public virtual IEnumerator Animate()
	{
		timer = 1f;
		yield return new WaitForSeconds(2.9f);
		Singleton<HudManager>.Instance.foregroundFilter.Reset();
		Singleton<HudManager>.Instance.foregroundFilter.FadeInOut(0.2f, -1);
		yield return new WaitForSeconds(0.2f);
		sub.BroadcastMessage("StartSequence", (object)0);
	}

	public virtual void Main()
	{
	}
}
