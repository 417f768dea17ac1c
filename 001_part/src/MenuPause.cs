/*
 * A MonoBehaviour whose Awake, OnStart and Main methods are all empty.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MenuPause : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void OnStart()
    {
    }

    public virtual void Main()
    {
    }
}
