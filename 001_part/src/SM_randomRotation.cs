/*
 * At start, turns the object once by random angles within ±max on each axis; by default only Y
 * varies, over a full turn.
 */
using UnityEngine;

[System.Serializable]
public class SM_randomRotation : MonoBehaviour
{
	public float rotationMaxX;
	public float rotationMaxY;
	public float rotationMaxZ;
	
	public SM_randomRotation ()
	{
		rotationMaxY = 360;
	}
	
	public virtual void Start ()
	{
		float x = Random.Range (-rotationMaxX, rotationMaxX);
		float y = Random.Range (-rotationMaxY, rotationMaxY);
		float z = Random.Range (-rotationMaxZ, rotationMaxZ);
		transform.Rotate (x, y, z);
	}
}
