using UnityEngine;
using System;

[Serializable]
public class GenericButton: MonoBehaviour
{
    public UILabel label;                                    // The label of the button (optional)
    public TEXT labelString;                                // Text id displayed at start
	public Transform callbackTarget;                        // The target which will receive the so-called callback when the button is pressed.
	public Transform scaleTarget;                           // The transform which will scale
	public bool useTargetParent;
	public BUTTON_ACTION action;                            // The action assigned to the button
    public BUTTON_ACTION actionLong;                        // The long press action assigned to the button
	public BUTTON_SOUND sound;                              // The sound played when the button is pressed
    public string customMessage = string.Empty;             // Custom message send to the callback
    public bool alignedLeft;                                // Should be aligned left ?
    public bool autoResize;                                 // Should auto-resize himself depending of his label size ?
    public int fixedSize;                                   // Fixed size (pixel)
    public string callback = "OnButtonPressed";		        // The function name of callback
    public string callbackLong = "OnButtonPressed";         // The function name of callback for a long press
    public float labelResize = 1;                           // The label resize (for help : 0.7)
    public float labelSize = 22;                             // The label size (font size)
    public bool allowUnavailability;                        // Should allow unavailability ?
    public Color color = Color.white;                       // The color of the button
    public bool availabledAtStart = true;                   // Should be available at the start of the scene ?
    public int enableId = -1;                               // The index of the button (used by EnableButton, DisableButton)
    public float alphaAtStart = 1;
    public bool ignoreTransition;                           // Should ignore transition ?
    public bool inviteOrSerial;                             // Is Invite or Serial ?
    public bool useLong;                                    // Should use the long press ?
    public bool useIdle = true;                             // Should use the idle ?

	private int layerId;	                                // The id of the layer which stands the button
	
	private bool skipInit;                                  // Should skip setting the label text at start ?
	
    private int sideWidth = 10;
    
    private float scaleMax = 0.08f;                         // The scale maximal
    private float scaleTimer = -1;                          // The demi-timer to scale
    private float scaleDuration = 0.15f;                    // The scale duration
    private Vector3 defaultScale = Vector3.zero;            // The default scale

    private bool pressed,                                   // Is pressed ?
                 hasDrag;                                   // Has drag ?

    private GameObject obj;                                 // The object temporarely pressed
    
    private float dragTotal;

    private float pressTime;                                // The timer used for a long press
    private float longPressDuration = 1;                    // The duration the pressed state will hold the button to consider it as a long press
    
    private bool available = true;
    private float defaultAlpha = 1;
    private float idleTime;
    private float idleDuration = 0.5f;                      // The idle duration
    
    [NonSerialized]
    public static GenericButton lastPressedButton;          // The last pressed button

	public virtual void Start()
	{
        // When invite and serial are hidden, the button removes itself at once and asks its parent
        // to reposition the remaining children; the parent's position is restored afterwards.
        if (inviteOrSerial && Settings.hideInviteAndSerial)
        {
            Transform t = transform.parent;
            Vector3 pos = t.localPosition;
            DestroyImmediate(gameObject);
            t.SendMessage("Reposition");
            t.localPosition = pos;
        }
        else
        {
            if (label != null)
            {
                label.transform.localScale = Vector3.one * labelSize * labelResize;
                // skipInit is set by Resize when the size is not zero, so text set before Start is
                // not overwritten by the localized label.
                if (!skipInit) SetText(Text.Get((int)labelString));
            }
    		
            // With useTargetParent set, the callback goes to the parent of the assigned target,
            // which must therefore not be null.
            if (useTargetParent) callbackTarget = callbackTarget.parent;
    		
            defaultAlpha = alphaAtStart;
            SetAvailable(availabledAtStart);
    		
            if (scaleTarget == null)
                scaleTarget = transform;
        }
	}

