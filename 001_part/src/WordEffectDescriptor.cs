/*
 * Holds a word effect's settings. StateModifier.Inflict copies its type, param and duration onto
 * an enemy.
 */
using System;
using System.Runtime.CompilerServices;
using UnityScript.Lang;

[System.Serializable]
public class WordEffectDescriptor
{
	public WORDEFFECT_TARGET target;

	public WORDEFFECT_TYPE type;

	public int param;

	public int duration;

	public string config;

	public WordEffectDescriptor()
	{
	}
}
