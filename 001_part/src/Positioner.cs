/*
 * Holds inspector-editable placement entries. Each entry has an anchor, an optional Transform, an
 * offset, a rotation, and size, zoom and gachaSize values.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class PositionDescriptor {
    public ANCHOR_TYPE anchor;
    public Transform centerOfInterest;
    public Vector2 offset;
    public float size;
    public float zoom;
    public float gachaSize;
    public float rotation;
    
    public  PositionDescriptor() {
        this.size = 1;
        this.zoom = 2;
        this.gachaSize = 1;
    }
}

    [System.Serializable()]
public class Positioner : MonoBehaviour {
    public PositionDescriptor[] positionList;
}
