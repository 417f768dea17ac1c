/*
 * Holds three integers, val, stack and item, which the constructor sets together.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class GridContent {
    public int val;
    public int stack;
    public int item;
    
    public  GridContent(int v,int s, int i) {
        this.val = v;
        this.stack = s;
        this.item = i;
    }
}
