/*
 * Controls a story avatar: it tweens its x position, shakes and flips it, sets sprite sorting and
 * render layers, switches Animator expression and talk states, and tints it or plays particles and
 * voice. Move and Jump, when given a callback, end by calling StoryManager.Play once the tween or
 * a half-second timer runs out.
 */
using UnityEngine;

[System.Serializable]
public class AvatarUtils : MonoBehaviour
{
    public SpriteRenderer[] spriteOrder;
    public int currentPosition;
    public float storyScale = 1;
    public string[] storyNames; // first index is name, second is expression
    public int currentName; // index of the name to display
    /// <summary>
    /// Indexed by the same expression number as expressions, so each expression has its own talk
    /// bool.
    /// </summary>
    public string[] exprTalk = new string[4] {"talk", "talk2", "talk", "talk2"};
    public AudioClip voice;
    
    private bool flipped;
    private float moveFrom;
    private float moveTo;
    private float moveTimer;
    private float moveDuration;
    private bool moveCallback;
    private float timer;
    private float duration;
    private bool callback;
    private string[] expressions = new string[4] {"Idle", "Laugh", "Worry", "Angry"};
    private int currentExp;

    public virtual void Start ()
    {
        
    }

    public virtual void Update ()
    {
        if(moveTimer > 0)
        {
            moveTimer -= Time.deltaTime;
            // SmoothStep over the elapsed fraction: moving from 0 to 100 over 1 second gives 50 at
            // 0.5 seconds. The last frame snaps to moveTo exactly.
            float x = Mathf.SmoothStep(moveFrom, moveTo, 1-(moveTimer/moveDuration));
            Vector3 tmp = transform.localPosition;
            tmp.x = x;
            transform.localPosition = tmp;
            if(moveTimer <= 0)
            {
                float tmpVar = moveTo;
                tmp = transform.localPosition;
                tmp.x = tmpVar;
                transform.localPosition = tmp;

                if(moveCallback)
                    StoryManager.Play();
            }
        }

        if(timer > 0)
        {
            timer -= Time.deltaTime;
            if(timer <= 0)
                StoryManager.Play();
        }
    }

    public virtual void Flip ()
    {
        flipped = !flipped;

        // Writes 180 or 0 directly into the y component of the quaternion.
        int value = (flipped) ? 180 : 0;
        Quaternion tmp = transform.localRotation;
        tmp.y = value;
        transform.localRotation = tmp;
    }

    public virtual void Move (float to, float duration, bool callback)
    {
        moveFrom = transform.localPosition.x;
        moveTo = to;
        // With a duration of zero or less the tween never starts, so the position stays and no
        // callback fires.
        moveTimer = duration;
        moveDuration = duration;
        moveCallback = callback;
    }

    public virtual void Jump (bool callback)
    {
        kh shake = GetComponent("kh") as kh;
        shake.Shake(0.2f, 0.5f, true);

        // Update counts this timer down and resumes the story at zero; without callback no timer
        // is set.
        if(callback)
        {
            timer = 0.5f;
            duration = 0.5f;
        }
    }

    public virtual void Order (int @base)
    {
        // Each avatar gets a block of ten orders: base 2 gives 20, 21, 22 to the first renderers.
        // Null entries are skipped without using a number.
        @base *= 10;
        foreach(SpriteRenderer i in spriteOrder)
        {
            if(i != null)
                i.sortingOrder = @base++;
        }
    }

    public virtual void SetLayer (int newLayer)
    {
        SetLayerRecursively(gameObject, newLayer);
    }

    public virtual void SetLayerRecursively (GameObject obj, int newLayer)
    {
        if(null == obj) return;

        obj.layer = newLayer;

        foreach(Transform child in obj.transform)
        {
            if(null == child)
                continue;

            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    public virtual void PlayParticles ()
    {
        foreach(ParticleSystem p in transform.GetComponentsInChildren(typeof(ParticleSystem)))
        {
            p.Play();
        }
    }

    public virtual void StopParticles ()
    {
        foreach(ParticleSystem p in transform.GetComponentsInChildren(typeof(ParticleSystem)))
        {
            p.Stop();
        }
    }

    public virtual void SendEvent (string evt)
    {
        transform.parent.SendMessage(evt);
    }

    public virtual void SetState (int exp)
    {
        // exp must be 0 to 3 to index expressions. The state restarts from time 0 on layer 0, and
        // exp also selects the talk bool used by Talk and StopTalk.
        currentExp = exp;                        
        (GetComponent("Animator") as Animator).Play(expressions[exp], 0, 0f);
    }

    public virtual void Talk ()
    {
        (GetComponent("Animator") as Animator).SetBool(exprTalk[currentExp], true);
    }

    public virtual void StopTalk ()
    {
        (GetComponent("Animator") as Animator).SetBool(exprTalk[currentExp], false);
    }

    public virtual void ShakeScreen (float l)
    {
        // Shakes the main view by a fixed 2 and the HUD by a frame-relative amount; ShakeSmall
        // uses smaller values.
        Singleton<Manager>.Instance.shaker.Shake(2, l, true);
        Singleton<HudManager>.Instance.shaker.Shake(Utils.GetFrameX(0.03f), l, true);
    }

    public virtual void ShakeSmall (float l)
    {
        Singleton<Manager>.Instance.shaker.Shake(0.5f, l, true);
        Singleton<HudManager>.Instance.shaker.Shake(Utils.GetFrameX(0.01f), l, true);
    }

    public virtual void Colorize (Color col)
    {
        // The true argument includes inactive children, so hidden parts are tinted too.
        foreach(SpriteRenderer i in GetComponentsInChildren(typeof(SpriteRenderer), true))
        {
            i.color = col;
        }
    }

    public virtual void PlayVoice ()
    {
        if(voice != null)
            Singleton<SoundManager>.Instance.PlayVoice(voice);
    }
}
