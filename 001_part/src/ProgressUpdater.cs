/*
 * Shows the LoadingManager loader's download progress as a rounded percentage in the UILabel; for
 * example, 0.456 becomes "46%".
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class ProgressUpdater : MonoBehaviour {
    private UILabel lbl;
    
    public virtual void Start() {
        this.lbl = ((UILabel)this.GetComponent("UILabel"));
    }
    
    public virtual void Update() {
        // Until progress rises above 0, the label keeps its existing text.
        if(Singleton<LoadingManager>.Instance.loader.downloadingProgress > 0) {
            this.lbl.text = Mathf.Round(Singleton<LoadingManager>.Instance.loader.downloadingProgress * 100) + "%";
        }
    }
}
