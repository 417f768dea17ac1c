/*
 * Gives an object a shadow copied from Manager.shadowSource, which ShadowSource registers.
 * OnEnable creates the copy under the source's parent, pixel-perfects it and scales it by scale
 * and bossScale. Update then keeps the copy at this object's position plus offset, and
 * DestroyShadow removes it.
 */
using System;
using UnityEngine;

[Serializable]
public class Shadow : MonoBehaviour
{
	public Vector2 scale = new Vector2(1, 1);
	public Vector2 offset;
	public float bossScale = 1f;
	private float constantY;
	private bool activated;
	private Transform clone;
	
	public virtual void OnEnable ()
	{
		// Re-enabling keeps the existing copy instead of making another one.
		if ((clone != null)) return;
		
		if ((bool)(Singleton<Manager>.Instance.shadowSource))
		{
			clone = (Transform)Instantiate(Singleton<Manager>.Instance.shadowSource);
			clone.parent = Singleton<Manager>.Instance.shadowSource.parent;
			
			clone.SendMessage("MakePixelPerfect");
			clone.localScale = new Vector3((clone.localScale.x * scale.x), clone.localScale.y, clone.localScale.z);
			clone.localScale = new Vector3(clone.localScale.x, (clone.localScale.y * scale.y), clone.localScale.z);
			clone.localScale = clone.localScale * bossScale;
			
			constantY = transform.position.y;
			
			activated = true;
		}
		else
		{
			Debug.LogWarning("Cannot find shadow source in the current background.");
		}
	}

	public virtual void Update ()
	{
		if (activated)
		{
			// If the copy was destroyed elsewhere, DestroyShadow clears activated so tracking
			// stops.
			if (clone == null)
			{
				DestroyShadow();
			}
			else
			{
				clone.position = new Vector3(transform.position.x + offset.x, clone.position.y, clone.position.z);
				clone.position = new Vector3(clone.position.x, transform.position.y + offset.y, clone.position.z);
			}
		}
	}

	public virtual void DestroyShadow ()
	{
		activated = false;
		if (clone != null)
			UnityEngine.Object.Destroy(clone.gameObject);
	}
}
