/*
 * Places the object according to HudManager.openFactor. It uses a story position while a story
 * runs, a splash position when the factor is -1, and otherwise a point lerped between closed and
 * opened by the factor, optionally lerping the y scale as well. Interpolated placement is
 * rewritten only on frames where the factor changed. ignoreX moves only y, and preserveZ restores
 * the starting local z afterward.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class OpenClose : MonoBehaviour {
    public Vector2 splashPosition;
    public float splashScale;
    public Vector2 storyPosition;
    public float storyScale;
    public Vector2 openedPosition;
    public float openedScale;
    public Vector2 closedPosition;
    public float closedScale;
    public bool ignoreX;
    public bool useScale;
    public bool preserveZ;
    public bool viewportCoord;
    private float savedZ;
    private bool updating;
    private float lastFactor;
    
    public  OpenClose() {
        this.updating = true;
        this.lastFactor = -1;
    }
    
    public virtual void Start() {
        if(this.preserveZ == true) {
            this.savedZ = this.transform.localPosition.z;
        }
        if(this.viewportCoord == true) {
            // Runs once, so the y values set in the inspector are replaced by Utils.GetY results
            // for the rest of the object's life.
            this.closedPosition.y = Utils.GetY(this.closedPosition.y);
            this.openedPosition.y = Utils.GetY(this.openedPosition.y);
        }
    }
    
    public virtual void Update() {
        if(Singleton<HudManager>.Instance.openFactor != this.lastFactor) {
            this.updating = true;
        }
        else {
            this.updating = false;
        }
        this.lastFactor = Singleton<HudManager>.Instance.openFactor;
        if(StoryManager.activated) {
            this.transform.localPosition = this.storyPosition;
            // NaN never equals any factor, so the first frame after the story ends counts as
            // changed and replaces the story position.
            this.lastFactor = float.NaN;
            if(this.useScale == true) {
                float newScale = this.storyScale;
                Vector3 scale = this.transform.localScale;
                scale.y = newScale;
                this.transform.localScale = scale;
            }
        }
        else if(Singleton<HudManager>.Instance.openFactor == -1) {
            this.transform.localPosition = this.splashPosition;
            if(this.useScale == true) {
                float newScale = this.splashScale;
                Vector3 scale = this.transform.localScale;
                scale.y = newScale;
                this.transform.localScale = scale;
            }
        }
        else if(this.ignoreX == false) {
            if(this.updating == true) {
                // Assigning a Vector2 to localPosition sets z to 0; preserveZ at the end puts the
                // saved z back. For example, factor 0.25 places the object a quarter of the way
                // from closed to opened.
                this.transform.localPosition = Vector2.Lerp(this.closedPosition, this.openedPosition, Singleton<HudManager>.Instance.openFactor);
                if(this.useScale == true) {
                    float newScale = Mathf.Lerp(this.closedScale, this.openedScale, Singleton<HudManager>.Instance.openFactor);
                    Vector3 scale = this.transform.localScale;
                    scale.y = newScale;
                    this.transform.localScale = scale;
                }
            }
        }
        else {
            if(this.updating == true) {
                float lerpY = Mathf.Lerp(this.closedPosition.y, this.openedPosition.y, Singleton<HudManager>.Instance.openFactor);
                Vector3 pos = this.transform.localPosition;
                pos.y = lerpY;
                this.transform.localPosition = pos;
                if(this.useScale == true) {
                    float newScale = Mathf.Lerp(this.closedScale, this.openedScale, Singleton<HudManager>.Instance.openFactor);
                    Vector3 scale = this.transform.localScale;
                    scale.y = newScale;
                    this.transform.localScale = scale;
                }
            }
        }
        if(this.preserveZ == true) {
            float newZ = this.savedZ;
            Vector3 pos = this.transform.localPosition;
            pos.z = newZ;
            this.transform.localPosition = pos;
        }
    }
}