    public virtual void Update()
    {
        // A timer of -1 means idle; pressing sets it to 0, so the grow/shrink animation only runs
        // from the first press until it has fully shrunk back.
        if (scaleTimer > -1)
        {
            if (pressed)
            {
                scaleTimer += (float)TimeManager.deltaTime;
                if (scaleTimer >= scaleDuration)
                    scaleTimer = scaleDuration;
            }
            else
            {
                scaleTimer -= (float)TimeManager.deltaTime;
                if (scaleTimer <= 0)
                    scaleTimer = -1;
            }
            // SmoothStep eases the growth; at full hold the scale is defaultScale * 1.08, and a
            // timer of -1 maps to 0 so the button ends exactly at its default scale.
            scaleTarget.localScale = defaultScale * (1 + (Mathf.SmoothStep(0, 1, (scaleTimer != -1) ? (scaleTimer / scaleDuration) : 0) * scaleMax));
        }

        if (useLong && !TutorialManager.activated && pressTime > 0)
        {
            pressTime -= Time.deltaTime;
            // The long action fires only if the finger is still over the object first pressed and
            // has not dragged; pressTime is then left at or below zero so it fires once per press.
            if (pressTime <= 0 && obj.Equals(UICamera.hoveredObject) && !hasDrag)
            {
                // The idle time blocks the release that follows from also firing the short action,
                // since OnPress returns early while idleTime is above zero.
                if (useIdle) idleTime = idleDuration;
                hasDrag = false;
                Singleton<SoundManager>.Instance.PlayButton((int)sound);
                if (actionLong == BUTTON_ACTION.NONE && customMessage != string.Empty)
                    callbackTarget.SendMessage(callbackLong, customMessage);
                else if (callbackTarget == null)
                    Singleton<ModalManager>.Instance.Execute(actionLong);
                else callbackTarget.SendMessage(callbackLong, actionLong);
            }
        }

        if (idleTime > 0) idleTime -= Time.deltaTime;
    }

	public virtual void OnPress(bool isPressed)
	{
        // Presses are ignored while unavailable, during a HUD transition (unless ignoreTransition
        // is set) and during the idle time after a previous action.
        if (!available || (!ignoreTransition && Singleton<HudManager>.Instance.transition) || idleTime > 0)
			return;
        
        lastPressedButton = this;
        pressed = isPressed;
		
        if (isPressed)
        {
            if (useLong && !TutorialManager.activated) pressTime = longPressDuration;
            dragTotal = 0;
            
            // The rest scale is captured once on the first press, so a press during the animation
            // never records an already enlarged scale as the default.
            if (defaultScale == Vector3.zero) defaultScale = scaleTarget.localScale;
            scaleTimer = 0;            
            obj = UICamera.hoveredObject;
        }
        else
        {
            if (useLong && !TutorialManager.activated) pressTime = 0;
            // A release counts as a tap only when it ends over the same object that was pressed
            // and the total drag stayed within the margin.
            if (obj != null && obj.Equals(UICamera.hoveredObject) && !hasDrag)
            {
                if (useIdle) idleTime = idleDuration;
                hasDrag = false;
                obj = null;
			    Singleton<SoundManager>.Instance.PlayButton((int)sound);
			    // With no action and a non-empty custom message, the message is sent to the
			    // callback target; otherwise the action goes to the modal manager when there is no
			    // target.
			    if (action == BUTTON_ACTION.NONE && customMessage != string.Empty)
    			    callbackTarget.SendMessage(callback, customMessage);
			    else if (callbackTarget == null)
    			    Singleton<ModalManager>.Instance.Execute(action);
			    else 
                    callbackTarget.SendMessage(callback, action);
            }
            else
            {
                hasDrag = false;
                dragTotal = 0;
            }
        }
    }

    public virtual void OnDrag(Vector2 delta)
    {
        dragTotal += delta.magnitude;
        // Drag distance is accumulated over the whole press and compared with a margin scaled by
        // the screen ratio, so the threshold follows the screen size.
        if (dragTotal > Utils.DRAG_MARGIN * Utils.SCREEN_RATIO())
        {
            // Clearing pressTime cancels a pending long press as soon as the gesture becomes a
            // drag.
            pressTime = 0;
            hasDrag = true;
        }
    }

