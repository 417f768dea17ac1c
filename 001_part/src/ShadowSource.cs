/*
 * Registers this transform as Manager's shadow source when InitShadowSource is called.
 */
using System;
using UnityEngine;

[Serializable]
public class ShadowSource : MonoBehaviour
{
	public virtual void InitShadowSource ()
	{
		Singleton<Manager>.Instance.shadowSource = transform;
	}
}
