/*
 * Keeps a HUD element placed over a scene Transform every frame. It normally positions itself with
 * Utils.WorldToHUD plus an offset; with inverse set, it writes its world position directly.
 * Options can retarget it to the current enemy's center of mass, destroy or park it when the
 * target is gone, toggle its child sprites with the target's active state, and carry over changes
 * in the target's z rotation. Init sets the target and, when useZoom is on, records the starting
 * scale.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class HudFollower : MonoBehaviour {
    public Transform @object;
    private Vector3 defaultScale;
    public Vector2 offset;
    public bool destroyOnNull;
    public bool matchRotation;
    public bool useZoom;
    public bool inverse;
    public bool centerOnEnemy;
    public bool hideOnHidden;
    private float rotationAtStart;
    private bool hidden;
    
    public  HudFollower() {
        this.offset = new Vector2();
        this.destroyOnNull = true;
        this.useZoom = true;
    }
    
    public virtual void Init(Transform obj) {
        this.@object = obj;
        if(this.useZoom == true) {
            this.defaultScale = this.transform.localScale;
        }
        this.Match();
    }
    
    public virtual void Init(Transform obj, Vector2 off) {
        this.@object = obj;
        this.offset = off;
        if(this.useZoom == true) {
            this.defaultScale = this.transform.localScale;
        }
        this.Match();
    }
    
    public virtual void SetOffset(Vector2 vec) {
        this.offset = vec;
    }
    
    public virtual void Start() {
        if(this.matchRotation == true) {
            this.rotationAtStart = this.@object.rotation.eulerAngles.z;
        }
        this.Match();
    }
    
    public virtual void Update() {
        this.Match();
    }
    
    public virtual void Match() {
        // With centerOnEnemy set, the target is replaced every frame, so a target set through Init
        // is ignored while an enemy exists. If the enemy is dead, the element is parked at local x
        // 10000 instead.
        if(this.centerOnEnemy == true && Singleton<Manager>.Instance.enemy != null) {
            this.@object = Singleton<Manager>.Instance.enemy.centerOfMass;
            if(Singleton<Manager>.Instance.enemy.dead) {
                Vector3 pos = this.transform.localPosition;
                pos.x = 10000;
                this.transform.localPosition = pos;
                return;
            }
        }
        if(this.@object == null) {
            if(this.destroyOnNull == true) {
                GameObject.Destroy(this.gameObject);
            }
            else {
                Vector3 pos = this.transform.localPosition;
                pos.x = 10000;
                this.transform.localPosition = pos;
            }
        }
        else {
            if(this.hideOnHidden == true) {
                bool active = this.@object.gameObject.activeSelf;
                // Acts only on a change. When the target becomes inactive, all child UISprites are
                // disabled; when it becomes active again, they are enabled. hidden records which
                // of the two was done last.
                if((this.hidden == false && !active) || (this.hidden == true && active)) {
                    Component[] sprites = this.GetComponentsInChildren(typeof(UISprite));
                    for(int i = 0; i < sprites.Length; i++) {
                        ((UISprite)sprites[i]).enabled = this.hidden;
                    }
                    this.hidden = !this.hidden;
                }
            }
            if(this.inverse == true) {
                this.transform.position = this.@object.localToWorldMatrix.MultiplyPoint3x4(this.@object.localPosition);
            }
            else {
                this.transform.localPosition = Utils.WorldToHUD(this.@object, this.offset);
            }
            if(this.matchRotation == true) {
                // Applies the target's rotation change since the last call, not its absolute
                // angle. If the target's z went from 10 to 25, diff is -15 and this element's z
                // grows by 15.
                float diff = this.rotationAtStart - this.@object.rotation.eulerAngles.z;
                this.rotationAtStart = this.@object.rotation.eulerAngles.z;
                float newAngle = this.transform.rotation.eulerAngles.z - diff;
                Quaternion rot = this.transform.rotation;
                Vector3 euler = rot.eulerAngles;
                euler.z = newAngle;
                rot.eulerAngles = euler;
                this.transform.rotation = rot;
            }
        }
    }
}
