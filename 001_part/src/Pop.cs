/*
 * Animates a popped orb from startPosition to endPosition over duration. It adds a vertical offset
 * that Utils.Interpolate takes from popStrength toward 0, and spins from a random 360 to 720
 * degrees toward 0. When done, it reports its ORB_TYPE to HudManager.OnOrbOver and destroys
 * itself. Init must be called first to set the endpoints.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class Pop : MonoBehaviour {
    public float duration;
    public ORB_TYPE type;
    public float popStrength;
    private float timer;
    private Vector2 endPosition;
    private Vector2 startPosition;
    private float verticalAdjust;
    private float rotationStart;
    
    public virtual void Init(Vector2 start,Vector2 end) {
        this.startPosition = start;
        this.endPosition = end;
        this.transform.localPosition = start;
    }
    
    public virtual void Start() {
        this.rotationStart = UnityEngine.Random.Range(360f, 720f);
    }
    
    public virtual void Update() {
        double delta = TimeManager.deltaTime;
        this.timer = (float)(this.timer + delta);
        this.verticalAdjust = Utils.Interpolate(this.popStrength, 0, this.timer / this.duration);
        float angle = Utils.Interpolate(this.rotationStart, 0, this.timer / this.duration);
        Quaternion rot = this.transform.localRotation;
        Vector3 euler = rot.eulerAngles;
        euler.z = angle;
        rot.eulerAngles = euler;
        this.transform.localRotation = rot;
        // The vertical offset is a fraction of Screen.height, so popStrength 0.1 on a
        // 1000-pixel-high screen lifts the end point by up to 100.
        this.transform.localPosition = Vector2.Lerp(this.startPosition, new Vector3(this.endPosition.x, this.endPosition.y + Screen.height * this.verticalAdjust, 0), this.timer / this.duration);
        if(this.timer >= this.duration) {
            Singleton<HudManager>.Instance.OnOrbOver((int)this.type, null);
            GameObject.Destroy(this.gameObject);
        }
    }
}
