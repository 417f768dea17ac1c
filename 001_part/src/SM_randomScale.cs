/*
 * At start, gives the object a uniform random scale between minScale and maxScale, 1 to 2 by
 * default.
 */
using UnityEngine;

[System.Serializable]
public class SM_randomScale : MonoBehaviour
{
	public float minScale;
	public float maxScale;
	
	public SM_randomScale ()
	{
		minScale = 1;
		maxScale = 2;
	}
	
	public virtual void Start ()
	{
		float range = Random.Range (minScale, maxScale);
		transform.localScale = new Vector3 (range, range, range);
	}
	
	public virtual void Update ()
	{
	}
}
