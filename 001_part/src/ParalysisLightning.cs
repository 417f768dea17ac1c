/*
 * Flickers a lightning sprite. Each cycle, Shuffle gives it a random angle, size and position
 * within 40 units, and Update fades its alpha along opacityCurve. When the cycle's timer runs out,
 * the next Shuffle starts a new cycle.
 */
using System;
using System.Linq;
using UnityEngine;


    [System.Serializable()]
public class ParalysisLightning : MonoBehaviour {
    public UISprite sprite;
    public AnimationCurve opacityCurve;
    public float duration;
    private float timer;
    private float ratio;
    
    public  ParalysisLightning() {
        this.duration = 0.8f;
    }
    
    public virtual void Start() {
        this.Shuffle();
    }
    
    public virtual void Update() {
        this.timer = this.timer - (float)TimeManager.deltaTime;
        if(this.timer < 0) {
            this.Shuffle();
        }
        this.ratio = 1 - (this.timer / this.duration);
        float alpha = this.opacityCurve.Evaluate(this.ratio);
        Color newColor = this.sprite.color;
        newColor.a = alpha;
        this.sprite.color = newColor;
    }
    
    public virtual void Shuffle() {
        int angle = UnityEngine.Random.Range(-180, 180);
        Quaternion quat = this.transform.localRotation;
        Vector3 euler = quat.eulerAngles;
        euler.z = angle;
        quat.eulerAngles = euler;
        this.transform.localRotation = quat;
        this.sprite.MakePixelPerfect();
        float size = UnityEngine.Random.Range(0.5f, 1f);
        this.transform.localScale = this.transform.localScale * size;
        // Smaller bolts get shorter cycles. Because Update uses 1 - timer/duration, size 0.5
        // starts the curve at 0.5 and runs it to 1.
        this.timer = this.duration * size;
        this.transform.localPosition = UnityEngine.Random.insideUnitCircle * 40;
    }
}
