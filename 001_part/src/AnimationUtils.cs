/*
 * Drives an Animator through small public commands: a random delay from SetRandMin and SetRandMax
 * later sets a bool parameter, the same range feeds a random integer parameter, and other calls
 * change layer weights or pass messages up or down the hierarchy. anim is fetched in Start, so
 * these calls must come after it.
 */
using UnityEngine;

[System.Serializable]
public class AnimationUtils : MonoBehaviour
{
    private Animator anim;
    private float randMin;
    private float randMax;
    private float timer;
    private string flagToSet = string.Empty;

    public virtual void Start ()
    {
        anim = GetComponent("Animator") as Animator;
    }

    public virtual void Update ()
    {
        // Only the frame on which the countdown drops below zero clamps it and sets the stored
        // flag true, so each RandToTimer call fires the flag once.
        if(timer > 0)
        {
            timer -= Time.deltaTime;
            if(timer < 0)
            {
                timer = 0;
                anim.SetBool(flagToSet, true);
            }
        }
    }

    public virtual void SetRandMin (float min)
    {
        randMin = min;
    }

    public virtual void SetRandMax (float max)
    {
        randMax = max;
    }

    public virtual void ResetFlag (string flag)
    {
        anim.SetBool(flag, false);
    }

    public virtual void InitTimer ()
    {
        if(flagToSet != string.Empty)
        {
            anim.SetBool(flagToSet, false);
            flagToSet = string.Empty;
        }
    }

    public virtual void RandToTimer (string flag)
    {
        timer = Random.Range(randMin, randMax);
        flagToSet = flag;
    }

    public virtual void SkipTimer ()
    {
        // A tiny remainder makes Update fire the pending flag almost at once instead of waiting
        // out the random delay.
        timer = 0.01f;
    }

    public virtual void RandToIVar (string iVarName)
    {
        // The float is truncated to int: with range 0 to 3 the result is 0, 1 or 2, and 3 only on
        // an exact maximum.
        anim.SetInteger(iVarName, (int) Random.Range(randMin, randMax));
    }

    public virtual void SwitchSubLayer (int layerId)
    {
        // Starts at 1 to leave base layer 0 alone; layerId 0 therefore zeroes every sub-layer.
        for(int i = 1; i < anim.layerCount; i++)
        {
            if(i == layerId)
                anim.SetLayerWeight(i, 1);
            else
                anim.SetLayerWeight(i, 0);
        }
    }

    public virtual void ShowSubLayer (int layerId)
    {
        // enable layer
        if(anim != null)
            anim.SetLayerWeight(layerId, 1f);
    }

    public virtual void HideSubLayer (int layerId)
    {
        // disable layer
        if(anim != null)
            anim.SetLayerWeight(layerId, 0f);
    }

    public virtual void SendEvent (string evt)
    {
        transform.parent.SendMessage(evt, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void LayerFront (int tag)
    {
        BroadcastMessage("SwitchFront", tag);
    }

    public virtual void LayerBack (int tag)
    {
        BroadcastMessage("SwitchBack", tag);
    }

    public virtual void PrologueNext ()
    {
        StartCoroutine(Singleton<PrologueManager>.Instance.Next());
    }

    public virtual void PlayVoice (int voiceId)
    {
        transform.parent.SendMessage("PlayVoice", voiceId);
    }
}
