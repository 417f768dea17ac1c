/*
 * Controls the child particle systems of one object. It sets their sorting layer at start, plays
 * the child with a given name while stopping the rest, and can schedule the whole object for
 * removal.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class ParticleGroup : MonoBehaviour {
    public string sortingLayer;
    
    public virtual void Start() {
        for(int i = 0; i < this.transform.childCount; i++) {
            Transform child = this.transform.GetChild(i);
            child.particleSystem.renderer.sortingLayerName = this.sortingLayer;
        }
    }
    
    public virtual void Play(string name) {
        for(int i = 0; i < this.transform.childCount; i++) {
            Transform child = this.transform.GetChild(i);
            if(child.name == name) {
                child.particleSystem.Play();
            }
            else {
                child.particleSystem.Stop();
            }
        }
    }
    
    public virtual void SetDuration(float duration) {
        // Killer's Start copies time into its timer after this method returns, so setting time
        // here takes effect.
        Killer killer = (Killer)this.gameObject.AddComponent("Killer");
        killer.time = duration;
    }
}
