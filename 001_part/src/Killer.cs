/*
 * Counts down time seconds, then fires the optional notification and stops the particle system,
 * deactivates the object or destroys it, in that order of precedence.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class Killer : MonoBehaviour {
    public float time;
    public NOTIFICATION notification;
    public bool deactivateOnly;
    public bool stopParticle;
    private float timer;
    
    public  Killer() {
        // -1 means no notification; any value above it is sent.
        this.notification = (NOTIFICATION)(-1);
    }
    
    public virtual void Start() {
        this.timer = this.time;
    }
    
    /// <summary>
    /// Restarts the countdown so the object can be reused after deactivateOnly. A time of 0 or less
    /// never fires.
    /// </summary>
    public virtual void Init() {
        this.timer = this.time;
    }
    
    public virtual void Update() {
        if(this.timer > 0) {
            this.timer -= Time.deltaTime;
            if(this.timer < 0) {
                if((int)this.notification > -1) {
                    Singleton<Manager>.Instance.OnNotify(this.notification);
                }
                if(this.stopParticle == true) {
                    this.particleSystem.Stop();
                }
                else if(this.deactivateOnly == true) {
                    this.gameObject.SetActive(false);
                }
                else {
                    GameObject.Destroy(this.gameObject);
                }
            }
        }
    }
}
