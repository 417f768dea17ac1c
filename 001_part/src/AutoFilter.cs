/*
 * Shows or hides a UISprite overlay and its collider by how many children its parent holds,
 * switching only when the count crosses minimum so each change happens once. A header overlay
 * hides while the modal header has more than one child. Everything hides once a story or prologue
 * runs. A text overlay also follows the alpha of the modal's first text panel. The static activate
 * gate and pressed flag are shared by every instance.
 */
using UnityEngine;

[System.Serializable]
public class AutoFilter : MonoBehaviour
{
    public int minimum = 1;
    public bool checkActivate;
    public bool checkTextBg;
    public bool checkText;
    public int layer;
    
    public UIAtlas atlas;
    
    private int maxTouch; // gesture
    private Vector2 touch0Pos;
    private Vector2 touch1Pos;
    
    private bool on;
    private UISprite sprite;
    private float defaultAlpha;
    private UIPanel copyAlphaFromPanel;
    
    [System.NonSerialized]
    public static bool activate = true;
    
    [System.NonSerialized]
    public static bool pressed;

    public virtual void Start ()
    {
        sprite = GetComponent("UISprite") as UISprite;
        sprite.atlas = atlas;

        // copyAlphaFromPanel is assigned only here, so checkText must not be turned on after
        // Start.
        if(checkText)
        {
            // store main texture color alpha value
            defaultAlpha = sprite.color.a;
            // assign panel to copy it's alpha
            copyAlphaFromPanel = Singleton<ModalManager>.Instance.textParent[0].GetComponent("UIPanel") as UIPanel;
        }
    }

    public virtual void Update ()
    {
        if(checkTextBg && Singleton<ModalManager>.Instance.headerParent.childCount > 1)
        {
            collider.enabled = false;
            on = false;
            sprite.enabled = false;
        }
        else if(StoryManager.activated || PrologueManager.activated)
        {
            // hide for good when story/prologue started
            sprite.enabled = false;
            collider.enabled = false;
            on = false;
        }
        else
        {
            if(checkText)
            {
                // copy main texture alpha value from associated panel
                float result = defaultAlpha * copyAlphaFromPanel.alpha;
                Color tmp = sprite.color;
                tmp.a = result;
                sprite.color = tmp;

                if(Singleton<ModalManager>.Instance.textParent[0].childCount > 1)
                {
                    // need to toggle this back on when text is visible
                    // will toggle on/off based on associated panel alpha values
                    collider.enabled = true;
                    on = true;
                    sprite.enabled = true;
                    // Returning here skips the child-count check below, so while the text panel
                    // has content the overlay stays on whatever minimum is.
                    return;
                }
            }

            if(transform.parent.childCount > minimum && !on)
            {
                if(!checkActivate || activate)
                {
                    // When the tutorial blocks this layer only the sprite is left as it is; the
                    // collider and on still change.
                    if(!TutorialManager.BlockAutoFilter(layer))
                        sprite.enabled = true;

                    collider.enabled = true;
                    on = true;
                }
            }
            else if(transform.parent.childCount <= minimum && on)
            {
                if(!TutorialManager.BlockAutoFilter(layer))
                    sprite.enabled = false;
                
                collider.enabled = false;
                on = false;
            }
        }
    }

    public virtual void OnPress(bool isPressed)
    {
        if(isPressed)
        {
            pressed = true;
            // maxTouch counts presses minus releases for this instance; a release also clears the
            // pinch values shared on Manager and the stored touch positions.
            maxTouch++;
        }
        else
        {
            pressed = false;
            maxTouch--;
            Singleton<Manager>.Instance.pinch = 0;
            Singleton<Manager>.Instance.lastPinchDistance = 0;
            Singleton<Manager>.Instance.pinchDistance = 0;
            touch0Pos = Vector2.zero;
            touch1Pos = Vector2.zero;
        }
    }
}
