/*
 * Holds one buffered attack command and compares commands by their type for sorting. CompareTo
 * returns 1 for a null argument, for an object that is not an AttackBufferCommand (after logging a
 * warning), or for a command whose object is null.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AttackBufferCommand : IComparable
{
    public BUFFER_COMMAND_TYPE type;
    public Transform @object;
    public float param;

    public AttackBufferCommand (BUFFER_COMMAND_TYPE t, Transform obj, float p)
    {
        type = t;
        @object = obj;
        param = p;
    }

    public AttackBufferCommand _cmp;
    public virtual int CompareTo (object obj)
    {
        if(obj == null)
            // this instance goes before obj
            return 1;
        else
        {
            _cmp = obj as AttackBufferCommand;
            if(_cmp != null)
                return (_cmp.@object != null) ? type.CompareTo(_cmp.type) : 1;
            else
            {
                Debug.LogWarning("Object is not an AttackBufferCommand");
                return 1;
            }
        }
    }
}
