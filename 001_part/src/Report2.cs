/// <summary>
/// Three MonoBehaviours for scrolling scenery and enemy animation. CloudScroller picks a random
/// cloud type and variation, moves itself along x each frame and re-rolls and re-positions itself
/// once it passes 350 units from the centre. EnemyAnim2D and EnemyAnimTween both implement
/// AnimatedObject by mapping integer type codes to animation actions. Each keeps a static depth
/// counter shared by all its instances, so draw order depends on the order in which instances start
/// or are initialised.
/// </summary>
[System.Serializable]
public class CloudScroller : UnityEngine.MonoBehaviour {
    public string rootString;
    private int type;
    private int variation;
    private float speed;
    public float[] speeds;
    public int[] variationCnt;
    public float scale;
    public bool fixedDefault;
    public bool useY;
    public bool useRandomSpeed;
    public bool ignoreSprite;
    private bool inverse;
    public CloudScroller() {
        rootString = "gv-kumo";
        speeds = new float[]{5f, 10f};
        variationCnt = new int[]{4, 2};
        scale = 1f;
        useY = true;
        useRandomSpeed = true;
    }
    public virtual void Init(bool change) {
        // The type indexes both variationCnt and speeds, so speeds must be at least as long as
        // variationCnt. With the defaults, type 1 gives base speed 10. The integer Range excludes
        // its maximum, so the random bonus is 0 to 4, giving 10 to 14.
        type = UnityEngine.Random.Range(0, variationCnt.Length);
        speed = speeds[type];
        if (useRandomSpeed) speed += UnityEngine.Random.Range(0, 5);
        // A negative speed marks leftward travel, which flips both the spawn side and the wrap
        // test.
        if (!(speed >= 0)) inverse = true;
        variation = UnityEngine.Random.Range(0, variationCnt[type]);
        if (!ignoreSprite) {
            UISprite sprite = (UISprite)GetComponent("UISprite");
            // With the defaults, type 1 and variation 0 produce the name "gv-kumo2-1".
            if (change) sprite.spriteName = rootString + (type + 1) + "-" + (variation + 1);
            sprite.MakePixelPerfect();
            sprite.transform.localScale = sprite.transform.localScale * scale;
        }
    }
    public virtual void Reinit() {
        Init(true);
        float width = transform.localScale.x;
        UnityEngine.Vector3 position = transform.localPosition;
        // The cloud is placed just beyond the edge opposite to its travel direction, with
        // localScale.x as the width.
        position.x = !inverse ? -350 - width : 350 + width;
        transform.localPosition = position;
        if (useY) {
            position = transform.localPosition;
            // The integer Range yields a height from 250 to 349.
            position.y = UnityEngine.Random.Range(250, 350);
            transform.localPosition = position;
        }
    }
    public virtual void Start() => Init(!fixedDefault);
    public virtual void Update() {
        UnityEngine.Vector3 position = transform.localPosition;
        position.x = position.x + UnityEngine.Time.deltaTime * speed * Manager.feverModifier;
        transform.localPosition = position;
        // The wrap test runs only when ignoreSprite is false.
        if (!ignoreSprite) if (!inverse ? transform.localPosition.x > 350 : transform.localPosition.x < -350) Reinit();
    }
}

[System.Serializable]
public class EnemyAnim2D : UnityEngine.MonoBehaviour, AnimatedObject {
    public UnityEngine.Animator anim;
    public float scale;
    [System.NonSerialized]
    public static int depth;
    private bool walking;
    public EnemyAnim2D() => scale = 1.2f;
    public virtual void Init() {
        transform.localScale = transform.localScale * scale;
        transform.parent = Singleton<Manager>.Instance.gameRoot;
    }
    public virtual void Start() {
        UnityEngine.Component[] renderers = transform.GetComponentsInChildren(typeof(UnityEngine.SpriteRenderer));
        for (int i = 0; i < renderers.Length; i++) {
            UnityEngine.SpriteRenderer spriteRenderer = (UnityEngine.SpriteRenderer)renderers[i];
            spriteRenderer.sortingLayerName = "ENEMY";
            spriteRenderer.sortingOrder = spriteRenderer.sortingOrder + depth;
        }
        transform.BroadcastMessage("SetDepth", depth, UnityEngine.SendMessageOptions.DontRequireReceiver);
        depth += 50;
    }
    public static void ResetDepth() => depth = 0;
    public virtual void PlayAnim(int type) => PlayAnim(type, string.Empty);
    /// <summary>
    /// Type codes: 0 ends walking, or plays idle if not walking. 1 starts walking. 2 plays the
    /// given state. 5 triggers an attack with counter 2. 3 plays damage only from idle. 4 plays
    /// death. Any other code does nothing.
    /// </summary>
    public virtual void PlayAnim(int type, string state) {
        if (type == 0) if (walking) {
            anim.SetBool("walk", false);
            walking = false;
        } else anim.Play("idle"); else if (type == 1) {
            walking = true;
            anim.SetBool("walk", true);
        } else if (type == 2) anim.Play(state); else if (type == 5) {
            anim.SetInteger("counter", 2);
            anim.SetBool("attack", true);
        } else if (type == 3) {
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("idle")) anim.Play("damage");
        } else if (type == 4) anim.Play("death");
    }
}

[System.Serializable]
public class EnemyAnimTween : UnityEngine.MonoBehaviour, AnimatedObject {
    public UISprite[] spriteOrder;
    [System.NonSerialized]
    public static int depth = 100;
    public virtual void Init() {
        for (int i = 0; i < spriteOrder.Length; i++) {
            spriteOrder[i].depth = depth++;
        }
    }
    public static void ResetDepth() => depth = 100;
    public virtual void PlayAnim(int type) => PlayAnim(type, string.Empty);
    /// <summary>
    /// Only codes 3 and 4 act. Both shake the object, and 4 also fades out the "Animation" child
    /// over 2 seconds.
    /// </summary>
    public virtual void PlayAnim(int type, string state) {
        kh shake;
        if (type == 3) {
            shake = (kh)GetComponent("kh");
            shake.Shake(10f, 0.4f, true);
        } else if (type == 4) {
            shake = (kh)GetComponent("kh");
            shake.Shake(10f, 0.4f, true);
            (transform.FindChild("Animation").GetComponent("Fade") as Fade).FadeOut(2f, -1);
        }
    }
}
