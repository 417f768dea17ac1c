/*
 * Fades the sprite's alpha over duration whenever the game state changes. It fades to 0 while a
 * story runs, to full when the game hasn't started or the parallax is moving, and down to alpha
 * once the game has started and the parallax is still. The on flag records which end was last
 * targeted, so each state change starts exactly one fade.
 */
using System;
using System.Linq;
using UnityEngine;


    [System.Serializable()]
public class ForegroundFader : MonoBehaviour {
    public float alpha;
    public Parallax parallax;
    private UISprite sprite;
    private bool on;
    private float timer;
    private float duration;
    private float from;
    private float to;
    
    public  ForegroundFader() {
        this.alpha = 0.2f;
        this.on = true;
        this.duration = 0.3f;
    }
    
    public virtual void Start() {
        this.sprite = ((UISprite)this.GetComponent("UISprite"));
    }
    
    public virtual void Update() {
        if(StoryManager.activated && this.on) {
            this.timer = this.duration;
            this.from = 1;
            this.to = 0;
            this.on = false;
        }
        else if(!StoryManager.activated && (!Singleton<Manager>.Instance.started || Parallax.moving) && !this.on) {
            this.timer = this.duration;
            this.from = this.alpha;
            this.to = 1;
            this.on = true;
        }
        else if(Singleton<Manager>.Instance.started && !Parallax.moving && this.on) {
            this.timer = this.duration;
            this.from = 1;
            this.to = this.alpha;
            this.on = false;
        }
        if(this.timer > 0) {
            this.timer = this.timer - (float)TimeManager.deltaTime;
            // Progress is 1 - timer/duration. For example, with duration 0.3 and 0.15 seconds
            // left, alpha is halfway between from and to.
            float lerped = Mathf.Lerp(this.from, this.to, 1 - (this.timer / this.duration));
            Color newColor = this.sprite.color;
            newColor.a = lerped;
            this.sprite.color = newColor;
        }
    }
}
