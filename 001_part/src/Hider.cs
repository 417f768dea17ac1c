/*
 * Shows or hides the sprite by fading its alpha according to one game condition: whether the
 * Manager reports an attack available, or whether Colorizer is in boss mode. Each frame it
 * compares the condition with its show flag and starts a fade only when the two disagree. Fades
 * run on TimeManager.deltaTime, and a fade time of 0 sets the alpha at once.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class Hider : MonoBehaviour {
    public HIDE_CONDITION condition;
    public float fadeIn;
    public float fadeOut;
    private UISprite spr;
    /// <summary>
    /// Starts false, so a sprite whose condition is false at start keeps its authored alpha until
    /// the condition first turns true.
    /// </summary>
    private bool show;
    private bool toshow;
    private bool tohide;
    private float timer;
    
    public virtual void Start() {
        this.spr = ((UISprite)this.GetComponent("UISprite"));
    }
    
    public virtual void Update() {
        this.toshow = false;
        this.tohide = false;
        // Any condition other than these two never sets toshow or tohide, so the sprite is left
        // unchanged.
        switch(this.condition) {
            case HIDE_CONDITION.ATTACK_UNAVAILABLE:
            if(this.show == false && Singleton<Manager>.Instance.attackAvailable == true) {
                this.toshow = true;
            }
            else if(this.show == true && Singleton<Manager>.Instance.attackAvailable == false) {
                this.tohide = true;
            }
            break;
            case HIDE_CONDITION.BOSS_WAVE:
            if(this.show == false && Colorizer.boss == true) {
                this.toshow = true;
            }
            else if(this.show == true && Colorizer.boss == false) {
                this.tohide = true;
            }
            break;
        }
        if(this.toshow == true) {
            this.show = true;
            if(this.fadeIn == 0) {
                float alpha = 1;
                Color newColor = this.spr.color;
                newColor.a = alpha;
                this.spr.color = newColor;
                this.timer = 0;
            }
            else {
                this.timer = this.fadeIn;
            }
        }
        else if(this.tohide == true) {
            this.show = false;
            if(this.fadeOut == 0) {
                float alpha = 0;
                Color newColor = this.spr.color;
                newColor.a = alpha;
                this.spr.color = newColor;
                this.timer = 0;
            }
            else {
                this.timer = this.fadeOut;
            }
        }
        if(this.timer > 0) {
            this.timer = this.timer - (float)TimeManager.deltaTime;
            if(this.show == true) {
                // timer falls from fadeIn to 0, so timer/fadeIn falls from 1 to 0 and alpha rises
                // from 0 to 1. The hide branch mirrors this using fadeOut.
                float lerped = Mathf.Lerp(1, 0, this.timer / this.fadeIn);
                Color newColor = this.spr.color;
                newColor.a = lerped;
                this.spr.color = newColor;
            }
            else {
                float lerped = Mathf.Lerp(0, 1, this.timer / this.fadeOut);
                Color newColor = this.spr.color;
                newColor.a = lerped;
                this.spr.color = newColor;
            }
            if(this.timer <= 0) {
                this.timer = 0;
            }
        }
    }
}