    public virtual void SetText(string str)
    {
        label.text = str;
        Resize();
    }

    // Resize button width and label with borders
	public virtual void Resize()
    {              
        float position = 0;      
        // The printed width is multiplied by the label's scale to get local units; with autoResize
        // off, only fixedSize counts.
        float size = (autoResize) ? label.font.CalculatePrintedSize(label.text, true, UIFont.SymbolStyle.None).x * label.transform.localScale.x : 0f;
        size += fixedSize;
        
        if (alignedLeft)
        {
            // With left alignment the label is centred at half its width plus the side margin,
            // e.g. a size of 100 puts it at 60 and shifts the borders by the same amount.
            position = size / 2 + sideWidth;
            label.transform.localPosition = new Vector3(position, label.transform.localPosition.y, label.transform.localPosition.z);
            transform.FindChild("BG").localPosition = new Vector3(sideWidth, transform.FindChild("BG").localPosition.y, transform.FindChild("BG").localPosition.z);
        }

        // A size of zero leaves the background and the borders untouched.
        if (size != 0)
        {
            // The background is 2 units wider than the content, and the R and L borders sit at
            // plus and minus half the size around the label position.
            transform.FindChild("BG").localScale= new Vector3((size + 2), transform.FindChild("BG").localScale.y, transform.FindChild("BG").localScale.z);
            transform.FindChild("R").localPosition = new Vector3(size / 2 + position, transform.FindChild("R").localPosition.y, transform.FindChild("R").localPosition.z);
            transform.FindChild("L").localPosition = new Vector3(-size / 2 + position, transform.FindChild("L").localPosition.y, transform.FindChild("L").localPosition.z);
            skipInit = true;
        }        
	}

	/// <summary>
	/// Does nothing unless allowUnavailability is set, so buttons that do not allow it always stay
	/// available.
	/// </summary>
	public virtual void SetAvailable(bool on)
	{
		if (!allowUnavailability)
			return;

		available = on;
		availabledAtStart = on;

		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			UISprite ss = t.GetComponent("UISprite") as UISprite;
			if (ss != null)
			{
				// Disabled sprites are tinted halfway towards black; the alpha is then reset to
				// the default alpha in both states.
				ss.color = Color.Lerp(Color.black, color, (on == false) ? 0.5f : 1.0f);
                ss.color = new Color(ss.color.r, ss.color.g, ss.color.b, defaultAlpha);
			}
			else
			{
				UILabel l = t.GetComponent("UILabel") as UILabel;
				if (l != null)
				{
                    l.color = new Color(l.color.r, l.color.g, l.color.b, (on == false) ? 0.5f : 1.0f);
                    // Disabled labels are half transparent and lose their outline or shadow
                    // effect.
                    l.effectColor = new Color(l.effectColor.r, l.effectColor.g, l.effectColor.b, (on == false) ? 0f : 1.0f);
                }
			}
		}

        UISprite s = GetComponent("UISprite") as UISprite;
        if (s != null)
        {
            s.color = Color.Lerp(Color.black, color, (on == false) ? 0.5f : 1);
            s.color = new Color(s.color.r, s.color.g, s.color.b, defaultAlpha);
        }
        else
        {
            UILabel l = GetComponent("UILabel") as UILabel;
            if (l != null)
            {
                l.color = new Color(l.color.r, l.color.g, l.color.b, (on == false) ? 0.5f : 1.0f);
                l.effectColor = new Color(l.effectColor.r, l.effectColor.g, l.effectColor.b, (on == false) ? 0f : 1.0f);
            }
        }
	}

	/// <summary>
	/// Buttons are enabled or disabled by a shared index, so one call can reach every button whose
	/// enableId matches.
	/// </summary>
	public virtual void EnableButton(int id)
	{
		if (!allowUnavailability)
			return;

		if (id == enableId) SetAvailable(true);
	}

	public virtual void DisableButton(int id)
	{
		if (!allowUnavailability)
			return;

		if (id == enableId) SetAvailable(false);
	}
}
