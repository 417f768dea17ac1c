/*
 * Serializable plain record of one enemy's runtime values and flags.
 */
using System;

[Serializable]
public class RuntimeDataEnemy
{
	public bool active;
	public float hpAmount;
	public float atkCount;
	public int id;
	public float drop;
	public bool boss;
}
