/*
 * Holds the letter board of a word game: a cols×rows table of hiragana codes, the tiles the player
 * has picked, four lists of bonus cells and a per-letter index of where each letter sits. Init
 * sizes the cells and the background, and Start then adds one GridStack per column. CreateGrid,
 * RecreateGrid or Kotodama fill content, and the stacks are then asked to redraw. Tile presses
 * arrive through OnAction, which grows or shrinks buffer and drawBuffer in step. Clean then checks
 * the word, fires bonus orbs, gives the used tiles new letters and, with the chain on, tests
 * whether the new letters form words with their neighbours. Cells are stored as content[col, row],
 * while bonus lists encode a cell as row * cols + col.
 */
using System;
using Boo.Lang;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class Grid : MonoBehaviour
{
    public int rows;
    public int cols;
    public float   itemSize;
    /// <summary>
    /// One GridStack per column, indexed by column; the array is made in Init and filled in Start,
    /// so Init must run before Start.
    /// </summary>
    public GridStack[]  stackList;

    /// <summary>
    /// Being static, this value is shared by every Grid, and each Init call adds to and then
    /// overwrites whatever the previous call left.
    /// </summary>
    public static float MARGIN = Mathf.Floor(Utils.GetFrameX(0.0156f));
    public static int   BG_MARGIN = 32;    

    public HudManager hud;
    public Manager manager;
    /// <summary>
    /// Letter codes indexed [column, row]; the fill loops map cell number i to column i % cols and
    /// row i / cols.
    /// </summary>
    public int[,]    content;
    /// <summary>
    /// Word kept by FindAdditionnalChar between calls; null makes the next call pick a new one.
    /// </summary>
    GridContent[]   word_pending;
    /// <summary>
    /// Four lists of cell codes (row * cols + col), one per bonus index 0 to 3; GetBonus reports
    /// the first list that holds a cell.
    /// </summary>
    public Array[]  bonus = new Array[4];

    Array   hint_word;

    /// <summary>
    /// Tiles of the current selection in the order picked; drawBuffer keeps their coloured text at
    /// the same indexes, so the two must always be changed together.
    /// </summary>
    public Array    buffer;
    public Array    lastBuffer;
    /// <summary>
    /// One list per letter, indexed by letter code minus Hiragana.HIRAGANA_START, of the cells
    /// holding that letter; CheckHint, Lock and Darken take entry 0 as that letter's cell.
    /// </summary>
    public Array[]  statistics;

    public Array drawBuffer;
    public int   wordNum;
    public int   characterCount;

    public bool lastResult = false;

    /// <summary>
    /// Set through SetChangeEndColRow; each whole-board refresh sets (cols - 1, 0) before the
    /// stacks redraw.
    /// </summary>
    public int  changeEndCol;
    public int  changeEndRow;

    public Transform    bg;
    /// <summary>
    /// Background height when shown (bottom bar, all rows and BG_MARGIN); slidePos is the height
    /// used when hidden.
    /// </summary>
    float  bgY;

    /// <summary>
    /// true while hiding and false while showing; Update eases the height over slideTimer seconds
    /// out of slideTimerMax.
    /// </summary>
    bool   slideDir;
    float  slidePos;
    float  slideTimer;
    float  slideTimerMax = Utils.HUD_OPEN_SPEED;

    /// <summary>
    /// Static, so turning it on affects every Grid; while it is set, Update spins one random tile
    /// every chaosDuration seconds.
    /// </summary>
    public static bool chaos;
    float chaosTimer;
    float chaosDuration = 0.3f;

    bool paralized;

    public float twinkle_timer;

    /// <summary>
    /// Chain
    /// </summary>
    public bool chainActivated;
    public bool chainChecked = true;
    /// <summary>
    /// Tiles that took new letters after an accepted word, each waiting to be tested as the first
    /// letter of a chain word.
    /// </summary>
    public Array chainCandidate;
    /// <summary>
    /// Fewest tiles a chain word needs, the candidate tile included.
    /// </summary>
    public int chainMinimum = 3;
    /// <summary>
    /// When set, only the rightward scan is tried.
    /// </summary>
    public bool chainRightOnly = false;
    /// <summary>
    /// Grows by the tile count of each chain word; a scan that fails after trying left is set back
    /// to 0.
    /// </summary>
    public int chainCounter = 0;

    /// <summary>
    /// Turns on the downward and upward scans that follow a failed left scan.
    /// </summary>
    public bool chainVersion2 = true;

    public float fallingTimer;

    public Transform iceBarrier;
    public Transform atrophyBarrier;

    public int lastSameCharCount;

    public virtual void    Init(int rowNum, int colNum, HudManager hudManager)
    {
        // Screens wider than the reference ratio widen the margin by half the extra ratio, in
        // frame units.
        var ratio = Utils.RESOLUTION_RATIO() - 1;
        if (ratio > 0) MARGIN += Utils.GetFrameX(ratio * 0.5f);

        rows = rowNum;
        cols = colNum;
        stackList = new GridStack[colNum];
        hud = hudManager;
        manager = Singleton<Manager>.Instance;
        content = new int[cols, rows];

        buffer = new Array();
        lastBuffer = new Array();
        bonus[0] = new Array();
        bonus[1] = new Array();
        bonus[2] = new Array();
        bonus[3] = new Array();
        SetBonusCharacters(true);

        chainCandidate = new Array();

        drawBuffer = new Array();
        statistics = new Array[Hiragana.HIRAGANA_INTERVAL];

        for (var i = 0; i < Hiragana.HIRAGANA_INTERVAL; i++) statistics[i] = new Array();


        // Cells are square and share the width left after both margins; MARGIN is then recomputed
        // so the grid is centred on Screen.width. E.g. width 640, MARGIN 10 and 6 columns give
        // itemSize 620 / 6 ≈ 103.3, and MARGIN comes back as 10 when Utils.ScreenWidth() equals
        // Screen.width.
        itemSize = (Utils.ScreenWidth() - MARGIN * 2) / cols;
        MARGIN = (Screen.width - cols * itemSize) / 2;


        bg = Singleton<PrefabPool>.Instance.Instantiate("TiledBG");
        bg.parent = Singleton<HudManager>.Instance.hudParent;
        // The shown height covers the bottom bar, all rows and BG_MARGIN; the hidden height is the
        // negative of bar plus margin.
        bgY = Utils.BOTTOM_BAR_HEIGHT + rows * itemSize + BG_MARGIN;
        slidePos = -Utils.BOTTOM_BAR_HEIGHT - BG_MARGIN;
        // The background spans the full screen width at its shown height and is placed at
        // -Screen.height / 2.
        bg.localScale = new Vector3(Screen.width, Utils.BOTTOM_BAR_HEIGHT + rows * itemSize + BG_MARGIN, bg.localScale.z);
        bg.localPosition = new Vector3(0, -Screen.height / 2, bg.localPosition.z);
        var sprite = bg.GetComponent<UISprite>() as UISprite;
    }
    public virtual void Start()
    {
        for (var i = 0; i < cols; i++)
        {
            // Each column's stack is added as a component on this object and told its column
            // index, so stackList[i] always draws column i.
            stackList[i] = (GridStack)this.gameObject.AddComponent(typeof(GridStack));
            stackList[i].Init(i, rows, cols, this);
        }
        this.ResetTwinkle();
    }

    /// <summary>
    /// Fills every cell anew, redraws the bonus lists, and either animates the change or forces it
    /// at once, depending on smooth.
    /// </summary>
    public virtual void    ResetGrid(bool smooth)
    {
        CreateGrid(true);
        SetBonusCharacters(true);

        SetChangeEndColRow(cols - 1, 0);

        if (smooth)
            foreach (GridStack stack in stackList) stack.UpdateChange(true);
        else
            foreach (GridStack stack in stackList) stack.ForceChange();
    }
    /// <summary>
    /// Fills content with new letters and rebuilds statistics from it: during the tutorial the
    /// fixed words, one letter a cell, else random letters. With all false, tiles the player has
    /// selected keep their letter, as UpdateChange(false) leaves them shown.
    /// </summary>
    public virtual void    CreateGrid(bool all)
    {
        // letters holds one random code per cell. In the tutorial the fixed list repeats over the
        // cells in reading order: with 4 fixed codes, cell 9 gets the code at index 9 % 4 = 1.
        var letters = Hiragana.Shuffle(rows * cols);
        var fixedWords = TutorialManager.activated && TutorialManager.fixedWords != null && TutorialManager.fixedWords.length > 0;

        // Statistics are rebuilt from scratch, so kept tiles are listed again under their old
        // letter.
        foreach (Array s in statistics) s.Clear();
        for (var i = 0; i < rows * cols; i++)
        {
            var x = i % cols;
            var y = i / cols;
            if (all || !stackList[x].itemList[y].clicked)
                content[x, y] = fixedWords ? System.Convert.ToInt32(TutorialManager.fixedWords[i % TutorialManager.fixedWords.length]) : letters[i];
            statistics[content[x, y] - Hiragana.HIRAGANA_START].Add(new GridContent(content[x, y], x, y));
        }
    }

    public virtual void    UpdateChange()
    {
        foreach (GridStack stack in stackList) stack.UpdateChange(true);     
    }

    /// <summary>
    /// Adds an entry to statistics for each cell whose code is above 0, without clearing the lists
    /// first, so they need to be empty to avoid listing a cell twice. Every stack is then redrawn
    /// at once.
    /// </summary>
    public virtual void    RecreateGrid()
    {
        var i = 0;
        for(GridContent c = null; i < rows * cols; i++)
        {
            var x = i % cols;
            var y = i / cols;
            c = new GridContent(content[x, y], x, y);
            if (c.val > 0) statistics[c.val - Hiragana.HIRAGANA_START].Add(c);
        }

        this.SetChangeEndColRow(cols - 1, 0);

        foreach (GridStack stack in stackList) stack.ForceChange();              
    }

    public virtual void Update()
    {     
        // The slide runs on real frame time, while chaos below uses TimeManager.deltaTime.
        if (slideTimer > 0)
        {
            slideTimer -= Time.deltaTime;
            if (slideDir)
            {
                // The fraction runs from 1 down to 0, and SmoothStep(a, b, 1) gives b. So a hide
                // starts at bgY and ends at slidePos, and a show runs the other way.
                var s = Mathf.SmoothStep(slidePos, bgY, slideTimer / slideTimerMax);
                bg.localScale = new Vector3(bg.localScale.x, s, bg.localScale.z);
            }
            else
            {
                var s = Mathf.SmoothStep(bgY, slidePos, slideTimer / slideTimerMax);
                bg.localScale = new Vector3(bg.localScale.x, s, bg.localScale.z);
            }

            // The last frame snaps to the end height, so an overshooting deltaTime cannot leave
            // the bar between the two heights.
            if (slideTimer <= 0)
            {
                slideTimer = 0;
                if (slideDir)
                    bg.localScale = new Vector3(bg.localScale.x, slidePos, bg.localScale.z);
                else
                    bg.localScale = new Vector3(bg.localScale.x, bgY, bg.localScale.z);
            }
        }
        if (chaos)
        {
            chaosTimer -= TimeManager.deltaTime;
            if (chaosTimer <= 0)
            {
                // A random column and row are drawn independently, so the same tile can be spun
                // twice in a row.
                stackList[UnityEngine.Random.Range(0, cols)].itemList[UnityEngine.Random.Range(0, rows)].Spin();
                chaosTimer = chaosDuration;
            }
        }
    }

    public virtual int GetContentValue(int stackId, int itemId)
    {
        return (content[stackId, itemId]);
    }

    /// <summary>
    /// Compares with the letter of the most recently picked tile; with nothing picked, it compares
    /// against 0.
    /// </summary>
    public virtual bool IsLast(int val)
    {
        var lastVal = 0;
        if (buffer.length > 0)
        {
            var lastChar = (GridContent)buffer[buffer.length - 1];
            lastVal = lastChar.val;
        }
        return val == lastVal;
    }

    // -1: None
    public virtual int GetBonus(int stackId, int itemId)
    {
        // Same encoding as the bonus lists: with 6 columns, stack 3 and item 2 give 15. The lists
        // are searched from 0 to 3, and -1 means the cell carries no bonus.
        var itemVal = itemId * cols + stackId;
        for (var i = 0; i < 4; i++)
        {
            foreach (int val in this.bonus[i])
            {
                if (val == itemVal) return (i);
            }
        }
        return (-1);
    }


    /// <summary>
    /// status true appends the tile to the selection; false removes it from wherever it sits in the
    /// selection, so picks need not be undone in order.
    /// </summary>
    public virtual void    OnAction(int stackId, int itemId, bool status)
    {
        var val = content[stackId, itemId];

        // The text is built before branching, and the bonus colour is read at press time.
        var str = this.FormatChar(val, (BONUS_TYPE)this.GetBonus(stackId, itemId));
        if (status)
        {
            buffer.Add(new GridContent(val, stackId, itemId));
            drawBuffer.Add(str);
            wordNum += 1;

            // The panel sound index cycles through 8, so the ninth tile picked plays the same
            // sound as the first.
            Singleton<SoundManager>.Instance.PlayPanel((buffer.length - 1) % 8);
            TutorialManager.Trigger(TUTO_TRIGGER.PRESSED);
        }
        else
        {
            // The index of the tile in buffer is also its index in drawBuffer, because OnAction
            // and UpdateDrawBuffer append to both lists in the same order.
            int pos = 0;
            for (pos = 0; pos < buffer.length; pos++)
            {
                if ((buffer[pos] as GridContent).stack == stackId && (buffer[pos] as GridContent).item == itemId) break;
            }
            buffer.RemoveAt(pos);
            drawBuffer.RemoveAt(pos);

            wordNum -= 1;
            Singleton<SoundManager>.Instance.PlayButton(6);
        }
        hud.drawWord.UpdateDisplay(drawBuffer);
    }

    /// <summary>
    /// Ends the selection on every stack and clears both buffers. The HUD word is redrawn empty,
    /// which also lets UpdateDrawBuffer start from nothing.
    /// </summary>
    public virtual void    Reset()
    {
        foreach (GridStack stack in this.stackList) stack.Reset();

        this.wordNum = 0;
        this.buffer.Clear();
        this.drawBuffer.Clear();

        this.hud.drawWord.UpdateDisplay(drawBuffer);
    }

    public virtual void    SetBonusCharacters(bool all)
    {

        // When the tutorial fixes the bonus layout, the lists are left exactly as they are.
        if (TutorialManager.activated && TutorialManager.IsFixedBonus()) return;

        var i = -1;

        bonus[0].Clear();
        bonus[1].Clear();
        bonus[2].Clear();
        bonus[3].Clear();

        for (var j = 0; j < rows * cols; j++)
        {
            // With all false, clicked tiles draw no new bonus; the second loop puts their current
            // bonusId back into the matching list, so their colour stays.
            if (!all && stackList[j % cols].itemList[j / cols].clicked) continue;
            // Stage.PickupBonus gives a list index or -1, and -1 leaves the cell without a bonus.
            i = System.Convert.ToInt32(Stage.PickupBonus());
            if (i != -1) bonus[i].Add(j);
        }

        if (!all)
        {
            for (var j = 0; j < this.cols; j++)
            {
                for (var k = 0; k < this.rows; k++)
                {
                    if (stackList[j].itemList[k].clicked && stackList[j].itemList[k].bonusId >= 0)
                        bonus[stackList[j].itemList[k].bonusId].Add(k * cols + j);
                }
            }
        }
    }

    /// <summary>
    /// Moves a random cell that does not already carry this type into the given list, dropping it
    /// from its old list and forcing the tile to redraw.
    /// </summary>
    public virtual void    AddSingleBonus(int type)
    {
        var itemId = UnityEngine.Random.Range(0, rows);
        var stackId = UnityEngine.Random.Range(0, cols);
     
        // Draws again while the chosen tile already holds this type, so the count of cells with
        // that type always grows by one.
        while (stackList[stackId].itemList[itemId].bonusId == type)
        {
            itemId = UnityEngine.Random.Range(0, rows);
            stackId = UnityEngine.Random.Range(0, cols);
        }

        if (stackList[stackId].itemList[itemId].bonusId >= 0) bonus[stackList[stackId].itemList[itemId].bonusId].Remove(itemId * cols + stackId);
        bonus[type].Add(itemId * cols + stackId);
        stackList[stackId].itemList[itemId].ForceChange();
    }

    /// <summary>
    /// Uses the given cell unless it already carries the type; only then does it fall back to
    /// random cells, as the other overload does.
    /// </summary>
    public virtual void AddSingleBonus(int type, int stackId, int itemId)
    {
        while (stackList[stackId].itemList[itemId].bonusId == type)
        {
            itemId = UnityEngine.Random.Range(0, rows);
            stackId = UnityEngine.Random.Range(0, cols);
        }

        if (stackList[stackId].itemList[itemId].bonusId >= 0) bonus[stackList[stackId].itemList[itemId].bonusId].Remove(itemId * cols + stackId);
        bonus[type].Add(itemId * cols + stackId);
        stackList[stackId].itemList[itemId].ForceChange();
    }

    /// <summary>
    /// Draws a bonus for a single cell and appends it without removing the cell from any other
    /// list; the tutorial's fixed layout is left untouched.
    /// </summary>
    public virtual void CheckMissingBonus(int stackId, int itemId)
    {
        if (TutorialManager.activated && TutorialManager.IsFixedBonus()) return;

        var t = System.Convert.ToInt32(Stage.PickupBonus());
        if (t != -1) bonus[t].Add(itemId * cols + stackId);
    }

    /// <summary>
    /// Moves a cell's bonus up one row by subtracting cols from its code; with 6 columns, code 15
    /// (row 2, col 3) becomes 9 (row 1, col 3). Only the first matching entry changes.
    /// </summary>
    public virtual void    updateBonusCharacters(int stackId, int itemId)
    {
        var itemVal = itemId * cols + stackId;
        var found = false;

        for (var i = 0; i < 4; i++)
        {
            for (var j = 0; j < bonus[i].length; j++)
            {
                if (object.Equals(bonus[i][j], itemVal))
                {
                    var val = System.Convert.ToInt32(bonus[i][j]);
                    bonus[i][j] = val - cols;
                    found = true;
                    break;
                }
            }
            if (found) return;
        }
    }

    /// <summary>
    /// Drops the first bonus entry found for the cell. If the last word was accepted, the orb for
    /// that bonus is fired before the entry is removed.
    /// </summary>
    public virtual void    DeleteBonusCharacters(int stackId, int itemId)
    {
        var itemVal = itemId * cols + stackId;
        var found = false;

        for (var i = 0; i < 4; i++)
        {
            for (var j = 0; j < bonus[i].length; j++)
            {
                if (object.Equals(bonus[i][j], itemVal))
                {
                    // Clean sets lastResult before calling this, which is why bonuses fire only
                    // for accepted words.
                    if (this.lastResult) this.ExecuteBonus(stackList[stackId].itemList[itemId].transform.parent, i);

                    bonus[i].RemoveAt(j);
                    found = true;
                    break;
                }
            }
            if (found) return;
        }
    }


    public virtual void    ExecuteBonus(Transform item, int bonusId)
    {
        // While the word effect is available, no orb is spawned and the colour count is not
        // raised.
        if (Singleton<WordEffect>.Instance.IsAvailable()) return;

        // Counts each bonus tile used, whatever its type.
        hud.statColorCount += 1;

        Orb orb = null;
        switch (bonusId)
        {
            case 1:
                {
                    orb = (Orb)(Singleton<PrefabPool>.Instance.Instantiate("Orb").GetComponent(typeof(Orb)));
                    orb.transform.parent = item.parent;
                    // Index 1 sends a purple orb to the summon button.
                    orb.Init(item.transform.localPosition, hud.summonButton.localPosition, 0.8f, bonusId, new Color(116f / 255, 53f / 255, 237f / 255));
                } break;
            case 0:
                {
                    orb = (Orb)(Singleton<PrefabPool>.Instance.Instantiate("Orb").GetComponent(typeof(Orb)));
                    orb.transform.parent = item.parent;
                    // Index 0 sends a red orb to a fixed point left of centre.
                    orb.Init(item.transform.localPosition, new Vector2(Utils.GetFrameX(-0.22f), Utils.GetY(0.1f)), 0.5f, bonusId, new Color(216f / 255, 13f / 255, 13f / 255));
                } break;
            case 2:
                {
                    orb = (Orb)(Singleton<PrefabPool>.Instance.Instantiate("Orb").GetComponent(typeof(Orb)));
                    orb.transform.parent = item.parent;
                    orb.InitObject(item.transform.localPosition,
                        manager.chara.centerOfMass, 0.5f, bonusId, new Color(255f / 255, 187f / 255, 22f / 255), new Vector2(0, 0));
                    // Index 2 sends a gold orb to the character and raises its overkill by one.
                    manager.chara.overkill += 1;
                } break;
            case 3:
                {
                    // Index 3 heals only when multiple attacks are available. The first heal orb
                    // in flight puts one HEAL command at the front of the attack buffer, carrying
                    // characterCount, and later orbs only raise healOrbCount.
                    if (TutorialManager.MultipleAttackAvailable())
                    {
                        if (Singleton<Manager>.Instance.chara.healOrbCount == 0)
                            Singleton<Manager>.Instance.attackBuffer.Unshift(new AttackBufferCommand(BUFFER_COMMAND_TYPE.HEAL,
                                Singleton<Manager>.Instance.chara.transform, characterCount));
                        Singleton<Manager>.Instance.chara.healOrbCount += 1;
                        orb = (Orb)(Singleton<PrefabPool>.Instance.Instantiate("Orb").GetComponent(typeof(Orb)));
                        orb.transform.parent = item.parent;
                        orb.InitObject(item.transform.localPosition,
                             manager.chara.centerOfMass, 1, bonusId, new Color(88f / 255, 238f / 255, 53f / 255), new Vector2(0, 0));
                    }
                } break;
        }
    }

    /// <summary>
    /// Coroutine that ends a selection. The buffer is replaced by the dictionary's converted form
    /// before anything else, so every later step works on that form.
    /// </summary>
    public virtual System.Collections.IEnumerator Clean(bool result)
    {
        // Set first, because DeleteBonusCharacters and CheckSurrounding read it for every tile.
        lastResult = result;
        buffer = Dictionary.ConvertBuffer(buffer, result);

        wordNum = buffer.length;
        // Hit or miss, the selection is over: a miss lets its tiles go at once.
        if (!result)
        {
            this.ConvertChars(); Reset(); yield break;
        }

        foreach (GridContent __c in buffer)
        {
            // Each tile of the word gives its colour's orb, leaves the statistics with its letter
            // and takes a new one.
            var stack = __c.stack;
            var item = __c.item;

            // Order matters here: the bonus is fired and removed, and the statistics entry is
            // removed using the letter stored in the buffer. Only then does the tile take its new
            // item, after which CheckSurrounding reads content to record the tile as a chain
            // candidate.
            DeleteBonusCharacters(stack, item);
            RemoveFromStats(__c);
            stackList[stack].itemList[item].ForceItem();
            CheckSurrounding(stack, item);
            // The 0.01 s wait spreads the replacements over frames, one tile per step.
            yield return new WaitForSeconds(0.01f);
        }
        // Reset empties drawBuffer before any chain word is found, so UpdateDrawBuffer shows only
        // that word.
        Reset();
        // With the chain on, words that the new letters make with their neighbours go on by
        // themselves.
        PurgeSurrounding();
    }

    /// <summary>
    /// Linear search of that letter's list; only the first entry with the same column and row is
    /// removed, and a missing entry changes nothing. The loop stops right after removing, so the
    /// list is never enumerated once changed.
    /// </summary>
    public virtual void RemoveFromStats(GridContent c)
    {
        var pos = 0;

        GridContent src;
        foreach (GridContent __c in statistics[c.val - Hiragana.HIRAGANA_START])
        {
            src = (GridContent)__c;
            if (src.stack == c.stack && src.item == c.item)
            {
                statistics[c.val - Hiragana.HIRAGANA_START].RemoveAt(pos);
                break;
            }
            pos++;
        }
    }

    /// <summary>
    /// Moves the first matching entry of a letter's list up one row by decrementing its item, in
    /// step with updateBonusCharacters.
    /// </summary>
    public virtual void UpdateStatistics(int val, int stack, int item)
    {
        var pos = 0;

        GridContent src;
        foreach (GridContent __c in statistics[val - Hiragana.HIRAGANA_START])
        {
            src = (GridContent)__c;
            if (src.stack == stack && src.item == item)
            {
                src.item = src.item - 1;
                break;
            }
            pos++;
        }

    }

    /// <summary>
    /// Returns the first entry of the pending word whose stack is -1, or the boxed value false when
    /// none is left. The same entry comes back on the next call unless its stack is changed.
    /// </summary>
    public virtual System.Object FindAdditionnalChar()
    {
        if (word_pending == null) 
        {
            var test = Dictionary.PickupWord(false);
            word_pending = test;
        }
        var count = 0;
        foreach (GridContent c in word_pending)
        {
            if (c.stack == -1)
            {
                // When the entry returned is the word's last, the pending word is dropped, so the
                // following call picks a new one.
                if (count == word_pending.Length - 1) word_pending = null;
                return c;
            }
            count++;
        }
        return false;
    }

    public virtual void ResetTwinkle()
    {
        // Seconds until the next twinkle, drawn between 2.5 and 5.
        twinkle_timer = UnityEngine.Random.Range(2.5f, 5);
    }

    public virtual void SetHint(Array word)
    {
        hint_word = word;
        // A hint shortens the wait to one second.
        twinkle_timer = 1;
    }

    /// <summary>
    /// Points each letter of the word at the first cell listed for it, writing the column and row
    /// into the given entries. It returns null if any letter is out of range or absent from the
    /// board. A repeated letter gets the same cell each time.
    /// </summary>
    public virtual Array CheckHint(Array word)
    {
        Array chars = new Array();
        var val = 0;
        GridContent src = null;
        foreach (GridContent __c in word)
        {
            var c = (GridContent)__c;
            val = c.val - Hiragana.HIRAGANA_START;
            if (val < 0 || val >= this.statistics.Length)
            {
                Debug.LogWarning("Cannot check hint for char " + val);
                return null;
            }
            if (this.statistics[val].length == 0) return null;
            src = (GridContent)this.statistics[val][0];
            c.stack = src.stack;
            c.item = src.item;
            chars.Add(c);
        }
        return chars;
    }

    /// <summary>
    /// Wraps the character in a [RRGGBB]…[-] colour tag by bonus type. Any other value, such as the
    /// -1 that ToString passes, gives the bare character.
    /// </summary>
    public virtual string FormatChar(int val, BONUS_TYPE bonus)
    {
        string s = null;
        switch (bonus)
        {
            case BONUS_TYPE.BONUS_SUMMON:
                s = "[7232ED]" + System.Convert.ToChar(val) + "[-]";
                break;
            case BONUS_TYPE.BONUS_ATTACK_UP:
                s = "[DB0D0D]" + System.Convert.ToChar(val) + "[-]";
                break;
            case BONUS_TYPE.BONUS_HEAL:
                s = "[FFBB16]" + System.Convert.ToChar(val) + "[-]";
                break;
            case BONUS_TYPE.BONUS_DOUBLE:
                s = "[12AA0E]" + System.Convert.ToChar(val) + "[-]";
                break;
            default:
                s = (System.Convert.ToChar(val)).ToString();
                break;
        }

        return s;
    }

    /// <summary>
    /// Equal lengths and element-by-element object.Equals; two empty arrays compare equal.
    /// </summary>
    public virtual bool CompareArray(Array Array1, Array Array2)
    {
        if (Array1.length != Array2.length) return (false);

        for (var i = 0; i < Array2.length; i++)
            if (!object.Equals(Array1[i], Array2[i]))
                return (false);
        return (true);
    }

    /// <summary>
    /// Writes the word into every row, starting at a column chosen by its length. Length 2 starts
    /// at column 2, lengths 3 and 4 start at 1, and lengths 5 and 6 start at 0, so "abc" lands in
    /// columns 1 to 3. Even rows use row and odd rows use col, which are equal in every case. The
    /// stacks then redraw, while statistics and bonus lists keep their earlier values.
    /// </summary>
    public virtual void    Kotodama(string word)
    {
        var i = 0;
        var wordLength = word.Length;
        var row = 0;
        var col = 0;

        switch (wordLength)
        {
            case 2:
                row = 2;
                col = 2;
                break;
            case 3:
                row = 1;
                col = 1;
                break;
            case 4:
                row = 1;
                col = 1;
                break;
            case 5:
                row = 0;
                col = 0;
                break;
            case 6:
                row = 0;
                col = 0;
                break;
        }

        for (var current = 0; current < wordLength; current++)
        {
            for (i = 0; i < rows; i++)
            {
                // Any other length leaves both offsets at 0.
                content[((i % 2) != 0 ? col : row) + current, i] = System.Convert.ToInt32(word[current]);
            }

        }

        foreach (GridStack stack in stackList)
            stack.UpdateChange(false);
    }

    /// <summary>
    /// Gives new letters to every tile except clicked ones; the stacks then animate the change with
    /// a false flag.
    /// </summary>
    public virtual void    Shuffle()
    {
        CreateGrid(false);

        SetChangeEndColRow(cols - 1, 0);

        foreach (GridStack stack in stackList) stack.UpdateChange(false);

    }


    /// <summary>
    /// A duration of 0 snaps the background to its hidden height; otherwise Update eases it there
    /// over that time.
    /// </summary>
    public virtual void Hide(float duration)
    {
        foreach (GridStack stack in stackList) stack.Hide(duration);

        if (duration == 0)
            bg.localScale = new Vector3(bg.localScale.x, slidePos, bg.localScale.z);
        else
        {
            slideDir = true;
            slideTimer = duration;
            slideTimerMax = duration;
        }

    }
    /// <summary>
    /// Mirrors Hide, easing or snapping the background to its shown height.
    /// </summary>
    public virtual void Show(float duration)
    {
        foreach (GridStack stack in stackList) stack.Show(duration);

        if (duration == 0)
            bg.localScale = new Vector3(bg.localScale.x, bgY, bg.localScale.z);
        else
        {
            slideDir = false;
            slideTimer = duration;
            slideTimerMax = duration;
        }
    }

    public virtual void    SetChangeEndColRow(int col, int row)
    {
        changeEndCol = col;
        changeEndRow = row;
    }

    public virtual void CheckSurrounding(int stack, int item)
    {
        // A tile becomes a candidate only when the chain is on, the last word was accepted and the
        // wave is not over. Otherwise all pending candidates are dropped.
        if (chainActivated && this.lastResult && !this.manager.wave.IsOver())
        {
            var t = new GridContent(content[stack, item], stack, item);
            chainCandidate.Add(t);
        }
        else chainCandidate.Clear();

    }

    /// <summary>
    /// Clears all candidates when the wave is about to end or multiple attacks are off. Every path
    /// through CheckSurrounding() either stops early or empties chainCandidate, so the loop makes
    /// at most one pass.
    /// </summary>
    public virtual void PurgeSurrounding()
    {
        if (manager.wave.IsAboutToEnd() || !TutorialManager.MultipleAttackAvailable())
            chainCandidate.Clear();
        else
        {
            var t = true;
            while(chainCandidate.length > 0 && t != false)
                t = this.CheckSurrounding();
            chainCandidate.Clear();
        } 
    }

    /// <summary>
    /// Tests the oldest candidate as the first letter of a word running right, then left, then down
    /// and then up. A direction is tried only if the earlier ones failed, as allowed by
    /// chainRightOnly and chainVersion2. It returns false when the wave is ending or a word was
    /// found, and true after a miss, which also turns the chain off.
    /// </summary>
    public virtual bool CheckSurrounding()
    {
        if (manager.wave.IsOver() || manager.wave.IsAboutToEnd()) return false;
        GridContent c1 = (GridContent)chainCandidate.Shift();

        var stackId = c1.stack;
        var itemId = c1.item;
        // The letter is read again from content, because the tile may have changed since it was
        // recorded.
        c1.val = content[stackId, itemId];
        var word = new Array();
        var tmp_buffer = new Array();
        var res_buffer = new Array();


        var x = stackId;
        var y = itemId;
        var goOn = true;

        var foundCount = 0;


        // The candidate is always the word's first letter, so every word tried has at least two
        // tiles.
        word.Add(c1);
        // right
        while (goOn)
        {
            x += 1;
            if (x < cols)
            {
                var c = new GridContent(content[x, y], x, y);
                word.Add(c);
                // Each scan extends the word one cell at a time and keeps the longest accepted run
                // with its converted form. E.g. from column 2 of 6, the runs 2–3, 2–4 and 2–5 are
                // asked; if only 2–4 passes, three tiles are kept.
                if (Dictionary.Request(word,false))
                {
                    tmp_buffer = new Array(word);
                    res_buffer = new Array(Dictionary.converted);
                }
            }
            else goOn = false;
        }
        foundCount = tmp_buffer.length;

        // A run long enough becomes the selection: the HUD gets the converted word, buffer and
        // drawBuffer are refilled, each tile is lit in order with the last one flagged, and the
        // remaining candidates are dropped.
        if (foundCount >= chainMinimum)
        {
            Singleton<HudManager>.Instance.lastConverted = res_buffer;
            buffer = new Array(tmp_buffer);
            UpdateDrawBuffer();

            GridContent target = null;
            var count = 0;
            while (tmp_buffer.length > 0)
            {
                target = (GridContent)tmp_buffer.Shift();
                var t = stackList[target.stack].itemList[target.item]; 
                t.RedOn(count++, tmp_buffer.length ==0);
            }
            chainCandidate.Clear();


            chainCounter += count;
        }
        else if (!chainRightOnly)
        {
            // left
            goOn = true;
            // The left scan reads from the candidate leftward, so the letters run right to left on
            // the board.
            word.Clear();
            tmp_buffer.Clear();
            x = stackId;
            y = itemId;
            word.Add(c1);

            while (goOn)
            {
                x -= 1;
                if (x >= 0)
                {
                    var c = new GridContent(content[x, y], x, y);
                    word.Add(c);

                    if (Dictionary.Request(word,false))
                    {
                        tmp_buffer = new Array(word);
                        res_buffer = new Array(Dictionary.converted);
                    }
                }
                else goOn = false;
            }
            foundCount = tmp_buffer.length;
            if (foundCount >= chainMinimum)
            {
                Singleton<HudManager>.Instance.lastConverted = res_buffer;
                buffer = new Array(tmp_buffer);
                UpdateDrawBuffer();

                GridContent target = null;
                var count = 0;
                while (tmp_buffer.length > 0)
                {
                    target = (GridContent)tmp_buffer.Shift();
                    var t = stackList[target.stack].itemList[target.item];
                    t.RedOn(count++, tmp_buffer.length == 0);
                }

                chainCandidate.Clear();

                chainCounter += count;
            }
            else if (chainVersion2)
            {
                // down
                goOn = true;
                // The down scan moves to higher row indexes from the candidate.
                word.Clear();
                tmp_buffer.Clear();
                x = stackId;
                y = itemId;
                word.Add(c1);

                while (goOn)
                {
                    y += 1;
                    if (y < rows)
                    {
                        var c = new GridContent(content[x, y], x, y);
                        word.Add(c);

                        if (Dictionary.Request(word,false))
                        {
                            tmp_buffer = new Array(word);
                            res_buffer = new Array(Dictionary.converted);
                        }
                    }
                    else goOn = false;
                }
                foundCount = tmp_buffer.length;
                if (foundCount >= chainMinimum)
                {
                    Singleton<HudManager>.Instance.lastConverted = res_buffer;
                    buffer = new Array(tmp_buffer);
                    UpdateDrawBuffer();

                    GridContent target = null;
                    var count = 0;
                    while (tmp_buffer.length > 0)
                    {
                        target = (GridContent)tmp_buffer.Shift();
                        var t = stackList[target.stack].itemList[target.item];
                        t.RedOn(count++, tmp_buffer.length == 0);
                    }

                    chainCandidate.Clear();
                    chainCounter += count;
                } 
                else
                {
                    // up
                    goOn = true;
                    // The up scan clears word but not tmp_buffer, so a shorter leftover from the
                    // down scan can still be counted here.
                    word.Clear();
                    word.Add(c1);
                    x = stackId;
                    y = itemId;
                    while (goOn)
                    {
                        y -= 1;
                        if (y >= 0)
                        {
                            var c = new GridContent(content[x, y], x, y);
                            word.Add(c);

                            if (Dictionary.Request(word,false))
                            {
                                tmp_buffer = new Array(word);
                                res_buffer = new Array(Dictionary.converted);
                            }
                        }
                        else goOn = false;
                    }
                    foundCount = tmp_buffer.length;
                    if (foundCount >= chainMinimum)
                    {
                        Singleton<HudManager>.Instance.lastConverted = res_buffer;
                        buffer = new Array(tmp_buffer);
                        UpdateDrawBuffer();

                        GridContent target = null;
                        var count = 0;
                        while (tmp_buffer.length > 0)
                        {
                            target = (GridContent)tmp_buffer.Shift();
                            var t = stackList[target.stack].itemList[target.item];
                            t.RedOn(count++, tmp_buffer.length == 0);
                        }

                        chainCandidate.Clear();
                        chainCounter += count;
                    }
                    else chainCounter = 0;
                }
            }
            else chainCounter = 0;
        }

        // A miss turns the chain off, which also empties chainCandidate.
        if (foundCount < chainMinimum)
        {
            this.ActivateChain(false);
            return (true);
        }
        else
            return (false);
    }

    /// <summary>
    /// Appends one coloured string per buffer entry without clearing drawBuffer first, so the
    /// caller must empty it beforehand.
    /// </summary>
    public virtual void    UpdateDrawBuffer()
    {
        foreach (GridContent c in buffer)
            drawBuffer.Add(this.FormatChar(c.val, (BONUS_TYPE)this.GetBonus(c.stack, c.item)));

        hud.drawWord.UpdateDisplay(drawBuffer);
    }

    /// <summary>
    /// Locks or unlocks every stack. Then, for each letter in filter that is on the board, only the
    /// first cell holding it is unlocked, so a repeated letter frees a single cell.
    /// </summary>
    public virtual void    Lock(bool on, Array filter)
    {
        foreach (GridStack stack in stackList) stack.Lock(on);        

        if (filter != null)
        {
            GridContent src, miss;
            foreach (GridContent __c in filter)
            {
                src = (GridContent)__c;
                if (statistics[src.val - Hiragana.HIRAGANA_START].length > 0)
                {
                    miss = (GridContent)statistics[src.val - Hiragana.HIRAGANA_START][0];
                    stackList[miss.stack].itemList[miss.item].Lock(false);
                }
            }
        }
    }
    /// <summary>
    /// Same pattern as Lock, applied to darkening.
    /// </summary>
    public virtual void Darken(bool on, Array filter)
    {
        foreach (GridStack stack in stackList) stack.Darken(on);

        if (filter != null)
        {
            GridContent src, miss;
            foreach (GridContent __c in filter)
            {
                src = (GridContent)__c;
                if (statistics[src.val - Hiragana.HIRAGANA_START].length > 0)
                {
                    miss = (GridContent)statistics[src.val - Hiragana.HIRAGANA_START][0];
                    stackList[miss.stack].itemList[miss.item].Darken(false);
                }
            }
        }

    }

    /// <summary>
    /// Clears paralysis everywhere, then draws random cells until four calls to Paralysis(true)
    /// have returned true.
    /// </summary>
    public virtual void Paralysis()
    {
        foreach (GridStack stack in stackList)
        {
            stack.Paralysis(false);
        }
        var i = 0;
        while (i < 4)
        {
            var stackId = UnityEngine.Random.Range(0, cols);
            var itemId = UnityEngine.Random.Range(0, rows);
            if (stackList[stackId].itemList[itemId].Paralysis(true)) i++;
        }
    }

    /// <summary>
    /// The selection as bare characters, without colour tags.
    /// </summary>
    public virtual string GetBufferString()
    {
        var word = "";
        foreach (GridContent c in buffer)
            word += System.Convert.ToChar(c.val);
        return word;
    }

    /// <summary>
    /// Made only once, with its height at the top of the background (-Screen.height / 2 + bgY).
    /// </summary>
    public virtual void Freeze()
    {
        if (iceBarrier == null)
            iceBarrier = Singleton<PrefabPool>.Instance.AddTo("IceBarrier", hud.hudParent, new Vector2(0, -Screen.height / 2 + bgY));
    }

    public virtual void UnFreeze()
    {
        // Unity's == reports a destroyed object as null, so a later Freeze can create a new
        // barrier.
        if (iceBarrier != null) UnityEngine.Object.Destroy(iceBarrier.gameObject);
    }

    /// <summary>
    /// Turning it on builds the curtain once, sizes both halves and tweens them inward from outside
    /// the edge columns, then locks the first and last columns. Turning it off destroys the curtain
    /// and unlocks both columns.
    /// </summary>
    public virtual void Atrophy(bool on)
    {
        if (on)
        {
            if (atrophyBarrier == null)
            {
                atrophyBarrier = Singleton<PrefabPool>.Instance.AddTo("AtrophyCurtain", hud.hudParent, Vector2.one, new Vector2(0, -Screen.height / 2 + Utils.BOTTOM_BAR_HEIGHT));

                var left = (TweenPosition)atrophyBarrier.FindChild("Left").GetComponent(typeof(TweenPosition));
                var right = (TweenPosition)atrophyBarrier.FindChild("Right").GetComponent(typeof(TweenPosition));

                left.transform.localScale = new Vector3(itemSize * rows, left.transform.localScale.y, left.transform.localScale.z);
                right.transform.localScale = new Vector3(itemSize * rows, right.transform.localScale.y, right.transform.localScale.z);

                left.transform.localScale = new Vector3(left.transform.localScale.x, itemSize * 2, left.transform.localScale.z);
                right.transform.localScale = new Vector3(right.transform.localScale.x, itemSize * 2, right.transform.localScale.z);

                // Each half starts a quarter frame outside its edge column and ends half a cell
                // inside it.
                left.from.x = stackList[0].x - Utils.GetFrameX(0.25f);
                right.from.x = stackList[cols - 1].x + Utils.GetFrameX(0.25f);

                left.to.x = stackList[0].x + itemSize * 0.5f;
                right.to.x = stackList[cols - 1].x - itemSize * 0.5f;

                left.enabled = true;
                right.enabled = true;

                stackList[0].Lock(true);
                stackList[cols - 1].Lock(true);
            }
        }
        else
        {
            if (atrophyBarrier != null) UnityEngine.Object.Destroy(atrophyBarrier.gameObject);
            stackList[0].Lock(false);
            stackList[cols - 1].Lock(false);
        }
    }

    /// <summary>
    /// On picks four paralysed tiles afresh; off clears paralysis on every stack.
    /// </summary>
    public virtual void Paralize(bool on)
    {
        paralized = on;
        if (on) Paralysis();
        else foreach (GridStack stack in stackList)
                stack.Paralysis(false);
    }

    public virtual void ActivateChain(bool on)
    {
        chainActivated = on;
        if (!chainActivated)
            chainCandidate.Clear();
    }

    /// <summary>
    /// Highest number of picked tiles sharing one letter; e.g. A B A C A gives 3, and an empty
    /// selection gives 0. Each tile is compared with every other, so the cost grows with the square
    /// of the length.
    /// </summary>
    public virtual int sameCharacterCount()
    {
        var first = 0;
        int result = 0;
        int same = 1;
        int index = 0;

        foreach (GridContent i in buffer)
        {
            same = 1;
            first = i.val;

            for (var j = 0; j < buffer.length; j++)
            {
                if (j != index && (buffer[j] as GridContent).val == first)
                    same++;
            }
            if(same > result)
                result = same;
            index++;
        }
        return (result);
    }

    public virtual void    ConvertChars()
    {
    }

    /// <summary>
    /// Clears only the last picked tile on its stack; buffer itself is not changed here.
    /// </summary>
    public virtual void    ClearLast()
    {
        if (buffer.length > 0)
        {
            var lastChar = (GridContent)buffer[buffer.length - 1];
            stackList[lastChar.stack].itemList[lastChar.item].Clear();
        }
    }

    /// <summary>
    /// Bare characters of the selection; -1 matches no bonus case in FormatChar.
    /// </summary>
    public override string ToString()
    {
        var word = "";

        foreach (GridContent c in buffer)
            word += FormatChar(c.val, unchecked((BONUS_TYPE)(-1)));



        return (word);
    }
}
