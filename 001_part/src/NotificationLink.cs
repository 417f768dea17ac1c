/*
 * Opens url through NetManager when a press is released, unless the press dragged further in total
 * than Utils.DRAG_MARGIN scaled by the screen ratio.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class NotificationLink : MonoBehaviour {
    public string url;
    private bool pressing;
    private float dragTotal;
    
    public virtual void OnPress(bool isPressed) {
        if(isPressed == true) {
            this.pressing = true;
        }
        else {
            if(this.pressing == true) {
                Singleton<NetManager>.Instance.ExecuteLink(this.url);
            }
            // Reset here so the next press measures its drag from zero.
            this.dragTotal = 0;
        }
    }
    
    public virtual void OnDrag(Vector2 delta) {
        this.dragTotal += delta.magnitude;
        if(!(this.dragTotal <= Utils.DRAG_MARGIN * Utils.SCREEN_RATIO())) {
            this.pressing = false;
        }
    }
}
