/*
 * Turns an object to follow the movement of target. On each frame where the target has moved, the
 * object aims at a point trailing behind the target, then records the target's new position.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TailOrient : MonoBehaviour
{
	public Transform target;

	private Vector3 lastPos;

	public TailOrient()
	{
	}

	public virtual void Start()
	{
		this.lastPos = this.target.position;
	}

	public virtual void Update()
	{
		if (!(this.target.position == this.lastPos))
		{
			// The aim point is one unit from the target, toward its previous position.
			Vector3 position = this.target.position + (this.lastPos - this.target.position).normalized;
			Quaternion quaternion = Quaternion.LookRotation(position - this.transform.position, this.transform.TransformDirection(Vector3.up));
			// Only the z and w components are kept, so the object turns about its z axis.
			this.transform.rotation = new Quaternion(0f, 0f, quaternion.z, quaternion.w);
			this.lastPos = this.target.position;
		}
	}
}
