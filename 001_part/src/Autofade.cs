/*
 * Fades a UIPanel's alpha in over duration while its condition holds (more than minimum children,
 * or checkAutofilter's sprite enabled). It fades out after HidePanel and calls ModalManager.Hidden
 * when the fade-out ends.
 */
using UnityEngine;

[System.Serializable]
public class AutoFade : MonoBehaviour
{
    private UIPanel panel;
    private float timer;
    public float duration = 0.5f;
    public int minimum = 2;
    public UISprite checkAutofilter;
    
    private bool on;
    private bool closing;
    private bool updating;

    public virtual void Start ()
    {
        panel = GetComponent("UIPanel") as UIPanel;
        panel.alpha = 0;
    }

    public virtual void Update ()
    {
        bool _tmp;
        if(checkAutofilter == null)
            _tmp = transform.childCount > minimum;
        else
            _tmp = checkAutofilter.enabled;
        if(_tmp && !on)
        {
            updating = true;
            timer += TimeManager.deltaTime;
            // With duration 0.5 and timer 0.25 the panel gets EaseOut(0, 1, 0.5). Timer is clamped
            // to duration, so a later fade-out starts from full.
            panel.SetAlphaRecursive(Utils.EaseOut(0, 1, timer / duration), true);
            if(timer > duration)
            {
                panel.SetAlphaRecursive(1, true);
                timer = duration;
                on = true;
                updating = false;
            }
        }
        else if(closing && on)
        {
            updating = true;
            timer -= TimeManager.deltaTime;
            panel.SetAlphaRecursive(Utils.EaseOut(0, 1, timer / duration), true);
            if(timer <= 0)
            {
                panel.SetAlphaRecursive(0, true);
                timer = 0;
                on = false;
                closing = false;
                Singleton<ModalManager>.Instance.Hidden();
            }
        }
        else if((!_tmp && on) || updating)
        {
            panel.SetAlphaRecursive(0, true);
            on = false;
            timer = 0;
            closing = false;
            updating = false;
        }
    }

    public virtual void HidePanel ()
    {
        closing = true;
    }
}
