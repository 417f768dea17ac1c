/*
 * Produces random values that stay constant within each freq-second window of level time. It does
 * this by reseeding UnityEngine.Random from a per-instance seed plus the window index. Lerp then
 * smooths between the values of consecutive windows.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class Randomizer {
    private float seed;
    private float freq;
    private bool useNegative;
    private float lastVal;
    private float nextVal;
    private EASING_TYPE easing;
    
    public  Randomizer() {
        this.useNegative = true;
        this.easing = EASING_TYPE.SMOOTH;
    }
    
    public virtual void Init(float f) {
        this.Init(f, true);
    }
    
    public virtual void Init(float f,bool negative) {
        this.freq = f;
        this.useNegative = negative;
        this.seed = UnityEngine.Random.Range(0, 100);
    }
    
    private void Seed() {
        // This reseeds the shared generator, so other Random calls made afterward follow this
        // seed. For example, freq 2 at 5 seconds gives window 2.
        UnityEngine.Random.seed = (int)(this.seed + Mathf.Floor(Time.timeSinceLevelLoad / this.freq));
    }
    
    public virtual float Rand() {
        if(this.useNegative == true) {
            return UnityEngine.Random.Range(-1f, 1f);
        }
        return UnityEngine.Random.value;
    }
    
    public virtual float Value() {
        this.Seed();
        return this.Rand();
    }
    
    public virtual float Lerp() {
        float val = this.Value();
        if(val != this.nextVal) {
            this.lastVal = this.nextVal;
            this.nextVal = val;
        }
        if(this.easing == EASING_TYPE.SMOOTH) {
            // t is the phase within the window: at 5 seconds with freq 2, Repeat gives 1, so t is
            // 0.5. Easing types other than SMOOTH log a message and return 0.
            return Mathf.SmoothStep(this.lastVal, this.nextVal, Mathf.Repeat(Time.timeSinceLevelLoad, this.freq) * (1 / this.freq));
        }
        else {
            Debug.Log("Easing not implemented");
        }
        return 0;
    }
}
