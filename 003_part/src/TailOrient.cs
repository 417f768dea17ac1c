/*
 * Turns this object about its z axis to face a point one unit behind target, toward where target
 * just was, updating only on frames when target has moved.
 */
using UnityEngine;

public class TailOrient : MonoBehaviour {
	
	public Transform target;
	
	private Vector3 lastPos;
	
		public virtual void Start() {
		lastPos = target.position;
	}
	
		public virtual void Update() {
		if (target.position != lastPos) {
			var vec = target.position + (lastPos - target.position).normalized;
			var toQuat = Quaternion.LookRotation(vec - transform.position, transform.TransformDirection(Vector3.up));
			transform.rotation = new Quaternion(0, 0, toQuat.z, toQuat.w);
			lastPos = target.position;
		}
	}
}
