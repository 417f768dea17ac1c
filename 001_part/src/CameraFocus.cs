/*
 * Drives a timed camera focus. Each entry point stores a target, the camera's starting position
 * and orthographic size, and a zoom factor, then resets a countdown that Update uses up frame by
 * frame. While the countdown runs, Update eases the camera toward a point between its start and
 * the target and shrinks the orthographic size; when unfocusing it runs the same path backward.
 * The static currentZoom lets other code read the current zoom. When a countdown ends, Update can
 * notify the Manager, or, for LastAttack, start the reverse pass at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


    [System.Serializable()]
public class CameraFocus : MonoBehaviour {
    private float zoom;
    private float targetRatio;
    private Transform @object;
    private Vector3 defaultPos;
    private float timer;
    private float timerMax;
    private bool direction;
    private bool autoUnfocus;
    private float defaultCamSize;
    private bool sendNotifications;
    [System.NonSerialized]
    public static float currentZoom = 1f;
    public float delay;
    
    public  CameraFocus() {
        this.zoom = 1.2f;
        this.targetRatio = 0.7f;
        this.timerMax = 0.4f;
        this.direction = true;
        this.sendNotifications = true;
        this.delay = 0.4f;
    }
    
    public virtual void Update() {
        Vector2 target = new Vector2();
        // A positive timer means a transition is running; every entry point sets it to timerMax.
        if(this.timer > 0) {
            this.timer -= Time.deltaTime;
            if(this.@object != null) {
                // The camera aims only part of the way: with targetRatio 0.7 it stops 70% of the
                // way from defaultPos to the target, not on the target itself.
                target = Vector2.Lerp(this.defaultPos, this.@object.position, this.targetRatio);
            }
            float ratio;
            // ratio runs from 0 to 1 while focusing and from 1 to 0 while unfocusing, so one
            // easing path serves both directions.
            if(this.direction == true) {
                ratio = 1 - (this.timer / this.timerMax);
            }
            else {
                ratio = this.timer / this.timerMax;
            }
            if(this.@object != null) {
                float lerped = Mathf.Lerp(this.defaultPos.x, target.x, Utils.EaseOut(0, 1, ratio));
                Vector3 pos = this.transform.position;
                pos.x = lerped;
                this.transform.position = pos;
                lerped = Mathf.Lerp(this.defaultPos.y, target.y, Utils.EaseOut(0, 1, ratio));
                pos = this.transform.position;
                pos.y = lerped;
                this.transform.position = pos;
            }
            // Mathf.SmoothStep clamps its t, so if the last frame overshoots the countdown, the
            // zoom still ends exactly at 1 or at zoom. For example, defaultCamSize 5 with zoom 1.2
            // ends at an orthographic size of about 4.17.
            currentZoom = Mathf.SmoothStep(1, this.zoom, ratio);
            Camera.main.orthographicSize = this.defaultCamSize / currentZoom;
            if(this.timer <= 0) {
                if(this.direction == true) {
                    if(this.sendNotifications == true) {
                        Singleton<Manager>.Instance.OnNotify(NOTIFICATION.ON_FOCUSED);
                    }
                    // LastAttack sets autoUnfocus. Clearing it here makes the reverse pass run
                    // only once, and that pass sends no notification because sendNotifications is
                    // false.
                    if(this.autoUnfocus == true) {
                        this.autoUnfocus = false;
                        this.direction = false;
                        this.timer = this.timerMax;
                    }
                }
                else {
                    if(this.sendNotifications == true) {
                        Singleton<Manager>.Instance.OnNotify(NOTIFICATION.ON_UNFOCUSED);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Zoom-only focus: the target is cleared, so Update changes the size but not the position, and
    /// defaultPos keeps whatever value it had before.
    /// </summary>
    public virtual void Focus() {
        this.@object = null;
        this.defaultCamSize = Camera.main.orthographicSize;
        this.timer = this.timerMax;
        this.zoom = 1.2f;
        this.targetRatio = 0.7f;
        this.sendNotifications = true;
        this.direction = true;
        Colorizer.Colorize(new Color(0.4f, 0.4f, 0.4f), this.timerMax);
    }
    
    /// <summary>
    /// This is a coroutine, so it runs only through StartCoroutine, and every field is set only
    /// after the delay has passed.
    /// </summary>
    public virtual IEnumerator Focus(Transform target) {
        yield return new WaitForSeconds(this.delay);
        this.@object = target;
        this.defaultPos = this.transform.position;
        this.defaultCamSize = Camera.main.orthographicSize;
        this.zoom = 1.2f;
        this.targetRatio = 0.7f;
        this.timer = this.timerMax;
        this.sendNotifications = true;
        this.direction = true;
        Colorizer.Colorize(new Color(0.4f, 0.4f, 0.4f), this.timerMax);
    }
    
    /// <summary>
    /// Same setup as Focus(Transform), but it takes effect immediately and skips the Colorizer
    /// tint.
    /// </summary>
    public virtual void Victory(Transform target) {
        this.@object = target;
        this.zoom = 1.2f;
        this.targetRatio = 0.7f;
        this.defaultPos = this.transform.position;
        this.defaultCamSize = Camera.main.orthographicSize;
        this.timer = this.timerMax;
        this.sendNotifications = true;
        this.direction = true;
    }
    
    public virtual void LastAttack(Transform target) {
        this.@object = target;
        this.defaultPos = this.transform.position;
        this.defaultCamSize = Camera.main.orthographicSize;
        this.timer = this.timerMax;
        this.zoom = 1.05f;
        this.targetRatio = 0.3f;
        this.autoUnfocus = true;
        this.sendNotifications = false;
        this.direction = true;
    }
    
    /// <summary>
    /// Reverses using the defaultPos, target and defaultCamSize stored by the last focus call.
    /// </summary>
    public virtual void UnFocus() {
        this.direction = false;
        this.timer = this.timerMax;
        Colorizer.Colorize(Colorizer.DefaultColor(), this.timerMax);
    }
    
    /// <summary>
    /// Snaps back without animation. The orthographic size is restored only if a zoom is currently
    /// applied, and of the position only x is restored.
    /// </summary>
    public virtual void ResetFocus() {
        if(currentZoom != 1) {
            Camera.main.orthographicSize = this.defaultCamSize;
            currentZoom = 1;
        }
        this.direction = false;
        this.timer = 0;
        Vector3 pos = this.transform.position;
        pos.x = this.defaultPos.x;
        this.transform.position = pos;
    }
}
