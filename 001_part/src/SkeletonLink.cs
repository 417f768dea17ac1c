/*
 * Each frame sets the local x angle to GachaManager.rotate times rotationInfluence, keeping the y
 * and z angles.
 */
using System;
using UnityEngine;

[Serializable]
public class SkeletonLink : MonoBehaviour
{
	
	public float rotationInfluence;
	
	public SkeletonLink ()
	{
		rotationInfluence = 1f;
	}
	
	public virtual void Update ()
	{
		float inh = rotationInfluence * Singleton<GachaManager>.Instance.rotate;
		Quaternion c = transform.localRotation;
		Vector3 ouh = c.eulerAngles;
		ouh.x = inh;
		c.eulerAngles = ouh;
		transform.localRotation = c;
	}

}
