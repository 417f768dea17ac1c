/*
 * Spins the object every frame at the per-axis speeds in degrees per second, in local space when
 * local is true, otherwise in world space.
 */
using UnityEngine;

[System.Serializable]
public class SM_rotateThis : MonoBehaviour
{
	public float rotationSpeedX;
	public float rotationSpeedY;
	public float rotationSpeedZ;
	private Vector3 rotationVector;
	public bool local;
	
	public SM_rotateThis ()
	{
		rotationSpeedX = 90;
		local = true;
		rotationVector = new Vector3 (rotationSpeedX, rotationSpeedY, rotationSpeedZ);
	}
	
	public virtual void Update ()
	{
		bool localB = true;
		if (local == localB) {
			// Scaling by frame time keeps the speed frame-rate independent; e.g. the default 90 on
			// X at 60 fps turns 1.5 degrees a frame.
			transform.Rotate (new Vector3 (rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime);
		}
		if (!local) {
			transform.Rotate (new Vector3 (rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime, Space.World);
		}
	}
}
