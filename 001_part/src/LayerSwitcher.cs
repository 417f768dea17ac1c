/*
 * Moves a SpriteRenderer between two sorting orders when the passed tag equals patternTag. Each
 * order is an offset added to the depth set by SetDepth.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class LayerSwitcher : MonoBehaviour {
    public SpriteRenderer sprite;
    public int patternTag;
    public int frontLayer;
    public int backLayer;
    private int depth;
    
    public  LayerSwitcher() {
        this.patternTag = 1;
    }
    
    public virtual void SwitchFront(int t) {
        if(t == this.patternTag) {
            // For example, depth 10 with frontLayer 2 gives sorting order 12.
            this.sprite.sortingOrder = this.depth + this.frontLayer;
        }
    }
    
    public virtual void SwitchBack(int t) {
        if(t == this.patternTag) {
            this.sprite.sortingOrder = this.depth + this.backLayer;
        }
    }
    
    public virtual void SetDepth(int d) {
        this.depth = d;
    }
}
