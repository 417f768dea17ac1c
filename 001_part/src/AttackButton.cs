/*
 * Drives the attack button's sprite and its slide animation from the HUD grid's buffer length and
 * the manager's attacking state, and submits the buffer when pressed. Update picks sprite 2 while
 * fewer entries are buffered than needed and sprite 0 otherwise. It slides the button toward y 0
 * during an attack and back afterward, setting the static activated flag from where it rests.
 * OnPress submits through the HUD and shows sprite 1 until release, and SetButton records oldType
 * so Update only reassigns the sprite when it changes.
 */
using UnityEngine;

[System.Serializable]
public class AttackButton : MonoBehaviour
{
    public HudManager hud;
    public bool release;

    private int oldType = -1;

    [System.NonSerialized]
    public static bool cursed = false;			//3-button mode
    [System.NonSerialized]
    public static bool hidden = false;
    [System.NonSerialized]
    public static bool activated = true;

    /// <summary>
    /// timer runs from 0 up to about duration while hidden and back down after; posY is the resting
    /// height captured in Start.
    /// </summary>
    private float timer;
    private float duration = 0.2f;
    private float posY;

    public virtual void Start()
    {
        hud = Singleton<HudManager>.Instance;
        UISprite button = (UISprite)gameObject.GetComponent("UISprite");
        button.spriteName = "button-attack-0";
        release = true;
        SetButton(0);
        posY = transform.localPosition.y;
    }

    public virtual void Update()
    {
        // The threshold is TutorialManager.GetCharacterNum() normally and 3 when cursed; while
        // held (release false) a short buffer does not switch the sprite to 2.
        if (hud.grid.buffer.length < (!cursed ? TutorialManager.GetCharacterNum() : 3))
        {
            if (oldType != 2 && release) SetButton(2);
        }
        else
            if (oldType != 0)
                SetButton(0);

        if (Singleton<Manager>.Instance.IsAttacking() && !hidden) hidden = true;
        else if (!Singleton<Manager>.Instance.IsAttacking() && hidden) hidden = false;
        if (hidden)
        {
            if (timer < duration) timer += TimeManager.deltaTime;
        }
        else
        {
            if (timer > 0) timer -= TimeManager.deltaTime;
        }

        // Mathf.SmoothStep clamps its t, so a timer that overshoots by one frame still lands
        // exactly on 0 or posY; with timer 0.1 the button sits halfway.
        float currentY = Mathf.SmoothStep(posY, 0, timer / duration);
        Vector3 pos = transform.localPosition;
        transform.localPosition = pos = new Vector3(pos.x, currentY, pos.z);

        // activated is true only once the button is back exactly at posY, which SmoothStep returns
        // when timer has fallen to 0 or below.
        if (transform.localPosition.y != posY) activated = false;
        else activated = true;
    }

    public virtual void OnPress(bool isPressed)
    {
        // Only presses are blocked here, so a release still reaches the code below and can reset
        // the sprite.
        if (!TutorialManager.AttackAvailable() && isPressed) return;
        if (ModalManager.activated || ReloadButton.reloading) return;

        if (!TimeManager.started && !TutorialManager.activated)
            SetButton(2);
        else
        {
            // Submitting needs at least 2 buffered entries, or 3 when cursed.
            if (isPressed && hud.grid.buffer.length >= (!cursed ? 2 : 3))
            {
                hud.Submit();
                release = false;
                SetButton(1);
            }
            else
            {
                release = true;
                SetButton(0);
            }
        }
    }

    public virtual void SetButton(int type)
    {
        UISprite button = (UISprite)gameObject.GetComponent("UISprite");
        // For example, type 1 gives the sprite name "button-attack-1".
        button.spriteName = "button-attack-" + type;
        oldType = type;
    }
}
