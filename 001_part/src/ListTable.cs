/*
 * Component whose Start and fill methods have empty bodies.
 */
using UnityEngine;
using System;

[Serializable]
public class ListTable : MonoBehaviour
{
	private YuGUI				yu;										// yugui用スクリプト

	public void Start()
	{
	}

	public void fill()
	{
	}
}
