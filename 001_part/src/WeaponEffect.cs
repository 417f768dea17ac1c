/*
 * Plain data holding the slash and impact strings of a weapon's effects.
 */
using System;
using System.Runtime.CompilerServices;
using UnityScript.Lang;

[System.Serializable]
public class WeaponEffect
{
	public string slash;

	public string impact;

	public WeaponEffect()
	{
	}
}
