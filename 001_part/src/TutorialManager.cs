/*
 * Runs a scripted tutorial as a phase-driven state machine. Static Trigger calls queue
 * TUTO_TRIGGER events on the single instance, Update drains that queue by starting one Exec
 * coroutine per event, and Exec reacts according to the current TUTO_PHASE: it locks, darkens or
 * flashes grid cells, opens hint boxes, spawns pointer prefabs and then moves the phase forward.
 * txtPointer counts the steps inside a phase and goes back to 0 whenever the phase changes. Static
 * flags such as hold, cancel, itemLock and scene are shared with gameplay code, which also calls
 * the static query methods to ask whether an action is allowed or which fixed value to use. Init
 * creates the instance that Trigger and most queries read, and Unload tears it down again.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Current step of the state machine, read by Exec's switch. Several static queries compare its
    /// integer value against thresholds such as 4, 10, 13 and 17, so the declared order of the
    /// TUTO_PHASE members matters to gameplay.
    /// </summary>
    public TUTO_PHASE phase;
    /// <summary>
    /// FIFO queue of pending TUTO_TRIGGER values. Trigger appends to the back and Exec removes from
    /// the front with Shift. Start creates it, so it is empty until the first Trigger call.
    /// </summary>
    public Array triggers;
    /// <summary>
    /// Receives the int from the most recent Trigger call. The one-argument overload passes 0, and
    /// each call overwrites the previous value rather than queuing it alongside its trigger.
    /// </summary>
    public int param;
    /// <summary>
    /// Tells the next Update that the queue holds work. Trigger sets it, and so does Exec when it
    /// queues a follow-up trigger itself.
    /// </summary>
    private bool exec;
    /// <summary>
    /// Step counter within the current phase. Depending on the phase it advances on TEXT_OVER,
    /// PRESSED, ATTACK or MISS. EraseAvailable and SummonAvailable also read it, so changing when
    /// it increments changes what the player may do.
    /// </summary>
    private int txtPointer;
    private Transform msg;
    /// <summary>
    /// Most recently spawned pointer hint. Handlers destroy it through this field, checking for
    /// null first, before or after a step.
    /// </summary>
    private Transform arrow;
    /// <summary>
    /// Figure spawned by HintSaki or HintSaki2. It is static so the static sub-tutorial methods and
    /// ClearSubTutorial can remove the same object that Exec created.
    /// </summary>
    [NonSerialized]
    public static Transform chibi;
    /// <summary>
    /// Set when the SUMMON phase finishes and cleared once the EVOLUTION intro box is shown.
    /// BlockAutoFilter reads it.
    /// </summary>
    private bool evolution;
    /// <summary>
    /// True only when EVOLUTION was reached by finishing SUMMON in this instance. A fresh instance
    /// started by Init at scene 3 keeps the default false, and that flag decides which trigger
    /// starts the EVOLUTION intro.
    /// </summary>
    private bool continuous;
    [NonSerialized]
    public static int scene;
    [NonSerialized]
    public static bool activated;
    [NonSerialized]
    public static bool started;
    [NonSerialized]
    public static bool hold;
    [NonSerialized]
    public static bool cancel;
    [NonSerialized]
    public static bool itemLock;
    [NonSerialized]
    public static TutorialManager instance;
    [NonSerialized]
    public static Array fixedWords;
    
    /// <summary>
    /// Defaults to START. Init overwrites this only when scene is 1, 2 or 3.
    /// </summary>
    public TutorialManager()
    {
        this.phase = TUTO_PHASE.START;
    }
    
    static TutorialManager()
    {
    }
    
    /// <summary>
    /// Unity calls Start before the first Update. It gives the instance an empty trigger queue and
    /// clears the pending flag.
    /// </summary>
    public virtual void Start()
    {
        this.triggers = new Array();
        this.exec = false;
    }
    
    public virtual void Update()
    {
        // Does nothing unless a Trigger call or an Exec handler has flagged new work since the
        // last frame.
        if (this.exec)
        {
            // The flag is cleared before draining. A trigger that a handler queues with no
            // preceding yield is still consumed by the loop below, because the loop checks the
            // queue length rather than the flag.
            this.exec = false;
            // StartCoroutine runs Exec at once up to its first yield, and Exec shifts one trigger
            // off first thing, so each pass removes exactly one entry. Handlers that yield
            // continue in later frames, so several handlers can overlap, and one may change phase
            // while another is still waiting.
            while (this.triggers.length > 0)
                this.StartCoroutine_Auto(this.Exec());
        }
    }
    
    public virtual IEnumerator Exec()
    {
        // Takes the oldest queued trigger. Shift removes it from the Array, which is what lets the
        // Update loop end.
        TUTO_TRIGGER trigger = (TUTO_TRIGGER)this.triggers.Shift();
        // The phase is read once, when the coroutine starts. If a handler waits and then changes
        // phase, only later triggers see the new phase, not the trigger being handled now.
        switch (this.phase)
        {
            case TUTO_PHASE.START:
            {
                // Battle scene finished loading. The grid is reset, then locked one frame later,
                // and the pause button is deactivated so the scripted sequence cannot be paused.
                if (trigger == TUTO_TRIGGER.LOADING_OVER)
                {
                    Singleton<HudManager>.Instance.grid.Reset();
                    yield return null;
                    Singleton<HudManager>.Instance.grid.Lock(true, null);
                    UICamera.stickyPress = false;
                    ((PauseButton)Singleton<HudManager>.Instance.topGauge.FindChild("PauseButton").GetComponent("PauseButton")).Activate(false);
                }
                else
                {
                    // Darkens the grid for one second, then sets cancel and itemLock, restarts the
                    // step count and stops the battle timer before opening the first hint box.
                    if (trigger == TUTO_TRIGGER.GAME_ENTER_WAIT)
                    {
                        Singleton<HudManager>.Instance.grid.Darken(true, null);
                        yield return new WaitForSeconds(1f);
                        TutorialManager.cancel = true;
                        TutorialManager.itemLock = true;
                        this.txtPointer = 0;
                        Singleton<TimeManager>.Instance.StopTimer();
                        MsgBox.CreateInstance(2, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                    else
                    {
                        // Each TEXT_OVER advances txtPointer. The first opens box 3 with the grid
                        // lit again, the second flashes two cells and opens box 4, and the third
                        // unlocks cell [5][3]. The PRESSED branch below then continues the same
                        // counter at 4.
                        if (trigger == TUTO_TRIGGER.TEXT_OVER)
                        {
                            this.txtPointer++;
                            if (this.txtPointer == 1)
                            {
                                yield return new WaitForSeconds(0.5f);
                                Singleton<HudManager>.Instance.grid.Darken(false, null);
                                MsgBox.CreateInstance(3, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                            }
                            else
                            {
                                if (this.txtPointer == 2)
                                {
                                    // Reset, darken and lock put the whole grid into a uniform
                                    // dim, untouchable state, so only the cells flashed and later
                                    // unlocked stand out.
                                    Singleton<HudManager>.Instance.grid.Reset();
                                    Singleton<HudManager>.Instance.grid.Darken(true, null);
                                    Singleton<HudManager>.Instance.grid.Lock(true, null);
                                    yield return new WaitForSeconds(0.5f);
                                    // Each flash is lit, dark, lit with 0.1 s gaps, so the cell
                                    // ends lit. Column 3 of stack 5 comes first, then stack 3.
                                    Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Darken(false);
                                    yield return new WaitForSeconds(0.1f);
                                    Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Darken(true);
                                    yield return new WaitForSeconds(0.1f);
                                    Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Darken(false);
                                    yield return new WaitForSeconds(0.3f);
                                    Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Darken(false);
                                    yield return new WaitForSeconds(0.1f);
                                    Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Darken(true);
                                    yield return new WaitForSeconds(0.1f);
                                    Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Darken(false);
                                    yield return new WaitForSeconds(0.3f);
                                    MsgBox.CreateInstance(4, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                }
                                else
                                {
                                    // Only [5][3] becomes pressable. The rest of the grid stays
                                    // locked from the Lock call made at the previous step.
                                    if (this.txtPointer == 3)
                                        Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Lock(false);
                                }
                            }
                        }
                        else
                        {
                            // PRESSED shares txtPointer with TEXT_OVER, so the first press brings
                            // it from 3 to 4 and the second to 5. For example, pressing [5][3]
                            // unlocks [3][3], and pressing [3][3] locks it and moves on to PANEL.
                            if (trigger == TUTO_TRIGGER.PRESSED)
                            {
                                this.txtPointer++;
                                if (this.txtPointer == 4)
                                {
                                    Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Lock(true);
                                    Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Lock(false);
                                }
                                else
                                {
                                    if (this.txtPointer == 5)
                                    {
                                        Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Lock(true);
                                        // Shows a tap pointer below the grid centre. The negated
                                        // GetY result gives a negative y.
                                        this.arrow = this.HintTap(new Vector2(0.0f, -Utils.GetY(0.38f)));
                                        this.phase = TUTO_PHASE.PANEL;
                                        this.txtPointer = 0;
                                        yield break;
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.PANEL:
            {
                // ATTACK during PANEL removes the pointer and closes the grid again, so the player
                // cannot keep acting while the follow-up plays.
                if (trigger == TUTO_TRIGGER.ATTACK)
                {
                    if (this.arrow != null)
                        UnityEngine.Object.Destroy(this.arrow.gameObject);
                    Singleton<HudManager>.Instance.grid.Lock(true, null);
                    Singleton<HudManager>.Instance.grid.Darken(true, null);
                }
                else
                {
                    // A new wave entering during PANEL clears the pointer, locks and darkens the
                    // grid, and after 1.5 s opens box 5, which starts the TEXT_OVER chain below.
                    if (trigger == TUTO_TRIGGER.GAME_ENTER_WAIT)
                    {
                        if (this.arrow != null)
                            UnityEngine.Object.Destroy(this.arrow.gameObject);
                        Singleton<HudManager>.Instance.grid.Lock(true, null);
                        Singleton<HudManager>.Instance.grid.Darken(true, null);
                        yield return new WaitForSeconds(1.5f);
                        MsgBox.CreateInstance(5, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                    else
                    {
                        // TEXT_OVER steps: 1 opens box 6, 2 opens box 7, 3 plays an automatic
                        // demonstration and opens box 8, 4 opens box 9, and 5 shows a pointer on
                        // the left together with box 10.
                        if (trigger == TUTO_TRIGGER.TEXT_OVER)
                        {
                            this.txtPointer++;
                            if (this.txtPointer == 1)
                                MsgBox.CreateInstance(6, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                            else
                            {
                                if (this.txtPointer == 2)
                                    MsgBox.CreateInstance(7, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                else
                                {
                                    if (this.txtPointer == 3)
                                    {
                                        yield return new WaitForSeconds(0.3f);
                                        // hold goes up before the scripted presses, so
                                        // AttackAvailable reports false while the demonstration
                                        // simulates input. It stays true until the end of
                                        // PANEL_TRY.
                                        TutorialManager.hold = true;
                                        // OnPress(true) followed by OnPress(false) simulates one
                                        // tap. The demo walks item 3 of stacks 5, 4, 3, 2, 1, 0 in
                                        // that order, 0.2 s apart.
                                        Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].OnPress(true);
                                        Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].OnPress(false);
                                        yield return new WaitForSeconds(0.2f);
                                        Singleton<HudManager>.Instance.grid.stackList[4].itemList[3].OnPress(true);
                                        Singleton<HudManager>.Instance.grid.stackList[4].itemList[3].OnPress(false);
                                        yield return new WaitForSeconds(0.2f);
                                        Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].OnPress(true);
                                        Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].OnPress(false);
                                        yield return new WaitForSeconds(0.2f);
                                        Singleton<HudManager>.Instance.grid.stackList[2].itemList[3].OnPress(true);
                                        Singleton<HudManager>.Instance.grid.stackList[2].itemList[3].OnPress(false);
                                        yield return new WaitForSeconds(0.2f);
                                        Singleton<HudManager>.Instance.grid.stackList[1].itemList[3].OnPress(true);
                                        Singleton<HudManager>.Instance.grid.stackList[1].itemList[3].OnPress(false);
                                        yield return new WaitForSeconds(0.2f);
                                        Singleton<HudManager>.Instance.grid.stackList[0].itemList[3].OnPress(true);
                                        Singleton<HudManager>.Instance.grid.stackList[0].itemList[3].OnPress(false);
                                        yield return new WaitForSeconds(0.2f);
                                        MsgBox.CreateInstance(8, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                    }
                                    else
                                    {
                                        if (this.txtPointer == 4)
                                            MsgBox.CreateInstance(9, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                        else
                                        {
                                            if (this.txtPointer == 5)
                                            {
                                                this.arrow = this.HintTap(new Vector2(Utils.GetFrameX(-0.38f), -Utils.GetY(0.38f)));
                                                MsgBox.CreateInstance(10, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Clearing all characters ends PANEL. The pointer is removed, box 11
                            // opens after 0.6 s, and the counter restarts for PANEL_TRY.
                            if (trigger == TUTO_TRIGGER.CLEAR_ALL_CHAR)
                            {
                                if (this.arrow != null)
                                    UnityEngine.Object.Destroy(this.arrow.gameObject);
                                Singleton<HudManager>.Instance.grid.Darken(true, null);
                                yield return new WaitForSeconds(0.6f);
                                MsgBox.CreateInstance(11, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                this.phase = TUTO_PHASE.PANEL_TRY;
                                this.txtPointer = 0;
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.PANEL_TRY:
            {
                // Same pattern as START: 1 opens box 12, 2 flashes four cells in order and opens
                // box 13, and 3 unlocks the first of those cells.
                if (trigger == TUTO_TRIGGER.TEXT_OVER)
                {
                    this.txtPointer++;
                    if (this.txtPointer == 1)
                        MsgBox.CreateInstance(12, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    else
                    {
                        if (this.txtPointer == 2)
                        {
                            yield return new WaitForSeconds(0.5f);
                            // Flash order [2][2], [3][3], [4][2], [5][3] is the same order the
                            // PRESSED branch unlocks them in, one at a time.
                            Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].Darken(false);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].Darken(true);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].Darken(false);
                            yield return new WaitForSeconds(0.3f);
                            Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Darken(false);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Darken(true);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Darken(false);
                            yield return new WaitForSeconds(0.3f);
                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[2].Darken(false);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[2].Darken(true);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[2].Darken(false);
                            yield return new WaitForSeconds(0.3f);
                            Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Darken(false);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Darken(true);
                            yield return new WaitForSeconds(0.1f);
                            Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Darken(false);
                            yield return new WaitForSeconds(0.3f);
                            MsgBox.CreateInstance(13, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                        }
                        else
                        {
                            if (this.txtPointer == 3)
                                Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].Lock(false);
                        }
                    }
                }
                else
                {
                    // Each press locks the current cell and unlocks the next one in the flashed
                    // order. For example, txtPointer 4 moves from [2][2] to [3][3], and 7 locks
                    // [5][3], releases hold and moves to COLOR_PANEL.
                    if (trigger == TUTO_TRIGGER.PRESSED)
                    {
                        this.txtPointer++;
                        if (this.txtPointer == 4)
                        {
                            Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].Lock(true);
                            Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Lock(false);
                        }
                        else
                        {
                            if (this.txtPointer == 5)
                            {
                                Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Lock(true);
                                Singleton<HudManager>.Instance.grid.stackList[4].itemList[2].Lock(false);
                            }
                            else
                            {
                                if (this.txtPointer == 6)
                                {
                                    Singleton<HudManager>.Instance.grid.stackList[4].itemList[2].Lock(true);
                                    Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Lock(false);
                                }
                                else
                                {
                                    if (this.txtPointer == 7)
                                    {
                                        Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Lock(true);
                                        this.arrow = this.HintTap(new Vector2(0.0f, -Utils.GetY(0.38f)));
                                        // The first point since the PANEL demonstration where hold
                                        // is lowered, which lets AttackAvailable succeed again for
                                        // the coming attack.
                                        TutorialManager.hold = false;
                                        this.phase = TUTO_PHASE.COLOR_PANEL;
                                        this.txtPointer = 0;
                                        yield break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Restarts the pressing exercise. txtPointer goes back to 3 so the next
                        // PRESSED is again step 4, only [2][2] is left unlocked, and any pointer
                        // is removed. For example, after two presses (txtPointer 5) and a clear,
                        // the next press again unlocks [3][3].
                        if (trigger == TUTO_TRIGGER.CLEAR_ALL_CHAR)
                        {
                            this.txtPointer = 3;
                            Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].Lock(false);
                            Singleton<HudManager>.Instance.grid.stackList[3].itemList[3].Lock(true);
                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[2].Lock(true);
                            Singleton<HudManager>.Instance.grid.stackList[5].itemList[3].Lock(true);
                            if (this.arrow != null)
                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.COLOR_PANEL:
            {
                // During COLOR_PANEL an attack only removes the pointer, and the grid stays
                // usable.
                if (trigger == TUTO_TRIGGER.ATTACK)
                {
                    if (this.arrow != null)
                        UnityEngine.Object.Destroy(this.arrow.gameObject);
                }
                else
                {
                    // Once the enemy dies, the grid is frozen and hold is raised. After 2 s box 14
                    // opens below centre (negative GetY).
                    if (trigger == TUTO_TRIGGER.ENEMY_DEAD)
                    {
                        if (this.arrow != null)
                            UnityEngine.Object.Destroy(this.arrow.gameObject);
                        TutorialManager.hold = true;
                        Singleton<HudManager>.Instance.grid.Darken(true, null);
                        Singleton<HudManager>.Instance.grid.Lock(true, null);
                        yield return new WaitForSeconds(2f);
                        MsgBox.CreateInstance(14, MESSAGE_TYPE.HINT_BOX, new Vector2(0.0f, Utils.GetY(-0.3f)));
                    }
                    else
                    {
                        if (trigger == TUTO_TRIGGER.TEXT_OVER)
                        {
                            this.txtPointer++;
                            if (this.txtPointer == 1)
                                MsgBox.CreateInstance(15, MESSAGE_TYPE.HINT_BOX, new Vector2(0.0f, Utils.GetY(-0.3f)));
                            else
                            {
                                // Step 2 releases hold at once but changes phase only after the 3
                                // s wait, so triggers that arrive during that wait are still
                                // handled as COLOR_PANEL.
                                if (this.txtPointer == 2)
                                {
                                    TutorialManager.hold = false;
                                    yield return new WaitForSeconds(3f);
                                    MsgBox.CreateInstance(16, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                    this.phase = TUTO_PHASE.SECOND_WAVE;
                                    this.txtPointer = 0;
                                }
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.SECOND_WAVE:
            {
                // Here the counter moves only on TEXT_OVER. 1 opens box 17, 2 gives the player a
                // free grid, and 3 saves checkpoint 1 and switches to the map tutorial.
                if (trigger == TUTO_TRIGGER.TEXT_OVER)
                {
                    this.txtPointer++;
                    if (this.txtPointer == 1)
                        MsgBox.CreateInstance(17, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    else
                    {
                        if (this.txtPointer == 2)
                        {
                            if (this.arrow != null)
                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                            Singleton<HudManager>.Instance.grid.Darken(false, null);
                            Singleton<HudManager>.Instance.grid.Lock(false, null);
                        }
                        else
                        {
                            if (this.txtPointer == 3)
                            {
                                TutorialManager.hold = false;
                                // scene and NetManager.tutorialStatus are written together. If the
                                // tutorial is rebuilt by Init later, scene 1 makes it start at
                                // MAINMAP.
                                TutorialManager.scene = 1;
                                Singleton<NetManager>.Instance.tutorialStatus = 1;
                                this.phase = TUTO_PHASE.MAINMAP;
                                this.txtPointer = 0;
                            }
                        }
                    }
                }
                else
                {
                    // ENEMY_DEAD raises hold and opens box 18 after 1.5 s without touching
                    // txtPointer.
                    if (trigger == TUTO_TRIGGER.ENEMY_DEAD)
                    {
                        yield return new WaitForSeconds(1.5f);
                        TutorialManager.hold = true;
                        MsgBox.CreateInstance(18, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                }
                break;
            }
            case TUTO_PHASE.MAINMAP:
            {
                // On arriving at the map, the menu and header are made unavailable. After 1.5 s
                // the figure and the first blackboard box appear.
                if (trigger == TUTO_TRIGGER.MAP_LOADED)
                {
                    this.txtPointer = 0;
                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("SetAvailable", false);
                    Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("SetAvailable", false);
                    yield return new WaitForSeconds(1.5f);
                    TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
                    // MsgBox.ornament is assigned before each CreateInstance call in this phase:
                    // 0, then 1, then -1.
                    MsgBox.ornament = 0;
                    MsgBox.CreateInstance(157, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                }
                else
                {
                    if (trigger == TUTO_TRIGGER.TEXT_OVER)
                    {
                        // 1 opens box 158, 2 opens box 159, and 3 closes the box, enables header
                        // button 0, points at it and removes the figure.
                        this.txtPointer++;
                        if (this.txtPointer == 1)
                        {
                            MsgBox.ornament = 1;
                            MsgBox.CreateInstance(158, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                        }
                        else
                        {
                            if (this.txtPointer == 2)
                            {
                                MsgBox.ornament = -1;
                                MsgBox.CreateInstance(159, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                            }
                            else
                            {
                                if (this.txtPointer == 3)
                                {
                                    MsgBox.Close();
                                    // The cast to object matters. A literal 0 converts implicitly
                                    // to any enum, so without it C# would pick the
                                    // BroadcastMessage overload that takes SendMessageOptions
                                    // instead of passing 0 as the argument.
                                    Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("EnableButton", (object)0);
                                    this.arrow = this.HintTap(new Vector2(Utils.GetFrameX(-0.23f), Utils.GetY(-0.37f)));
                                    if (TutorialManager.chibi != null)
                                        UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Opening the equip menu ends MAINMAP. Buttons are disabled and the hint
                        // objects removed, then the phase becomes EQUIP and TUTO_PHASE_CHANGE is
                        // queued.
                        if (trigger == TUTO_TRIGGER.EQUIP_MENU)
                        {
                            Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("DisableButton", (object)0);
                            Singleton<ModalManager>.Instance.textBgParent.BroadcastMessage("DisableButton", 1);
                            Singleton<ModalManager>.Instance.window.BroadcastMessage("DisableButton", 6);
                            if (this.arrow != null)
                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                            MsgBox.Close();
                            if (TutorialManager.chibi != null)
                                UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                            this.phase = TUTO_PHASE.EQUIP;
                            // No yield comes before this point in this path. The queued
                            // TUTO_PHASE_CHANGE is picked up by the same Update loop that started
                            // this coroutine, and it runs under the new EQUIP phase.
                            this.exec = true;
                            this.txtPointer = 0;
                            this.triggers.Add(TUTO_TRIGGER.TUTO_PHASE_CHANGE);
                            yield break;
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.EQUIP:
            {
                // First step of EQUIP, reached through the trigger queued at the end of MAINMAP.
                // It releases the global input lock, then shows the figure and box 160 after 0.5
                // s.
                if (trigger == TUTO_TRIGGER.TUTO_PHASE_CHANGE)
                {
                    Singleton<Manager>.Instance.inputLocked = false;
                    yield return new WaitForSeconds(0.5f);
                    TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
                    MsgBox.CreateInstance(160, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                }
                else
                {
                    if (trigger == TUTO_TRIGGER.TEXT_OVER)
                    {
                        this.txtPointer++;
                        // Only the first TEXT_OVER matters here. It clears the figure and box and
                        // points into the modal text layer with HintTap2.
                        if (this.txtPointer == 1)
                        {
                            if (TutorialManager.chibi != null)
                                UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                            MsgBox.Close();
                            this.arrow = this.HintTap2(new Vector2(Utils.GetFrameX(0.0f), Utils.GetY(-0.1f)));
                        }
                    }
                    else
                    {
                        // When the unit list opens, window button 1 is enabled and 5 disabled.
                        // After 0.1 s a downward pointer is placed on the left.
                        if (trigger == TUTO_TRIGGER.UNIT_LIST)
                        {
                            if (this.arrow != null)
                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                            Singleton<ModalManager>.Instance.window.BroadcastMessage("EnableButton", 1);
                            Singleton<ModalManager>.Instance.window.BroadcastMessage("DisableButton", 5);
                            yield return new WaitForSeconds(0.1f);
                            this.arrow = this.HintTap2Down(new Vector2(Utils.GetFrameX(-0.35f), Utils.GetY(-0.15f)));
                        } 
                        else
                        {
                            // After a selection, the two buttons swap: 5 is enabled, then one
                            // frame later 1 is disabled, and the pointer moves to the lower right.
                            if (trigger == TUTO_TRIGGER.UNIT_SELECTED)
                            {
                                Singleton<ModalManager>.Instance.window.BroadcastMessage("EnableButton", 5);
                                yield return null;
                                Singleton<ModalManager>.Instance.window.BroadcastMessage("DisableButton", 1);
                                if (this.arrow != null)
                                    UnityEngine.Object.Destroy(this.arrow.gameObject);
                                yield return new WaitForSeconds(0.1f);
                                this.arrow = this.HintTap2(new Vector2(Utils.GetFrameX(0.35f), Utils.GetY(-0.32f)));
                            }
                            else
                            {
                                // EQUIP_MENU also drives MAINMAP, where it enters EQUIP. In this
                                // phase it leaves EQUIP. TextBgPanel is looked up by name for each
                                // call, buttons 1 and 7 are disabled there, and box 161 opens
                                // before the phase becomes EQUIP_BACK.
                                if (trigger == TUTO_TRIGGER.EQUIP_MENU)
                                {
                                    GameObject.Find("TextBgPanel").transform.BroadcastMessage("DisableButton", 1);
                                    GameObject.Find("TextBgPanel").transform.BroadcastMessage("DisableButton", 7);
                                    if (this.arrow != null)
                                        UnityEngine.Object.Destroy(this.arrow.gameObject);
                                    yield return new WaitForSeconds(0.3f);
                                    TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.07f)));
                                    MsgBox.CreateInstance(161, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                                    this.phase = TUTO_PHASE.EQUIP_BACK;
                                    this.txtPointer = 0;
                                }
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.EQUIP_BACK:
            {
                if (trigger == TUTO_TRIGGER.TEXT_OVER)
                {
                    // 1 opens box 162. 2 clears the figure and box, enables window button 6 and
                    // points at the lower left, with both coordinates negated.
                    this.txtPointer++;
                    if (this.txtPointer == 1)
                        MsgBox.CreateInstance(162, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                    else
                    {
                        if (this.txtPointer == 2)
                        {
                            if (TutorialManager.chibi != null)
                                UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                            Singleton<ModalManager>.Instance.window.BroadcastMessage("EnableButton", 6);
                            MsgBox.Close();
                            this.arrow = this.HintTap2(new Vector2(-Utils.GetFrameX(0.4f), -Utils.GetY(0.32f)));
                        }
                    }
                }
                else
                {
                    // Once the menu finishes, the pointer goes, and only menu button 2 is offered.
                    // Button 0 is cast to object for the overload reason given in MAINMAP.
                    if (trigger == TUTO_TRIGGER.MENU_OVER)
                    {
                        if (this.arrow != null)
                            UnityEngine.Object.Destroy(this.arrow.gameObject);
                        Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("EnableButton", 2);
                        Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", (object)0);
                    }
                    else
                    {
                        // Pressing the map button moves on to NEXT_QUEST without touching the grid
                        // or the flags.
                        if (trigger == TUTO_TRIGGER.MAP_BUTTON_PRESSED)
                        {
                            if (this.arrow != null)
                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                            this.phase = TUTO_PHASE.NEXT_QUEST;
                            this.txtPointer = 0;
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.NEXT_QUEST:
            {
                // Each map or quest-list load disables menu button 3 again, so the player cannot
                // leave that way while this phase lasts.
                if (trigger == TUTO_TRIGGER.MAP_LOADED)
                {
                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 3);
                    yield return new WaitForSeconds(1f);
                }
                else
                {
                    if (trigger == TUTO_TRIGGER.MAP_BUTTON_PRESSED)
                    {
                        if (this.arrow != null)
                            UnityEngine.Object.Destroy(this.arrow.gameObject);
                    }
                    else
                    {
                        if (trigger == TUTO_TRIGGER.QUEST_LIST_LOADED)
                        {
                            Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 3);
                            yield return new WaitForSeconds(0.5f);
                        }
                        else
                        {
                            // The friend step disables button 8, releases the global input lock,
                            // and shows the figure and box 165 lower on screen (negative y).
                            if (trigger == TUTO_TRIGGER.FRIEND)
                            {
                                Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 8);
                                if (this.arrow != null)
                                    UnityEngine.Object.Destroy(this.arrow.gameObject);
                                Singleton<Manager>.Instance.inputLocked = false;
                                TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(-0.1f)));
                                MsgBox.CreateInstance(165, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(-0.25f)));
                            }
                            else
                            {
                                // When the character set loads, buttons 3, 4 and 8 are disabled.
                                // After 0.5 s the figure and box 163 appear.
                                if (trigger == TUTO_TRIGGER.CHARASET_LOADED)
                                {
                                    if (this.arrow != null)
                                        UnityEngine.Object.Destroy(this.arrow.gameObject);
                                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 3);
                                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 4);
                                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 8);
                                    yield return new WaitForSeconds(0.5f);
                                    TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(-0.1f)));
                                    MsgBox.CreateInstance(163, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(-0.25f)));
                                }
                                else
                                {
                                    // 1 shows a tap pointer and 2 shows a flick hint at the panel
                                    // origin. On every TEXT_OVER in this phase, whatever the
                                    // count, the figure is destroyed and the box closed.
                                    if (trigger == TUTO_TRIGGER.TEXT_OVER)
                                    {
                                        this.txtPointer++;
                                        if (this.txtPointer == 1)
                                            this.arrow = this.HintTap(new Vector2(Utils.GetFrameX(0.35f), Utils.GetY(-0.32f)));
                                        else
                                        {
                                            if (this.txtPointer == 2)
                                                this.arrow = this.HintFlick(Vector2.zero);
                                        }
                                        if (TutorialManager.chibi != null)
                                            UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                                        MsgBox.Close();
                                    }
                                    else
                                    {
                                        // The first flick ends NEXT_QUEST. The pointer goes, box
                                        // 164 opens after 0.5 s, and the phase becomes CHARASET.
                                        if (trigger == TUTO_TRIGGER.CHARASET_FLICKED)
                                        {
                                            if (this.arrow != null)
                                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                                            yield return new WaitForSeconds(0.5f);
                                            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(-0.1f)));
                                            MsgBox.CreateInstance(164, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(-0.25f)));
                                            this.phase = TUTO_PHASE.CHARASET;
                                            this.txtPointer = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.CHARASET:
            {
                // Here TEXT_OVER does not count. Each one clears the figure and box, points at the
                // lower right and enables menu button 3 while keeping 8 disabled.
                if (trigger == TUTO_TRIGGER.TEXT_OVER)
                {
                    if (TutorialManager.chibi != null)
                        UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                    MsgBox.Close();
                    this.arrow = this.HintTap(new Vector2(Utils.GetFrameX(0.35f), Utils.GetY(-0.32f)));
                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 8);
                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("EnableButton", 3);
                }
                else
                {
                    // txtPointer works as a 0/1 toggle in this phase. Successive flicks disable,
                    // enable, disable button 3 and so on. For example, after three flicks
                    // txtPointer is 1 and the button is disabled.
                    if (trigger == TUTO_TRIGGER.CHARASET_FLICKED)
                    {
                        if (this.txtPointer == 0)
                        {
                            this.txtPointer = 1;
                            Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("DisableButton", 3);
                        }
                        else
                        {
                            this.txtPointer = 0;
                            Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("EnableButton", 3);
                        }
                    }
                    else
                    {
                        // Starting the quest saves checkpoint 2 and moves to SECOND_BATTLE. A
                        // rebuilt instance at scene 2 starts at MAINMAP.
                        if (trigger == TUTO_TRIGGER.QUEST_START_PRESSED)
                        {
                            if (this.arrow != null)
                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                            TutorialManager.scene = 2;
                            Singleton<NetManager>.Instance.tutorialStatus = 2;
                            this.phase = TUTO_PHASE.SECOND_BATTLE;
                            this.txtPointer = 0;
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.SECOND_BATTLE:
            {
                // Waits one frame after loading, then freezes and resets the grid and deactivates
                // pause. It also primes the combo as count 1 with a full timer, and stops the
                // battle timer.
                if (trigger == TUTO_TRIGGER.LOADING_OVER)
                {
                    yield return null;
                    Singleton<HudManager>.Instance.grid.Darken(true, null);
                    Singleton<HudManager>.Instance.grid.Lock(true, null);
                    Singleton<HudManager>.Instance.grid.Reset();
                    ((PauseButton)Singleton<HudManager>.Instance.topGauge.FindChild("PauseButton").GetComponent("PauseButton")).Activate(false);
                    Singleton<HudManager>.Instance.comboCount = 1;
                    Singleton<HudManager>.Instance.comboTimer = Settings.comboDuration;
                    Singleton<TimeManager>.Instance.StopTimer();
                }
                else
                {
                    // After 0.5 s the grid is handed back unlocked and reset, and the first hint
                    // box of this battle opens with the counter at 0.
                    if (trigger == TUTO_TRIGGER.GAME_ENTER_WAIT)
                    {
                        yield return new WaitForSeconds(0.5f);
                        Singleton<HudManager>.Instance.grid.Darken(false, null);
                        Singleton<HudManager>.Instance.grid.Lock(false, null);
                        Singleton<HudManager>.Instance.grid.Reset();
                        this.txtPointer = 0;
                        MsgBox.CreateInstance(19, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                    else
                    {
                        // 1 removes any pointer and opens box 20. 2 restarts the timer and moves
                        // to GET_HIT.
                        if (trigger == TUTO_TRIGGER.TEXT_OVER)
                        {
                            this.txtPointer++;
                            if (this.txtPointer == 1)
                            {
                                if (this.arrow != null)
                                    UnityEngine.Object.Destroy(this.arrow.gameObject);
                                MsgBox.CreateInstance(20, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                            }
                            else
                            {
                                if (this.txtPointer == 2)
                                {
                                    this.phase = TUTO_PHASE.GET_HIT;
                                    Singleton<TimeManager>.Instance.StartTimer();
                                    this.txtPointer = 0;
                                }
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.GET_HIT:
            {
                // ATTACK and MISS count alike. Only the second of them acts: it waits 1 s, stops
                // the timer and opens box 21. For example, MISS then ATTACK reaches 2, and a third
                // event does nothing.
                if (trigger == TUTO_TRIGGER.ATTACK || trigger == TUTO_TRIGGER.MISS)
                {
                    this.txtPointer++;
                    if (this.txtPointer == 2)
                    {
                        yield return new WaitForSeconds(1f);
                        Singleton<TimeManager>.Instance.StopTimer();
                        MsgBox.CreateInstance(21, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                }
                else
                {
                    // Any TEXT_OVER here opens box 22 right away and moves on. The counter is not
                    // used.
                    if (trigger == TUTO_TRIGGER.TEXT_OVER)
                    {
                        MsgBox.CreateInstance(22, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                        this.phase = TUTO_PHASE.GET_DAMAGE;
                        this.txtPointer = 0;
                    }
                }
                break;
            }
            case TUTO_PHASE.GET_DAMAGE:
            {
                if (trigger == TUTO_TRIGGER.TEXT_OVER)
                {
                    // 1 resumes the timer. 2 runs ModalManager action 39, clears StateRecorder and
                    // prepares a frozen, reset grid for THIRD_BATTLE.
                    this.txtPointer++;
                    if (this.txtPointer == 1)
                        Singleton<TimeManager>.Instance.StartTimer();
                    else
                    {
                        if (this.txtPointer == 2)
                        {
                            Singleton<ModalManager>.Instance.Execute((BUTTON_ACTION) 39);
                            StateRecorder.Clear();
                            this.phase = TUTO_PHASE.THIRD_BATTLE;
                            Singleton<HudManager>.Instance.grid.Darken(true, null);
                            Singleton<HudManager>.Instance.grid.Lock(true, null);
                            Singleton<HudManager>.Instance.grid.Reset();
                            this.txtPointer = 0;
                        }
                    }
                }
                else
                {
                    // Each enemy attack in this phase opens box 23 after 0.5 s. FixedEnemyDamage
                    // returns 0.9 while the phase is GET_DAMAGE.
                    if (trigger == TUTO_TRIGGER.ENEMY_ATTACK)
                    {
                        yield return new WaitForSeconds(0.5f);
                        MsgBox.CreateInstance(23, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                }
                break;
            }
            case TUTO_PHASE.THIRD_BATTLE:
            {
                // Sets the enemy's atkCount to 1 after a one-frame wait and a grid reset.
                if (trigger == TUTO_TRIGGER.LOADING_OVER)
                {
                    yield return null;
                    Singleton<HudManager>.Instance.grid.Darken(true, null);
                    Singleton<HudManager>.Instance.grid.Lock(true, null);
                    Singleton<HudManager>.Instance.grid.Reset();
                    Singleton<Manager>.Instance.enemy.atkCount = 1;
                }
                else
                {
                    // Runs only while txtPointer is still 0, that is before any ATTACK in this
                    // phase. It presses [2][2], [2][3] and [3][1] automatically with hold raised,
                    // submits through HudManager, and then refreezes the grid.
                    if (trigger == TUTO_TRIGGER.GAME_ENTER_WAIT && this.txtPointer == 0)
                    {
                        yield return new WaitForSeconds(0.5f);
                        Singleton<HudManager>.Instance.grid.Darken(true, null);
                        Singleton<HudManager>.Instance.grid.Lock(true, null);
                        Singleton<HudManager>.Instance.grid.Reset();
                        TutorialManager.hold = true;
                        Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].OnPress(true);
                        Singleton<HudManager>.Instance.grid.stackList[2].itemList[2].OnPress(false);
                        yield return new WaitForSeconds(0.3f);
                        Singleton<HudManager>.Instance.grid.stackList[2].itemList[3].OnPress(true);
                        Singleton<HudManager>.Instance.grid.stackList[2].itemList[3].OnPress(false);
                        yield return new WaitForSeconds(0.3f);
                        Singleton<HudManager>.Instance.grid.stackList[3].itemList[1].OnPress(true);
                        Singleton<HudManager>.Instance.grid.stackList[3].itemList[1].OnPress(false);
                        yield return new WaitForSeconds(0.5f);
                        Singleton<HudManager>.Instance.Submit();
                        Singleton<HudManager>.Instance.grid.Darken(true, null);
                        Singleton<HudManager>.Instance.grid.Lock(true, null);
                    }
                    else
                    {
                        // Each ATTACK increments the counter, which shuts off the scripted branch
                        // above. It also stops the timer and opens box 25 after 0.3 s.
                        if (trigger == TUTO_TRIGGER.ATTACK)
                        {
                            this.txtPointer++;
                            Singleton<TimeManager>.Instance.StopTimer();
                            yield return new WaitForSeconds(0.3f);
                            MsgBox.CreateInstance(25, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                        }
                        else
                        {
                            // Every TEXT_OVER in this phase resumes the timer, whatever box it
                            // came from.
                            if (trigger == TUTO_TRIGGER.TEXT_OVER)
                                Singleton<TimeManager>.Instance.StartTimer();
                            else
                            {
                                // The enemy's attack moves on to SPECIAL_WORD after 0.5 s and box
                                // 26. hold is still true from the scripted presses.
                                if (trigger == TUTO_TRIGGER.ENEMY_ATTACK)
                                {
                                    yield return new WaitForSeconds(0.5f);
                                    MsgBox.CreateInstance(26, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                    this.phase = TUTO_PHASE.SPECIAL_WORD;
                                    this.txtPointer = 0;
                                }
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.SPECIAL_WORD:
            {
                // Steps 1 to 5 open boxes 27 to 31, with step 1 also freezing the grid. Step 6
                // flashes [1][3] and [4][0] and opens box 32. Step 7 unlocks [1][3].
                if (trigger == TUTO_TRIGGER.TEXT_OVER)
                {
                    this.txtPointer++;
                    if (this.txtPointer == 1)
                    {
                        Singleton<HudManager>.Instance.grid.Lock(true, null);
                        Singleton<HudManager>.Instance.grid.Darken(true, null);
                        MsgBox.CreateInstance(27, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                    else
                    {
                        if (this.txtPointer == 2)
                            MsgBox.CreateInstance(28, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                        else
                        {
                            if (this.txtPointer == 3)
                                MsgBox.CreateInstance(29, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                            else
                            {
                                if (this.txtPointer == 4)
                                    MsgBox.CreateInstance(30, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                else
                                {
                                    if (this.txtPointer == 5)
                                        MsgBox.CreateInstance(31, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                    else
                                    {
                                        if (this.txtPointer == 6)
                                        {
                                            yield return new WaitForSeconds(0.3f);
                                            Singleton<HudManager>.Instance.grid.stackList[1].itemList[3].Darken(false);
                                            yield return new WaitForSeconds(0.1f);
                                            Singleton<HudManager>.Instance.grid.stackList[1].itemList[3].Darken(true);
                                            yield return new WaitForSeconds(0.1f);
                                            Singleton<HudManager>.Instance.grid.stackList[1].itemList[3].Darken(false);
                                            yield return new WaitForSeconds(0.2f);
                                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[0].Darken(false);
                                            yield return new WaitForSeconds(0.1f);
                                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[0].Darken(true);
                                            yield return new WaitForSeconds(0.1f);
                                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[0].Darken(false);
                                            MsgBox.CreateInstance(32, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                        }
                                        else
                                        {
                                            if (this.txtPointer == 7)
                                                Singleton<HudManager>.Instance.grid.stackList[1].itemList[3].Lock(false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // PRESSED continues the same counter: 8 moves the unlock from [1][3] to
                    // [4][0], and 9 locks it, releases hold and switches to SUMMON with the grid
                    // frozen and a pointer below centre.
                    if (trigger == TUTO_TRIGGER.PRESSED)
                    {
                        this.txtPointer++;
                        if (this.txtPointer == 8)
                        {
                            Singleton<HudManager>.Instance.grid.stackList[1].itemList[3].Lock(true);
                            Singleton<HudManager>.Instance.grid.stackList[4].itemList[0].Lock(false);
                        }
                        else
                        {
                            if (this.txtPointer == 9)
                            {
                                Singleton<HudManager>.Instance.grid.stackList[4].itemList[0].Lock(true);
                                this.arrow = this.HintTap(new Vector2(0.0f, -Utils.GetY(0.38f)));
                                TutorialManager.hold = false;
                                this.phase = TUTO_PHASE.SUMMON;
                                this.txtPointer = 0;
                                Singleton<HudManager>.Instance.grid.Lock(true, null);
                                Singleton<HudManager>.Instance.grid.Darken(true, null);
                                yield break;
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.SUMMON:
            {
                // An attack removes the pointer and refreezes the grid. SpecialWord does the same,
                // and after 0.5 s it opens box 33 to start the TEXT_OVER chain.
                if (trigger == TUTO_TRIGGER.ATTACK)
                {
                    if (this.arrow != null)
                        UnityEngine.Object.Destroy(this.arrow.gameObject);
                    Singleton<HudManager>.Instance.grid.Lock(true, null);
                    Singleton<HudManager>.Instance.grid.Darken(true, null);
                }
                else
                {
                    if (trigger == TUTO_TRIGGER.SPECIAL_WORD)
                    {
                        if (this.arrow != null)
                            UnityEngine.Object.Destroy(this.arrow.gameObject);
                        Singleton<HudManager>.Instance.grid.Lock(true, null);
                        Singleton<HudManager>.Instance.grid.Darken(true, null);
                        yield return new WaitForSeconds(0.5f);
                        MsgBox.CreateInstance(33, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                    }
                    else
                    {
                        // Steps 1 to 5 open boxes 34 to 38. Step 6 shows only a pointer, and box
                        // 39 comes from the SUMMON branch below. Steps 7 and 8 open boxes 40 and
                        // 41, and step 9 ends the battle part.
                        if (trigger == TUTO_TRIGGER.TEXT_OVER)
                        {
                            this.txtPointer++;
                            if (this.txtPointer == 1)
                                MsgBox.CreateInstance(34, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                            else
                            {
                                if (this.txtPointer == 2)
                                    MsgBox.CreateInstance(35, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                else
                                {
                                    if (this.txtPointer == 3)
                                        MsgBox.CreateInstance(36, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                    else
                                    {
                                        if (this.txtPointer == 4)
                                            MsgBox.CreateInstance(37, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                        else
                                        {
                                            if (this.txtPointer == 5)
                                                MsgBox.CreateInstance(38, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                            else
                                            {
                                                if (this.txtPointer == 6)
                                                    this.arrow = this.HintTap(new Vector2(Utils.GetFrameX(0.28f), Utils.GetY(0.1f)));
                                                else
                                                {
                                                    if (this.txtPointer == 7)
                                                        MsgBox.CreateInstance(40, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                                    else
                                                    {
                                                        if (this.txtPointer == 8)
                                                            MsgBox.CreateInstance(41, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                                        else
                                                        {
                                                            if (this.txtPointer == 9)
                                                            {
                                                                // Finishing SUMMON raises evolution and continuous,
                                                                // so EVOLUTION starts on EVOLUTION_OVER. It also
                                                                // saves checkpoint 3.
                                                                this.txtPointer = 0;
                                                                TutorialManager.hold = false;
                                                                this.evolution = true;
                                                                this.phase = TUTO_PHASE.EVOLUTION;
                                                                this.continuous = true;
                                                                this.txtPointer = 0;
                                                                TutorialManager.scene = 3;
                                                                Singleton<NetManager>.Instance.tutorialStatus = 3;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The summon itself removes the pointer, waits 7 s, then opens box 39
                            // and raises hold.
                            if (trigger == TUTO_TRIGGER.SUMMON)
                            {
                                if (this.arrow != null)
                                    UnityEngine.Object.Destroy(this.arrow.gameObject);
                                yield return new WaitForSeconds(7f);
                                MsgBox.CreateInstance(39, MESSAGE_TYPE.HINT_BOX, Vector2.zero);
                                TutorialManager.hold = true;
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.EVOLUTION:
            {
                // Applied on every MAP_LOADED in this phase, separately from the intro check that
                // follows.
                if (trigger == TUTO_TRIGGER.MAP_LOADED)
                    Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("SetAvailable", false);
                // Reads as (continuous and EVOLUTION_OVER) or (not continuous and MAP_LOADED),
                // because && binds tighter than ||. An instance that came through SUMMON waits for
                // EVOLUTION_OVER, and one rebuilt at scene 3 starts on the map load.
                if (this.continuous && trigger == TUTO_TRIGGER.EVOLUTION_OVER || !this.continuous && trigger == TUTO_TRIGGER.MAP_LOADED)
                {
                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("SetAvailable", false);
                    this.evolution = false;
                    this.txtPointer = 0;
                    TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
                    MsgBox.ornament = 2;
                    MsgBox.CreateInstance(166, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                }
                else
                {
                    if (trigger == TUTO_TRIGGER.TEXT_OVER)
                    {
                        this.txtPointer++;
                        // Step 1 sets lockClose on the box lastInstance points to before box 167
                        // is created, then shows the gacha hint. Step 2 clears the box, figure and
                        // pointer, enables text-background button 7 and points at it.
                        if (this.txtPointer == 1)
                        {
                            this.arrow = this.HintGacha(new Vector2(0.0f, Utils.GetY(0.1f)));
                            MsgBox.ornament = -1;
                            ((MsgBox)MsgBox.lastInstance.GetComponent("MsgBox")).lockClose = true;
                            MsgBox.CreateInstance(167, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                        }
                        else
                        {
                            if (this.txtPointer == 2)
                            {
                                if (this.arrow != null)
                                    UnityEngine.Object.Destroy(this.arrow.gameObject);
                                MsgBox.Close();
                                if (TutorialManager.chibi != null)
                                    UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                                Singleton<ModalManager>.Instance.textBgParent.BroadcastMessage("EnableButton", 7);
                                this.arrow = this.HintTap2Down(new Vector2(Utils.GetFrameX(0.0f), -Utils.GetY(0.2f)));
                            }
                        }
                    }
                    else
                    {
                        // Runs ModalManager action 33 and, one frame later, clears the pointer,
                        // box and figure.
                        if (trigger == TUTO_TRIGGER.BUTTON_PRESSED)
                        {
                            Singleton<ModalManager>.Instance.Execute((BUTTON_ACTION) 33);
                            yield return null;
                            if (this.arrow != null)
                                UnityEngine.Object.Destroy(this.arrow.gameObject);
                            MsgBox.Close();
                            if (TutorialManager.chibi != null)
                                UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                        }
                        else
                        {
                            // When the gacha menu loads, three buttons are disabled. After 0.5 s
                            // the figure and box 169 appear, and here lockClose is cleared on the
                            // box just created.
                            if (trigger == TUTO_TRIGGER.GACHA_MENU_LOADED)
                            {
                                Singleton<ModalManager>.Instance.window.BroadcastMessage("DisableButton", 6);
                                Singleton<ModalManager>.Instance.textBgParent.BroadcastMessage("DisableButton", 6);
                                Singleton<ModalManager>.Instance.textBgParent.BroadcastMessage("DisableButton", 7);
                                yield return new WaitForSeconds(0.5f);
                                TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
                                MsgBox.CreateInstance(169, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                                ((MsgBox)MsgBox.lastInstance.GetComponent("MsgBox")).lockClose = false;
                            }
                            else
                            {
                                // Starting the gacha releases hold and moves to GACHA, the last
                                // phase handled here.
                                if (trigger == TUTO_TRIGGER.GACHA_STARTED)
                                {
                                    if (this.arrow != null)
                                        UnityEngine.Object.Destroy(this.arrow.gameObject);
                                    this.txtPointer = 0;
                                    TutorialManager.hold = false;
                                    this.phase = TUTO_PHASE.GACHA;
                                }
                            }
                        }
                    }
                }
                break;
            }
            case TUTO_PHASE.GACHA:
            {
                // These handlers keep re-disabling the same buttons on each menu or map load while
                // the gacha flow runs.
                if (trigger == TUTO_TRIGGER.GACHA_MENU_LOADED)
                {
                    Singleton<ModalManager>.Instance.textBgParent.BroadcastMessage("DisableButton", 6);
                    Singleton<ModalManager>.Instance.textBgParent.BroadcastMessage("DisableButton", 7);
                }
                else
                {
                    if (trigger == TUTO_TRIGGER.MAP_LOADED)
                    {
                        Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("SetAvailable", false);
                        Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("SetAvailable", false);
                    }
                    else
                    {
                        // After a result, a lower-left pointer appears after 0.5 s.
                        if (trigger == TUTO_TRIGGER.GACHA_RESULT)
                        {
                            yield return new WaitForSeconds(0.5f);
                            this.arrow = this.HintTap2(new Vector2(-Utils.GetFrameX(0.4f), -Utils.GetY(0.32f)));
                        }
                        else
                        {
                            // Shows the figure, a next hint and box 170, then sets lockClose on
                            // that box, which is read after CreateInstance.
                            if (trigger == TUTO_TRIGGER.EVOLUTION_OVER)
                            {
                                if (this.arrow != null)
                                    UnityEngine.Object.Destroy(this.arrow.gameObject);
                                Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("SetAvailable", false);
                                Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("SetAvailable", false);
                                TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
                                this.arrow = this.HintNext(new Vector2(0.0f, Utils.GetY(0.1f)));
                                MsgBox.CreateInstance(170, MESSAGE_TYPE.BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
                                ((MsgBox)MsgBox.lastInstance.GetComponent("MsgBox")).lockClose = true;
                            }
                            else
                            {
                                // Final step. It saves scene and status 99, reactivates pause,
                                // removes every hint, selects a fixed first stage for MapHandler,
                                // and restores menus, header and grid. Unload then destroys this
                                // manager and clears activated.
                                if (trigger == TUTO_TRIGGER.BUTTON_PRESSED)
                                {
                                    TutorialManager.scene = 99;
                                    ((PauseButton)Singleton<HudManager>.Instance.topGauge.FindChild("PauseButton").GetComponent("PauseButton")).Activate(true);
                                    Singleton<NetManager>.Instance.tutorialStatus = 99;
                                    if (this.arrow != null)
                                        UnityEngine.Object.Destroy(this.arrow.gameObject);
                                    MsgBox.Close();
                                    if (TutorialManager.chibi != null)
                                        UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
                                    MapHandler.selectedStage = "quest_1_1_2";
                                    MapHandler.selectedStageName = Text.Fetch(168);
                                    MapHandler.selectedStageId = 1;
                                    MapHandler.selectedArea = "SubMap1";
                                    MapHandler.selectedAreaId = 0;
                                    Singleton<HudManager>.Instance.callbackOnFocus = (HUD_CALLBACK) 10;
                                    Singleton<HudManager>.Instance.HideSubMenu(0);
                                    Singleton<HudManager>.Instance.menuRoot.BroadcastMessage("SetAvailable", true);
                                    Singleton<ModalManager>.Instance.headerParent.BroadcastMessage("SetAvailable", true);
                                    Singleton<HudManager>.Instance.grid.Lock(false, null);
                                    Singleton<HudManager>.Instance.grid.Darken(false, null);
                                    TutorialManager.Unload();
                                }
                            }
                        }
                    }
                }
                break;
            }
        }
    }
    
    /// <summary>
    /// Spawns the HintArrow prefab under the HUD parent at 1.5 times its scale and sets only the
    /// local z rotation to angle, keeping x and y rotation.
    /// </summary>
    public virtual Transform HintArrow(float angle, Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintArrow", Singleton<HudManager>.Instance.hudParent, (Vector3) pos);
        transform.localScale = transform.localScale * 1.5f;
        Quaternion local = transform.localRotation;
        Vector3 euler = local.eulerAngles;
        euler.z = angle;
        local.eulerAngles = euler;
        transform.localRotation = local;
        return transform;
    }
    
    /// <summary>
    /// Parents the hint one level above hudParent and sizes it by SCREEN_RATIO, so its size follows
    /// the screen ratio instead of the prefab's own scale.
    /// </summary>
    public virtual Transform HintTap(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintTap", Singleton<HudManager>.Instance.hudParent.parent, (Vector3) pos);
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    public virtual Transform HintTapMainMap(Vector2 pos)
    {
        // Parents the pointer under a MapButton1 child that it finds by walking the scene
        // hierarchy from an object named ListPanel.
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintTap", GameObject.Find("ListPanel").transform.GetChild(0).FindChild("MapButton1"), (Vector3) pos);
        transform.localScale = Vector3.one * 0.8f;
        return transform;
    }
    
    /// <summary>
    /// Attaches the pointer to a fixed child of the first ListPanel entry, then sends Reposition to
    /// that child's parent so its handler runs with the new child present.
    /// </summary>
    public virtual Transform HintTapQuest(Vector2 pos)
    {
        Transform transform1 = GameObject.Find("ListPanel").transform.GetChild(0).GetChild(0).GetChild(1);
        Transform transform2 = Singleton<PrefabPool>.Instance.AddTo("HintTap", transform1, (Vector3)pos);
        transform2.localScale = Vector3.one * Utils.SCREEN_RATIO();
        transform1.parent.SendMessage("Reposition");
        return transform2;
    }
    
    public virtual Transform HintTapDown(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintTapDown", Singleton<HudManager>.Instance.hudParent.parent, (Vector3) pos);
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    public virtual Transform HintTap2(Vector2 pos)
    {
        // Places the pointer in the first modal text layer and sets local z to -0.8, so its depth
        // within that layer does not depend on the prefab's own z.
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintTap", Singleton<ModalManager>.Instance.textParent[0], (Vector3) pos);
        Vector3 localPosition = transform.localPosition;
        localPosition.z = -0.8f;
        transform.localPosition = localPosition;
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    /// <summary>
    /// Same as HintTap, but parented to HudManager.menuParent.
    /// </summary>
    public virtual Transform HintTap3(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintTap", Singleton<HudManager>.Instance.menuParent, (Vector3) pos);
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    public virtual Transform HintTap2Down(Vector2 pos)
    {
        // Downward variant of HintTap2, with the same parent and the same z of -0.8.
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintTapDown", Singleton<ModalManager>.Instance.textParent[0], (Vector3)pos);
        Vector3 localPosition = transform.localPosition;
        localPosition.z = -0.8f;
        transform.localPosition = localPosition;
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    public virtual Transform HintHere(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintHere", Singleton<ModalManager>.Instance.textParent[0], (Vector3)pos);
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    public virtual Transform HintHereUp(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintHereUp", Singleton<ModalManager>.Instance.textParent[0], (Vector3)pos);
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    /// <summary>
    /// Static so the static sub-tutorial methods can spawn the figure. It sits in text layer 0 at z
    /// -0.13 and at 0.8 times the screen ratio.
    /// </summary>
    public static Transform HintSaki(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintSaki", Singleton<ModalManager>.Instance.textParent[0], new Vector3(pos.x, pos.y, -0.13f));
        transform.localScale = Vector3.one * 0.8f * Utils.SCREEN_RATIO();
        return transform;
    }
    
    /// <summary>
    /// Same figure in text layer 1. PostBattleTutorialCallback uses this one.
    /// </summary>
    public static Transform HintSaki2(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintSaki", Singleton<ModalManager>.Instance.textParent[1], new Vector3(pos.x, pos.y, -0.13f));
        transform.localScale = Vector3.one * 0.8f * Utils.SCREEN_RATIO();
        return transform;
    }
    
    public virtual Transform HintNext(Vector2 pos)
    {
        // Spawns HintNext and HintGacha in text layer 1 at z -0.13.
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintNext", Singleton<ModalManager>.Instance.textParent[1], new Vector3(pos.x, pos.y, -0.13f));
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    public virtual Transform HintGacha(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintGacha", Singleton<ModalManager>.Instance.textParent[1], new Vector3(pos.x, pos.y, -0.13f));
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    /// <summary>
    /// Parents the flick hint under the object named MenuPanel, found by name at call time.
    /// </summary>
    public virtual Transform HintFlick(Vector2 pos)
    {
        Transform transform = Singleton<PrefabPool>.Instance.AddTo("HintFlick", GameObject.Find("MenuPanel").transform, (Vector3)pos);
        transform.localScale = Vector3.one * Utils.SCREEN_RATIO();
        return transform;
    }
    
    /// <summary>
    /// Lowers every tutorial flag and destroys the manager's GameObject. scene, instance and chibi
    /// are not touched, so a later Init resumes from the phase that scene maps to.
    /// </summary>
    public virtual void Clean()
    {
        TutorialManager.activated = false;
        TutorialManager.started = false;
        TutorialManager.hold = false;
        TutorialManager.cancel = false;
        TutorialManager.itemLock = false;
        UnityEngine.Object.Destroy(this.gameObject);
    }
    
    /// <summary>
    /// Builds a new GameObject under the one named Managers, attaches the manager by name and marks
    /// the tutorial active. The trigger queue appears only when Unity runs Start on it.
    /// </summary>
    public static void Init()
    {
        GameObject gameObject = new GameObject();
        gameObject.name = "TutorialManager";
        gameObject.transform.parent = GameObject.Find("Managers").transform;
        TutorialManager.instance = (TutorialManager)gameObject.AddComponent("TutorialManager");
        TutorialManager.activated = true;
        // Maps the checkpoint to a start phase: 0 to START, 1 and 2 to MAINMAP, 3 to EVOLUTION.
        // Any other value, such as 99, keeps the constructor's START.
        if (TutorialManager.scene == 0)
            TutorialManager.instance.phase = TUTO_PHASE.START;
        else
        {
            if (TutorialManager.scene == 1)
                TutorialManager.instance.phase = TUTO_PHASE.MAINMAP;
            else
            {
                if (TutorialManager.scene == 2)
                    TutorialManager.instance.phase = TUTO_PHASE.MAINMAP;
                else
                {
                    if (TutorialManager.scene == 3)
                        TutorialManager.instance.phase = TUTO_PHASE.EVOLUTION;
                }
            }
        }
    }
    
    /// <summary>
    /// Rebuilds fixedWords from scratch on each call. Scene 0 takes text 0, and scene 2 takes text
    /// 1 only once the phase value is at least 13. Otherwise the list stays empty, and a
    /// three-character text gives three entries.
    /// </summary>
    public static void SetScene()
    {
        TutorialManager.fixedWords = new Array();
        if (TutorialManager.scene == 0)
        {
            string text = Text.Fetch(0);
            for (int i = 0; i < text.Length; i++)
                TutorialManager.fixedWords.Add(text[i]);
        }
        else
        {
            // The && short-circuits, so instance.phase is read only when scene is 2.
            if (TutorialManager.scene == 2 && (int)TutorialManager.instance.phase >= 13)
            {
                string text = Text.Fetch(1);
                for (int i = 0; i < text.Length; i++)
                    TutorialManager.fixedWords.Add(text[i]);
            }
        }
    }
    
    /// <summary>
    /// Needs Init to have run, because it calls Clean through the static instance.
    /// </summary>
    public static void Unload()
    {
        TutorialManager.instance.Clean();
    }
    
    public static void Trigger(TUTO_TRIGGER trig)
    {
        TutorialManager.Trigger(trig, 0);
    }
    
    /// <summary>
    /// Does nothing unless activated. Otherwise it queues the trigger, flags Update and overwrites
    /// param. Several calls in one frame are all queued and handled in call order.
    /// </summary>
    public static void Trigger(TUTO_TRIGGER trig, int param)
    {
        if (!TutorialManager.activated)
            return;
        TutorialManager.instance.triggers.Add(trig);
        TutorialManager.instance.exec = true;
        TutorialManager.instance.param = param;
    }
    
    /// <summary>
    /// Returns 3 while the phase value is 3 or below and -1 afterwards. It does not check
    /// activated, so it needs instance.
    /// </summary>
    public static int GetTurnCount()
    {
        if ((int)TutorialManager.instance.phase > 3)
            return -1;
        else
            return 3;
    }
    
    /// <summary>
    /// A friend is never attacking. Otherwise the result is true only while the phase value lies
    /// between 4 and 10 inclusive. For example, 4 gives true and 11 gives false.
    /// </summary>
    public static bool IsSpiritAttacking(bool friend)
    {
        int num;
        if (friend)
            num = 0;
        else
        {
            if ((int)TutorialManager.instance.phase < 4)
                num = 0;
            else
            {
                if ((int)TutorialManager.instance.phase > 10)
                    num = 0;
                else
                    num = 1;
            }
        }
        return num != 0;
    }
    
    /// <summary>
    /// Builds a new descriptor with fixed stats on every call, so callers can change it without
    /// affecting later calls.
    /// </summary>
    public static UnitDescriptor GetDefaultFriend()
    {
        UnitDescriptor unitDescriptor = new UnitDescriptor();
        unitDescriptor.unit_id = 3006;
        unitDescriptor.name = "むらさき";
        unitDescriptor.level = 1;
        unitDescriptor.prefab = "Spirit6";
        unitDescriptor.attribute = ATTRIBUTE_TYPE.WATER;
        unitDescriptor.skill_id = 57;
        unitDescriptor.hp = 34;
        unitDescriptor.attack = 244;
        unitDescriptor.defense = 0;
        unitDescriptor.heal = 28;
        unitDescriptor.overlimit = 0;
        return unitDescriptor;
    }
    
    public static int GetItem()
    {
        return -1;
    }
    
    /// <summary>
    /// Inactive tutorial always allows attacks. In END the grid buffer must equal a four-character
    /// string built from fixed character codes. In every other phase the answer is simply the
    /// inverse of hold.
    /// </summary>
    public static bool AttackAvailable()
    {
        string str = string.Empty;
        bool flag;
        if (!TutorialManager.activated)
            flag = true;
        else
        {
            if (TutorialManager.instance.phase == TUTO_PHASE.END)
            {
                str = RuntimeServices.op_Addition(str, (object) Convert.ToChar(12371));
                str = RuntimeServices.op_Addition(str, (object) Convert.ToChar(12392));
                str = RuntimeServices.op_Addition(str, (object) Convert.ToChar(12384));
                str = RuntimeServices.op_Addition(str, (object) Convert.ToChar(12414));
                flag = Singleton<HudManager>.Instance.grid.GetBufferString() == str;
            }
            else
                flag = !TutorialManager.hold;
        }
        return flag;
    }
    
    /// <summary>
    /// Blocks multiple attacks only in SECOND_WAVE and GET_HIT, or in neither when the tutorial is
    /// inactive.
    /// </summary>
    public static bool MultipleAttackAvailable()
    {
        int num;
        if (!TutorialManager.activated)
            num = 1;
        else
        {
            if (TutorialManager.instance.phase == TUTO_PHASE.SECOND_WAVE)
                num = 0;
            else
            {
                if (TutorialManager.instance.phase == TUTO_PHASE.GET_HIT)
                    num = 0;
                else
                    num = 1;
            }
        }
        return num != 0;
    }
    
    /// <summary>
    /// Inactive gives true. Erasing is blocked when the phase value is below 1, in PANEL or
    /// COLOR_PANEL while txtPointer is 0, and in PANEL_TRY at any count, because &amp;&amp; binds
    /// tighter than ||. Past those cases it is allowed only while the phase value is below 13.
    /// </summary>
    public static bool EraseAvailable()
    {
        return (!TutorialManager.activated ? 1 : ((int)TutorialManager.instance.phase < 1 || (TutorialManager.instance.phase == TUTO_PHASE.PANEL && TutorialManager.instance.txtPointer == 0) || (TutorialManager.instance.phase == TUTO_PHASE.PANEL_TRY || TutorialManager.instance.phase == TUTO_PHASE.COLOR_PANEL && TutorialManager.instance.txtPointer == 0) ? 0 : ((int)TutorialManager.instance.phase < 13 ? 1 : 0))) != 0;
    }
    
    /// <summary>
    /// Active tutorial allows summoning only in SUMMON after its first TEXT_OVER has moved
    /// txtPointer off 0.
    /// </summary>
    public static bool SummonAvailable()
    {
        int num;
        if (!TutorialManager.activated)
            num = 1;
        else
        {
            if (TutorialManager.instance.phase != TUTO_PHASE.SUMMON || TutorialManager.instance.txtPointer == 0)
                num = 0;
            else
                num = 1;
        }
        return num != 0;
    }
    
    /// <summary>
    /// Word effects stay off until the phase value reaches 13, or stay on when inactive.
    /// </summary>
    public static bool WordEffectAvailable()
    {
        int num;
        if (!TutorialManager.activated)
            num = 1;
        else
        {
            if ((int)TutorialManager.instance.phase < 13)
                num = 0;
            else
                num = 1;
        }
        return num != 0;
    }
    
    /// <summary>
    /// Returns 2 once the phase value passes 12 during an active tutorial, and 1 otherwise.
    /// </summary>
    public static float SummonMultiplier()
    {
        if (!TutorialManager.activated)
            return 1f;
        if ((int)TutorialManager.instance.phase <= 12)
            return 1f;
        else
            return 2f;
    }
    
    /// <summary>
    /// Gives 4 in PANEL_TRY and 5 in SPECIAL_WORD, and 2 in every other case, including when
    /// inactive.
    /// </summary>
    public static int GetCharacterNum()
    {
        return !TutorialManager.activated ? 2 : ((TutorialManager.instance.phase != TUTO_PHASE.PANEL_TRY ? (TutorialManager.instance.phase != TUTO_PHASE.SPECIAL_WORD ? 2 : 5) : 4));
    }
    
    /// <summary>
    /// True in scene 0, or in scene 2 outside SECOND_BATTLE. Short-circuiting means instance is
    /// read only when scene is 2.
    /// </summary>
    public static bool IsFixedBonus()
    {
        return (TutorialManager.scene == 0 || TutorialManager.scene == 2 && TutorialManager.instance.phase != TUTO_PHASE.SECOND_BATTLE ? 1 : 0) != 0;
    }

    /// <summary>
    /// Checks are ordered and the first match wins. Values below 3 give 0.3, below 10 give 0.9, and
    /// 10 to 14 give 0.1. After that SUMMON gives 0.15, END gives 0.4, and anything else gives -1.
    /// For example, phase value 12 returns 0.1.
    /// </summary>
    public static float FixedDamage()
    {
        if ((int)TutorialManager.instance.phase < 3)
            return 0.3f;
        if ((int)TutorialManager.instance.phase < 10)
            return 0.9f;
        if ((int)TutorialManager.instance.phase >= 10 && (int)TutorialManager.instance.phase < 15)
            return 0.1f;
        if (TutorialManager.instance.phase == TUTO_PHASE.SUMMON)
            return 0.15f;
        if (TutorialManager.instance.phase != TUTO_PHASE.END)
            return -1f;

        return 0.4f;
    }

    /// <summary>
    /// Returns 0.9 in GET_DAMAGE and 0.7 in THIRD_BATTLE, and -1 in every other phase.
    /// </summary>
    public static float FixedEnemyDamage()
    {
        if (TutorialManager.instance.phase == TUTO_PHASE.GET_DAMAGE)
            return 0.9f;
        else
        {
            if (TutorialManager.instance.phase == TUTO_PHASE.THIRD_BATTLE)
                return 0.7f;
            else
                return -1f;
        }
    }

    /// <summary>
    /// True once the phase value reaches 8. It does not check activated, so it needs instance.
    /// </summary>
    public static bool IsSliderActivated()
    {
        return ((int)TutorialManager.instance.phase < 8 ? 0 : 1) != 0;
    }

    /// <summary>
    /// Gives true only during GET_HIT of an active tutorial.
    /// </summary>
    public static bool WaitBeforeAttack()
    {
        return TutorialManager.activated ? TutorialManager.instance.phase == TUTO_PHASE.GET_HIT : false;
    }
    
    public static bool IsForceDrop()
    {
        return (TutorialManager.instance.phase != TUTO_PHASE.SUMMON ? 0 : 1) != 0;
    }
    
    public static int DropId()
    {
        return 3001;
    }
    
    /// <summary>
    /// Blocks only when active and layer is non-zero, while the phase value is below 17 or
    /// evolution is false. For example, layer 2 with phase value 10 blocks, and layer 0 never does.
    /// </summary>
    public static bool BlockAutoFilter(int layer)
    {
        int num;
        if (TutorialManager.activated)
        {
            if (layer != 0 && ((int)TutorialManager.instance.phase < 17 || !TutorialManager.instance.evolution))
                num = 1;
            else
                num = 0;
        }
        else
            num = 0;
        return num != 0;
    }
    
    /// <summary>
    /// Handles seven fixed quest ids. For each one the figure and an in-game blackboard box (150 to
    /// 156) appear only on that quest's first visit. Any other id does nothing and writes no
    /// PlayerPrefs key.
    /// </summary>
    public static void PreBattleTutorial(int quest)
    {
        if (quest == 10102001)
        {
            // IsFirstTime also records the visit, so the box shows once even if this method is
            // called again for the same quest.
            if (!TutorialManager.IsFirstTime(quest))
                return;
            
            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
            MsgBox.CreateInstance(150, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
        }
        else if (quest == 10102002)
        {
            if (!TutorialManager.IsFirstTime(quest))
                return;
            
            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
            MsgBox.CreateInstance(151, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
        }
        else if (quest == 10104003)
        {
            if (!TutorialManager.IsFirstTime(quest))
                return;
            
            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
            MsgBox.CreateInstance(152, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
        }
        else if (quest == 10104005)
        {
            if (!TutorialManager.IsFirstTime(quest))
                return;
            
            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
            MsgBox.CreateInstance(153, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
        }
        else if (quest == 10105001)
        {
            if (!TutorialManager.IsFirstTime(quest))
                return;
            
            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
            MsgBox.CreateInstance(154, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
        }
        else if (quest == 10106003)
        {
            if (!TutorialManager.IsFirstTime(quest))
                return;
            
            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
            MsgBox.CreateInstance(155, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
        }
        else if (quest == 10106007)
        {
            if (!TutorialManager.IsFirstTime(quest))
                return;
            
            TutorialManager.chibi = TutorialManager.HintSaki(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
            MsgBox.CreateInstance(156, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
        }
    }
    
    public static void PostBattleTutorial(int quest)
    {
        // The && short-circuits, so the first-time key is written only for quest 10103004, which
        // then sets HudManager.gotoLevelUp.
        if (quest == 10103004 && TutorialManager.IsFirstTime(quest))
            Singleton<HudManager>.Instance.gotoLevelUp = true;
    }
    
    /// <summary>
    /// Only type 1 shows anything: the figure in text layer 1 and in-game box 157.
    /// </summary>
    public static void PostBattleTutorialCallback(int type)
    {
        if (type != 1)
            return;
        TutorialManager.chibi = TutorialManager.HintSaki2(new Vector2(Utils.GetFrameX(0.1f), Utils.GetY(0.05f)));
        MsgBox.CreateInstance(157, MESSAGE_TYPE.INGAME_BLACKBOARD_BOX, new Vector2(0.0f, Utils.GetY(0.25f)));
    }
    
    /// <summary>
    /// Removes the shared figure and closes the box whether or not the tutorial is active.
    /// </summary>
    public static void ClearSubTutorial()
    {
        if (TutorialManager.chibi != null)
            UnityEngine.Object.Destroy(TutorialManager.chibi.gameObject);
        MsgBox.Close();
    }
    
    /// <summary>
    /// Check-and-set: the first call for a quest stores key sub_tuto_ plus the id with value 1 and
    /// returns true. Later calls find the key and return false. For example, 10102001 uses key
    /// sub_tuto_10102001.
    /// </summary>
    public static bool IsFirstTime(int quest)
    {
        int num;
        if (PlayerPrefs.HasKey(RuntimeServices.op_Addition("sub_tuto_", (object)quest)))
        {
            num = 0;
        }
        else
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition("sub_tuto_", (object)quest), 1);
            num = 1;
        }
        return num != 0;
    }
}
