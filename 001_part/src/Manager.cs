using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Central game controller, reached elsewhere as Singleton&lt;Manager&gt;.Instance (this class also
/// calls itself that way). Update drives a state machine over GAME_STATE, with STATE_PHASE marking
/// whether a state's one-time INIT work has run. Damage, attack queuing and input sampling are all
/// funnelled through here.
/// </summary>
[Serializable]
public class Manager : Singleton<Manager>
{
    public GameObject summon;
    public HudManager hud;
    public SoundManager sound;
    public PrefabPool prefab;
    public CharaController chara;
    public SpiritController spirit;
    public SpiritController friendSpirit;
    public EnemyController enemy;
    public WaveController wave;
    public Transform bg;
    public Transform shadowSource;
    public Parallax parallax;
    public kh shaker;
    public SkillsData skillData;
    /// <summary>
    /// state is what Update's switch acts on this frame; next_state and phase hold a requested
    /// change until the next Update applies it.
    /// </summary>
    public GAME_STATE state = GAME_STATE.BOOT;
    private GAME_STATE next_state = GAME_STATE.BOOT;
    /// <summary>
    /// Each state runs its INIT block once and then sits in WAIT. ENTER means SetState asked for a
    /// change that the top of the next Update has not applied yet.
    /// </summary>
    private STATE_PHASE phase = STATE_PHASE.INIT;
    public int lastEnemyDamage = 0;
    public int lastPlayerDamage = 0;
    public int characterType = 1;
    public int enemyType = 0;
    public Vector2 trigger;
    public Vector2 drag;
    public float dragBuffer = 0;
    public Vector2 release;
    public INPUT_STATE inputState;
    private bool locked = true;
    /// <summary>
    /// Set once a move passes Utils.DRAG_MARGIN. The release that ends a drag is then swallowed
    /// instead of being reported as UP.
    /// </summary>
    private bool dragging = false;
    public float feverScoreModifier = 1;
    public float feverMoneyModifier = 1;
    /// <summary>
    /// Static, so it is shared by every instance; EndFever puts it back to 1.
    /// </summary>
    [NonSerialized]
    public static float feverModifier = 1;
    /// <summary>
    /// Counted down only in the GAME state's WAIT phase, and only while above 0. Dropping below 0
    /// calls EndFever.
    /// </summary>
    private float feverTimer = 0;
    private float feverTimerMax = Settings.feverTime;
    /// <summary>
    /// Guards EndFever, which does nothing while this is false.
    /// </summary>
    private bool fever = false;
    /// <summary>
    /// Set by a player EnemyDamage and consumed by PerformAttack, which then starts chara.Attack
    /// once.
    /// </summary>
    private bool attackWaiting = false;
    public bool attacking = false;
    public bool started = false;
    public Transform gameRoot;
    public bool inputLocked = false;
    public bool useSavedSessions = true;
    public float pinch;
    public float pinchDistance;
    public float lastPinchDistance;
    public ATTRIBUTE_TYPE forceAttribute = ATTRIBUTE_TYPE.NONE;
    /// <summary>
    /// Queue of AttackBufferCommand. DelayAttack pushes onto it, CheckAttackBuffer sorts it and
    /// shifts the first entry off, and losing, winning and Reset clear it.
    /// </summary>
    public UnityScript.Lang.Array attackBuffer;
    /// <summary>
    /// Gate for dispatching queued attacks. CheckAttackBuffer closes it and SetAttackAvailable
    /// reopens it.
    /// </summary>
    public bool attackAvailable = true;
    public bool debugAttackBuffer = false;
    /// <summary>
    /// Typed copy of attackBuffer, refreshed every frame only while debugAttackBuffer is on.
    /// </summary>
    public AttackBufferCommand[] attackBufferStatus;
    public bool debugDamage = false;
    public int debugGacha = 0;
    public bool lockUntilNextWave = false;
    private bool paused = false;
    private float savedFPS;

	public virtual void Start() {
        PlayerPrefs.DeleteKey("PHPSESSID");
		// Created before any state can push, clear or sort the buffer.
		attackBuffer = new UnityScript.Lang.Array();
        hud = Singleton<HudManager>.Instance;
        sound = Singleton<SoundManager>.Instance;
        prefab = Singleton<PrefabPool>.Instance;
        Singleton<LoadingManager>.Instance.Init();
        StateRecorder.Init(useSavedSessions);
        // The scene must contain an active object named GameRoot, because .transform is read
        // straight off the Find result. Backgrounds, characters, spirits and confetti are all
        // parented under it.
        gameRoot = GameObject.Find("GameRoot").transform;
        float max = -1.1f;
        // Transform.position returns a copy of the struct, so the y change only takes effect once
        // it is assigned back; x and z are kept.
        Vector3 cameraPosition = Camera.main.transform.position;
        cameraPosition.y = max;
        Camera.main.transform.position = cameraPosition;
        Singleton<LoadingManager>.Instance.Load(LOADING_TYPE.GLOBAL);
    }

    

	public virtual void Update()
	{
        if (debugAttackBuffer) attackBufferStatus = (AttackBufferCommand[]) attackBuffer.ToBuiltin(typeof(AttackBufferCommand));
        // Input is sampled before the state logic, so inputState describes the current frame for
        // anything the states trigger.
        CheckInputs();
        Colorizer.UpdateAll();
        // Applies a change requested by SetState. Example: SetState(GAME) during frame N sets
        // phase to ENTER, so any INIT or WAIT checks that follow in frame N fail. Frame N+1 swaps
        // in GAME with phase INIT, and its INIT block runs in that frame.
        if (phase == STATE_PHASE.ENTER)
        {
            state = next_state;
            phase = STATE_PHASE.INIT;
        }
        switch (state)
        {
            
        // Nothing in this case leaves BOOT; it waits in WAIT until SetState is called.
        case GAME_STATE.BOOT:
            if (phase == STATE_PHASE.INIT)
            {
                phase = STATE_PHASE.WAIT;
            }
            break;
        
        case GAME_STATE.TITLE:
            // Unlocks input on entry and then dispatches queued attacks every frame while waiting.
            if (phase == STATE_PHASE.INIT)
            {
                locked = false;
                phase = STATE_PHASE.WAIT;
            }
            if (phase == STATE_PHASE.WAIT)
            {
                CheckAttackBuffer();
            }
            break;
        case GAME_STATE.WALK:
            if (phase == STATE_PHASE.INIT)
            {
                phase = STATE_PHASE.WAIT;
            }
            break;
        
        case GAME_STATE.QUEST_SELECT:
            // Entering quest selection clears earned experience, idles all three actors, records
            // the session and scrolls the parallax 50 units slightly faster than the walk speed.
            if (phase == STATE_PHASE.INIT)
            {
                Parameters.expAmount = 0;
                chara.GoToIdle();
                spirit.GoToIdle();
                friendSpirit.GoToIdle();
                StateRecorder.Record();
                parallax.MoveDistance(50, Utils.WALK_PHASE_SPEED + 0.4f);
                phase = STATE_PHASE.WAIT;
            }
            break;
        
        case GAME_STATE.GAME:
            if (phase == STATE_PHASE.INIT)
            {
                TutorialManager.Trigger(TUTO_TRIGGER.GAME_ENTER_WAIT);
                phase = STATE_PHASE.WAIT;
            }
            // Queued attacks are dispatched and the fever countdown advances only while the game
            // is waiting, not on the entry frame.
            if (phase == STATE_PHASE.WAIT)
            {
                CheckAttackBuffer();
                if (feverTimer > 0)
                {
                    feverTimer -= Time.deltaTime;
                    if (feverTimer < 0) EndFever();
                }
            }
            break;
        
        case GAME_STATE.GAME_OVER:
            if (phase == STATE_PHASE.INIT)
            {
                phase = STATE_PHASE.WAIT;
                // Runs the player's attack with divide 1 (the two-argument form passes playerAttack
                // true), once on entering GAME_OVER.
                EnemyDamage(1, enemy);
            }
            if (phase == STATE_PHASE.WAIT)
            {
                CheckAttackBuffer();
            }
            break;
        
        case GAME_STATE.BATTLE_LOSE:
            // Losing stops the timer, ends any fever and drops queued attacks. If NetManager flag
            // 3 is set, AutoContinue runs and the state stays BATTLE_LOSE. Otherwise the lose
            // result is shown and TITLE is requested.
            if(phase == STATE_PHASE.INIT)
            {
                phase = STATE_PHASE.WAIT;
                started = false;
                Singleton<TimeManager>.Instance.StopTimer();
                EndFever();
                attackBuffer.Clear();
                
                if(Singleton<NetManager>.Instance.CheckFlag(3))
                    StartCoroutine(AutoContinue());
                else{
                    hud.SetState(HUD_STATE.RESULT_LOSE);
                    SetState(GAME_STATE.TITLE);
                }
            }
            break;
        
        case GAME_STATE.BATTLE_WIN:
            // These returns leave Update entirely. Because phase is still INIT, the win handling
            // runs on the first frame in which the tutorial hold and the spirit summon have both
            // cleared.
            if (TutorialManager.activated && TutorialManager.hold) return;
            if (spirit.summonExec) return;
            if (phase == STATE_PHASE.INIT)
            {
                attackBuffer.Clear();
                // GetNextWave returning false means no waves are left, so the stage is cleared.
                if (!wave.GetNextWave(false))
                {
                    started = false;
                    float value = Settings.timeBonus();
                    // Experience comes from the stage unless EnemyController.lockExperience is
                    // set, in which case the QUEST_SELECT reset of 0 stands.
                    if (!EnemyController.lockExperience) Parameters.expAmount = Stage.current.exp;
                    Parameters.SetDelayedScore(value, 0.3f );
                    // The stage id, score, experience and money are queued in that order for the
                    // STAGE_CLEAR connection started on the next line.
                    Singleton<NetManager>.Instance.input.Add(Stage.current.id);
                    Singleton<NetManager>.Instance.input.Add(Parameters.scoreAmount);
                    Singleton<NetManager>.Instance.input.Add(Parameters.expAmount);
                    Singleton<NetManager>.Instance.input.Add(Parameters.moneyAmount);
                    StartCoroutine(hud.RequestConnection(CONNECTION_TYPE.STAGE_CLEAR, HUD_STATE.ANIME_CLOSE, LOADING_TYPE.NONE));
                    EndFever();
                    SetState(GAME_STATE.TITLE);
                }
                else
                {
                    // More waves remain: the background scrolls 150 units while the actors walk,
                    // each switching back to idle after Utils.WALK_PHASE_SPEED. NEXT_WAVE then
                    // spawns the enemies.
                    parallax.MoveDistance(150, Utils.WALK_PHASE_SPEED);
                    chara.anim.SetBool("walk", true);
                    chara.PlayDelayedAnim("idle", Utils.WALK_PHASE_SPEED);
                    spirit.anim.SetBool("walk", true);
                    spirit.PlayDelayedAnim("idle", Utils.WALK_PHASE_SPEED);
                    friendSpirit.anim.SetBool("walk", true);
                    friendSpirit.PlayDelayedAnim("idle", Utils.WALK_PHASE_SPEED);
                    phase = STATE_PHASE.WAIT;
                    SetState(GAME_STATE.NEXT_WAVE);
                }
            }
            break;
        
        case GAME_STATE.NEXT_WAVE:
            if(phase == STATE_PHASE.INIT)
            {
                phase = STATE_PHASE.WAIT;
                // The enemy counter only goes up when Stage.currentQuest is -1.
                if (Stage.currentQuest == -1) Parameters.enemyCount++;
                wave.SpawnEnemies();
                // GAME is requested before the count is shown, but it only takes effect on the
                // next frame.
                SetState(GAME_STATE.GAME);
                hud.ShowEnemyCount();
            }
            break;
        
        default:
            // Any state without a case logs this on every frame it remains current.
            Debug.LogWarning("Unhandled game phase");
            break;
        }
	}
    
    /// <summary>
    /// Applies an enemy hit to the player and plays the reaction. dmg is truncated to an int before
    /// use.
    /// </summary>
    public virtual void ReceiveAttack(float dmg, bool freeze)
    {
        lastEnemyDamage = (int)dmg;
        if (dmg > 0)
        {
            if (!TutorialManager.activated)
                Parameters.SetHp(lastEnemyDamage);
            else if (TutorialManager.FixedEnemyDamage() > -1)
            {
                lastEnemyDamage = (int)(Parameters.hpAmount * TutorialManager.FixedEnemyDamage());
                Parameters.SetHp(lastEnemyDamage);
            }


            if (freeze)
            {
                shaker.DelayedShake(0.2f, 0.5f, true, 0.05f);
                Singleton<TimeManager>.Instance.DelayedFreeze(0.2f, 0.05f);
            }
        }
        // Once the state is BATTLE_LOSE, further hits play no reaction. The death and damage
        // reactions below also run when dmg is 0, provided the battle has started.
        if(state != GAME_STATE.BATTLE_LOSE){
            if (Parameters.hpAmount <= 0 && started)
            {
                chara.PlayVoice(8);
                chara.PlayAnim("death");
                SetState(GAME_STATE.BATTLE_LOSE);
            }
            else if (started)
            {
                chara.PlayVoice(6);
                chara.PlayAnim("damage");
                chara.CheckCounterAttack();
            }
        }
    }

    /// <summary>
    /// Starts the character's pending attack, unless a word effect is available. In that case the
    /// HUD timer stops and the word effect loads instead, and attackWaiting stays set.
    /// </summary>
    public virtual void PerformAttack(){
        if(Singleton<WordEffect>.Instance.IsAvailable()){
            hud.timer.StopTimer();
            // The word's big letters wait while its effects load, then fly to the character.
            hud.AddBigWord();
            StartCoroutine(Singleton<WordEffect>.Instance.Load());
        }
        else{
            if(attackWaiting) chara.Attack();
            attackWaiting = false;
        }

    }
    /// <summary>
    /// Only queues the change; Update applies it next frame. If it is called twice before then, the
    /// last call wins.
    /// </summary>
    public virtual void SetState(GAME_STATE nextState)
    {
        next_state = nextState;
        phase = STATE_PHASE.ENTER;
    }

    /// <summary>
    /// Base damage is the product of the character's attack and its three modifiers. That is scaled
    /// by Settings.charModifier for the number of characters, by the combo multiplier (only when
    /// the combo is above 0) and by the attribute matchup. The enemy's defense times its skill
    /// defense modifier is then subtracted and the result rounded. It goes through
    /// GetDamageIncreaser and is floored at 1. Example before the increaser: attack 100, all
    /// modifiers 1, charModifier 1.5, defense 40 gives 150 - 40 = 110.
    /// </summary>
    public virtual float CalculatePlayerDamage(EnemyController e, int charCount)
    {
        if (debugDamage){
            Debug.Log("//---------------DUMP PLAYER-----------------//");
            Debug.Log("Player attack : " + chara.attack);
            Debug.Log("Enemy defense : " + e.defense);
        }
        // A non-zero forceAttribute overrides the character's own attribute for both the matchup
        // and GetDamageIncreaser.
        ATTRIBUTE_TYPE attr = forceAttribute != 0 ? forceAttribute : chara.attribute;
        float result = chara.attack * chara.attackModifier * chara.skillAttackModifier * chara.beastModifier;
        if(debugDamage) Debug.Log("Character modifier : " + Settings.charModifier(charCount));
        result *= Settings.charModifier(charCount);
        if(hud.comboCount > 0){
            result *= Singleton<NetManager>.Instance.db.GetComboMultiplier(hud.comboCount);
            if (debugDamage) Debug.Log("Combo modifier : " + Singleton<NetManager>.Instance.db.GetComboMultiplier(hud.comboCount));
        }

        result *= Settings.attributeModifier(attr, e.attribute);

        // Unity's Mathf.Round sends exact halves to the even neighbour, so 2.5 becomes 2 and 3.5
        // becomes 4.
        float final = Mathf.Round(result - (e.defense * e.skillDefenseModifier));
        final = Singleton<Manager>.Instance.chara.GetDamageIncreaser(final, attr);
        final = Mathf.Max(final, 1);
        if (debugDamage) Debug.Log("final : " + final);
        return final;
    }

    /// <summary>
    /// Fills the damage list of an enemy other than the one targeted, and only when more than four
    /// characters were used. Entries for characters 1 to 3 are 0. Each later entry is the full
    /// computed damage, divided by (charCount - 4), times the chain bonus, divided by
    /// (wave.enemyAlive - 1), with a minimum of 1. Example: charCount 6, damage 100, chainCount 0
    /// and 3 enemies alive give [0,0,0,25,25], so 50 total.
    /// </summary>
    public virtual void SplitCollateralDamage(EnemyController e, int charCount)
    {
        if(charCount > 4)
        {
            // Leftover entries from an earlier attack are discarded so that the sum below only
            // covers this attack.
            if (e.damageSplit.length > 0)
            {
                Debug.LogWarning("Damage list is not empty");
                e.damageSplit.Clear();
            }
            float perModifier = 0;
            float modifier = 0;
            float source = CalculatePlayerDamage(e, charCount);
            // Each chained attack adds 10%: chainCount 2 gives 1.2.
            float chainModifier = 1 + chara.chainCount * 0.1f;
            Debug.Log("EnemyAlive " + wave.enemyAlive);
            for (int dmg = 1; dmg < charCount; dmg++)
            {   
                if(dmg < 4)
                    e.damageSplit.Add(0);
                else
                {
                    perModifier = (source - modifier) / (charCount - 4) * chainModifier / (wave.enemyAlive - 1);
                    e.damageSplit.Add(perModifier >= 1 ? perModifier : 1);
                }
                
            }

            int totalFinal = 0;
            // Each entry is read back with RuntimeServices.UnboxInt32 and summed, and the sum is
            // passed to SetHpInternal.
            foreach (object dmg in e.damageSplit)
            {
                totalFinal += RuntimeServices.UnboxInt32(dmg);
            }

            e.SetHpInternal(totalFinal);
        }
    }
    
    /// <summary>
    /// Fills the target's damage list with charCount - 1 entries, one per impact, and applies their
    /// total. With 4 or fewer characters, the entries are the increments between the 2-, 3- and
    /// 4-character damages, so their sum tracks the damage for charCount. With 1 character or fewer
    /// the list stays empty and 0 is applied.
    /// </summary>
    public virtual void SplitDamage(EnemyController e, int charCount)
    {
        if (e.damageSplit.length > 0)
        {
            Debug.LogWarning("Damage list is not empty");
            e.damageSplit.Clear();
        }
        float chainModifier = 1 + chara.chainCount * 0.1f;
        float dmg = 0; 
        float max = 0;
        float source = CalculatePlayerDamage(e, charCount);
        for (int i = 1; i < charCount; i++)
        {
            if (charCount <= 4)
            {
                switch(i){
                    case 1 :
                        e.damageSplit.Add(CalculatePlayerDamage(e, 2) * chainModifier);
                        break;
                    case 2 :
                        dmg = (CalculatePlayerDamage(e, 3) - CalculatePlayerDamage(e, 2)) * chainModifier;
                        e.damageSplit.Add(dmg >= 1 ? dmg : 1);
                        break;
                    case 3 :
                        dmg = (CalculatePlayerDamage(e, 4) - CalculatePlayerDamage(e, 3)) * chainModifier;
                        e.damageSplit.Add(dmg >= 1 ? dmg : 1); 
                        break;
                }
            }
            else
            {
                // With more than four characters, the first three entries each take the
                // 2-character damage. The rest share what is left of the full damage evenly.
                // Example: charCount 6, 2-character damage 20, full damage 100 and no chain give
                // (100 - 60) / 2 = 20, so [20,20,20,20,20] for 100 total. chainCount 2 makes each
                // entry 24.
                switch(i){
                    case 1 :
                    case 2 :
                    case 3 :
                        dmg = CalculatePlayerDamage(e, 2);
                        dmg = dmg >= 1 ? dmg : 1;
                        // Tracks the unchained total of the first three entries, which is what the
                        // even share in the default case subtracts.
                        max+= dmg;
                        e.damageSplit.Add(dmg * chainModifier);
                        break;
                    default:
                        dmg = (source - max) / (charCount - 4) * chainModifier;
                        e.damageSplit.Add(dmg >= 1 ? dmg : 1); 
                        break;
                }

            }
        }
        // The total is stored as the player's last damage as well as being applied to the enemy.
        lastPlayerDamage = 0;
        foreach (object value in e.damageSplit)
        {
            lastPlayerDamage += RuntimeServices.UnboxInt32(value);
        }

        e.SetHpInternal(lastPlayerDamage);
    }

    /// <summary>
    /// Receives notifications by value and reacts to each one. ATTACK_LAND has no effect.
    /// </summary>
    public virtual void OnNotify(NOTIFICATION n)
    {
        switch (n)
        {
            case NOTIFICATION.ATTACK_FINISH:
                attacking = false;
                wave.Broadcast("PopDamage");
                // Spirit turns and the summon skill only advance once every impact of the attack
                // has landed. Turns are skipped for a multiple attack.
                if (chara.impactCount == 0)
                {
                    if (!chara.multipleAttack)
                    {
                        spirit.IncrementTurn();
                        friendSpirit.IncrementTurn();
                    }
                    Singleton<Manager>.Instance.chara.UpdateSummonSkill();
                }
                break;
            case NOTIFICATION.ATTACK_LAND:
                break;
            case NOTIFICATION.ENEMY_ATTACK:
                
                TutorialManager.Trigger(TUTO_TRIGGER.ENEMY_ATTACK);
                // lastEnemyDamage was set by ReceiveAttack. The flash only shows while the player
                // still has HP, and the number only when the damage was positive.
                if (Parameters.hpAmount > 0) hud.Flash(0.2f, Utils.FLASH_LAYER_BACK, Color.red, FLASH_TYPE.NORMAL);
                if (lastEnemyDamage > 0) hud.DamageDraw(chara.hitTarget.position, string.Empty, lastEnemyDamage, Color.red, true, null);
                sound.PlaySound(5);
                break;
            case NOTIFICATION.INPUT_UNLOCK:
                locked = false;
                break;
            case NOTIFICATION.OPEN_HUD:
                Singleton<HudManager>.Instance.Show(true);
                break;
            case NOTIFICATION.START_TIMER:
                // hud.timeFlag makes this a one-shot: later START_TIMER notifications do nothing
                // until the flag is set again.
                if (hud.timeFlag)
                {
                    Singleton<TimeManager>.Instance.StartTimer();
                    hud.timeFlag = false;
                }
                break;
            case NOTIFICATION.BATTLE_END:
                // With the battle still running, pending word effects are executed. Otherwise the
                // victory animation, confetti and sound play.
                if (started)
                {
                    chara.PlayVoice(4);
                    StartCoroutine(Singleton<WordEffect>.Instance.ExecuteAll());
                }
                else
                {
                    chara.PlayVoice(7);
                    chara.anim.SetBool("victory", true);
                    Singleton<PrefabPool>.Instance.AddTo("Confettis", gameRoot, Vector3.one, new Vector2(1, 5));
                    sound.PlaySound(9);
                }
                break;
            case NOTIFICATION.BEGIN_FEVER:
                TutorialManager.Trigger(TUTO_TRIGGER.SPECIAL_WORD);
                // The HUD timer restarts and the HUD is hidden only if the wave still has enemies.
                if (!wave.IsOver())
                {
                    hud.timer.StartTimer();
                    hud.Show(false);
                }
                break;
            case NOTIFICATION.ZOOM_TO_TARGET:
                Transform target = Singleton<WordEffect>.Instance.GetTarget();
                // The camera receives Focus only when WordEffect reports a target.
                if (target != null) Camera.main.SendMessage("Focus", target);
                break;
        }
    }

    /// <summary>
    /// The loaded asset's clone must be a Transform for the cast to succeed. shaker is taken from
    /// this background, so freeze shakes in ReceiveAttack depend on it having been created. With
    /// default options, BroadcastMessage expects at least one child to handle InitShadowSource.
    /// </summary>
    public virtual void CreateBackground(string prefab)
    {
        bg = (Transform)Instantiate(Singleton<LoadingManager>.Instance.loader.LoadData(prefab));
        bg.parent = gameRoot;
        shaker = (kh) bg.GetComponent("kh");
        bg.BroadcastMessage("InitShadowSource");
    }

    public virtual void DeleteBackground()
    {
        // DestroyImmediate removes the background at once rather than at the end of the frame. bg
        // keeps its destroyed reference until CreateBackground runs again.
        DestroyImmediate(bg.gameObject);
    }

    /// <summary>
    /// Returns null if the spawned object has no component named CharaController.
    /// </summary>
    public virtual Component SpawnCharacter(string prefab, bool selection)
    {
        Transform spawned = (Transform)Instantiate(Singleton<LoadingManager>.Instance.loader.LoadData(prefab));
        spawned.parent = gameRoot;
        return spawned.GetComponent("CharaController");
    }
    public virtual Component SpawnSpirit(string prefab)
    {
        Transform spawned = (Transform)Instantiate(Singleton<LoadingManager>.Instance.loader.LoadData(prefab));
        spawned.parent = gameRoot;
        return spawned.GetComponent("SpiritController");
    }

    /// <summary>
    /// Tears down the spawned actors and any enemy effect, then returns HP, types and the attack
    /// gate to their starting values. The types match the field initialisers: enemyType 0 and
    /// characterType 1. Destroy is deferred to the end of the frame.
    /// </summary>
    public virtual void Reset()
    {
        if (chara != null)
        {
            chara.ClearEffects();
            Destroy(chara.gameObject);
        }

        if (spirit != null) Destroy(spirit.gameObject);
        if (friendSpirit != null) Destroy(friendSpirit.gameObject);
        if (EnemyController.effect != null) Destroy(EnemyController.effect.gameObject);
        Parameters.ResetHp();
        enemyType = 0;
        characterType = 1;
        attackBuffer.Clear();
        SetAttackAvailable(true);
        wave.Reset();
        hud.hpGauge.BroadcastMessage("Play", true);
    }

    /// <summary>
    /// Only pointer 0 is read, and the first matching case wins. The order is: busy or locked gives
    /// EMPTY, then a release, touch begin, mouse down, touch move and mouse hold. With none of
    /// these, the result is EMPTY.
    /// </summary>
    public virtual void CheckInputs()
    {
        int pointer = 0;
        // Two fingers pinch: pinchDistance is how far apart they are, pinch how much that changed
        // this frame in screen widths (0 on the frame they touch and with fewer fingers).
        float distance = Input.touchCount > 1 ? (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude : 0f;
        pinch = (pinchDistance > 0f && distance > 0f) ? (distance - pinchDistance) / Screen.width : 0f;
        pinchDistance = distance;
        // Pinch values above are updated even while input is locked.
        if (NetManager.busy || inputLocked)
        {
            inputState = INPUT_STATE.EMPTY;
            return;
        }
        else if (Input.GetMouseButtonUp(pointer) || (Input.touchCount > 0 && Input.GetTouch(pointer).phase == TouchPhase.Ended))
        {
            dragBuffer = 0;
            // A release that ends a drag returns without writing inputState, so it keeps the
            // previous frame's value.
            if (dragging)
            {
                dragging = false;
                return;
            }
            inputState = INPUT_STATE.UP;
            return;
        }
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(pointer).phase == TouchPhase.Began)
            {
                dragBuffer = 0;
                trigger = Input.GetTouch(pointer).position;
                drag = trigger;
                inputState = INPUT_STATE.DOWN;
                return;
            }
        }
        if (Input.GetMouseButtonDown(pointer))
        {
            dragBuffer = 0;
            trigger = Input.mousePosition;
            drag = trigger;
            inputState = INPUT_STATE.DOWN;
            return;
        }
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(pointer).phase == TouchPhase.Moved)
            {
                drag = Input.GetTouch(pointer).position;
                // trigger is moved to drag at the end of each moving frame, so dragBuffer sums the
                // per-frame distances since the press.
                dragBuffer += (trigger - drag).magnitude;
                inputState = INPUT_STATE.KEEP;
                // The direction comes from this frame's movement only, and vertical is checked
                // first. Screen y grows upward, so a move from (100,100) to (110,130) past the
                // margin reports DRAG_UP, not DRAG_RIGHT.
                if(trigger.y < drag.y && dragBuffer > Utils.DRAG_MARGIN)
                {
                    dragging = true;
                    inputState = INPUT_STATE.DRAG_UP;
                }
                else if(trigger.y > drag.y && dragBuffer > Utils.DRAG_MARGIN)
                {
                    dragging = true;
                    inputState = INPUT_STATE.DRAG_DOWN;
                }
                else if(trigger.x < drag.x && dragBuffer > Utils.DRAG_MARGIN)
                {
                    dragging = true;
                    inputState = INPUT_STATE.DRAG_RIGHT;
                }
                else if(trigger.x > drag.x && dragBuffer > Utils.DRAG_MARGIN)
                {
                    dragging = true;
                    inputState = INPUT_STATE.DRAG_LEFT;
                }
                trigger = drag;
                return;

            }
        }
        if (Input.GetMouseButton(pointer))
        {
            drag = Input.mousePosition;
            // Same accumulation and direction rules as the touch branch above, using the mouse
            // position.
            dragBuffer += (trigger - drag).magnitude;
            inputState = INPUT_STATE.KEEP;
            if(trigger.y < drag.y && dragBuffer > Utils.DRAG_MARGIN)
            {
                dragging = true;
                inputState = INPUT_STATE.DRAG_UP;
            }
            else if(trigger.y > drag.y && dragBuffer > Utils.DRAG_MARGIN)
            {
                dragging = true;
                inputState = INPUT_STATE.DRAG_DOWN;
            }
            else if(trigger.x < drag.x && dragBuffer > Utils.DRAG_MARGIN)
            {
                dragging = true;
                inputState = INPUT_STATE.DRAG_RIGHT;
            }
            else if(trigger.x > drag.x && dragBuffer > Utils.DRAG_MARGIN)
            {
                dragging = true;
                inputState = INPUT_STATE.DRAG_LEFT;
            }
            trigger = drag;
            return;
        }
        else
        {
            inputState = INPUT_STATE.EMPTY;
            return;
        }
    }

    public virtual void StartFever()
    {
    }
	/// <summary>
	/// Only acts while fever is on. It restores every fever modifier to 1 and stops the timer. An
	/// object named BackgroundSky must exist at that point.
	/// </summary>
	public virtual void EndFever(){
			if(fever){
				GameObject.Find("BackgroundSky").SendMessage("EveningToDay", 1f);
			
				feverModifier = 1;
				feverScoreModifier = 1;
				feverMoneyModifier = 1;
				feverTimer = 0;
				fever = false;
			}
	}

    /// <summary>
    /// Applies a spirit's damage straight to the enemy. It then makes the same end-of-wave choice
    /// as EnemyDamage: TITLE if the wave is about to end, otherwise GAME.
    /// </summary>
    public virtual void EnemySpiritDamage(float dmg, EnemyController @object)
    {
        @object.SetHp(dmg);
        if (wave.IsAboutToEnd())
        {
            @object.AddHpAdditionnalDelay(Utils.HUD_OPEN_SPEED);
            hud.Hide();
            SetState(GAME_STATE.TITLE);
        }
        else
        {
            SetState(GAME_STATE.GAME);
        }
    
    }
    public virtual void EnemyDamage(float divide, EnemyController @object)
    {
        EnemyDamage(divide, @object, true);
    }

    /// <summary>
    /// Runs the character's NORMAL_ATTACK skills before any damage is worked out, so their
    /// modifiers take part in the calculation. chara.ResetSkill and enemy.ResetSkill clear them at
    /// the end.
    /// </summary>
    public virtual void EnemyDamage(float divide, EnemyController @object, bool playerAttack)
    {

        float attackPending = 1;
        attacking = true; 
        skillData.Execute(chara.skill, SKILL_EXECUTE_FILTERS.NORMAL_ATTACK, chara.skillLevel);
        // Tutorial fixed damage is a share of the enemy's current HP. Example: HP 400 and
        // FixedDamage 0.5 give 200.
        if (TutorialManager.activated && TutorialManager.FixedDamage() > -1)
        {
            lastPlayerDamage = (int)(@object.hp * TutorialManager.FixedDamage());
            if (playerAttack)
            {
                int i = chara.attackCharacterCount;
                switch (i)
                {
                    case 2:
                        @object.damageSplit.Add(lastPlayerDamage);
                        break;

                    case 3:
                        @object.damageSplit.Add(lastPlayerDamage * (2f / 5));
                        @object.damageSplit.Add(lastPlayerDamage * (3f / 5));
                        break;

                    case 4:
                        @object.damageSplit.Add(lastPlayerDamage * (1f / 5));
                        @object.damageSplit.Add(lastPlayerDamage * (3f / 10));
                        @object.damageSplit.Add(lastPlayerDamage * (5f / 10));
                        break;

                    default:
                        // Any other count is treated as a 5-character attack with 4 impacts.
                        chara.attackCharacterCount = 5;
                        chara.impactCount = 4;
                        @object.damageSplit.Add(lastPlayerDamage * (1f / 10));
                        @object.damageSplit.Add(lastPlayerDamage * (1f / 10));
                        @object.damageSplit.Add(lastPlayerDamage * (3f / 10));
                        @object.damageSplit.Add(lastPlayerDamage * (5f / 10));
                        break;
                }
                chara.chainCount = 0;
                @object.SetHpInternal(lastPlayerDamage);
            }
            else @object.damageSplit.Add(lastPlayerDamage);
        }
        else if (!playerAttack)
        {
            // Only this path uses divide. The computed damage is divided, truncated and raised to
            // at least 1.
            lastPlayerDamage = (int)(CalculatePlayerDamage(@object, chara.attackCharacterCount) / divide);
            if (lastPlayerDamage < 1) lastPlayerDamage = (int) attackPending;
        }
        else
        {
            int i = 0;
            EnemyController[] enemies = wave.enemies;
            int enemiesLength = enemies.Length;
            // The target gets the full split, and every other non-null enemy gets collateral
            // damage. Both read chara.chainCount, so it is only cleared after the loop.
            for (; i < enemiesLength; i++)
            {
                if (enemies[i] != null)
                {
                    if (enemies[i].Equals(@object))
                        SplitDamage(@object, chara.attackCharacterCount);
                    else
                        SplitCollateralDamage(enemies[i], chara.attackCharacterCount);
                }
            }


            chara.chainCount = 0;
        }

        if (playerAttack)
        {
            // Player damage is not applied here: it stays in the damage lists until the attack
            // animation lands. Non-player damage is applied immediately below.
            Parameters.pending = true;
            attackWaiting = true;
        }
        else
        {
            @object.SetHp(lastPlayerDamage);
        }
        if (playerAttack)
        {
            // Summon charge doubles with each character used. Example: 5 characters,
            // summonModifier 1 and combo 2 give 32 + 2 = 34.
            spirit.SetSummon(Mathf.Pow(2, hud.grid.characterCount) * Settings.summonModifier + Singleton<HudManager>.Instance.comboCount);
            friendSpirit.SetSummon(Mathf.Pow(2, hud.grid.characterCount) * Settings.summonModifier + Singleton<HudManager>.Instance.comboCount);
        }

        // The score depends on the characters used and the fever multiplier, truncated to an int.
        Parameters.SetScore((int)(Settings.charScore(hud.grid.characterCount) * feverScoreModifier));
        if (wave.IsAboutToEnd())
        {
            @object.AddHpAdditionnalDelay(Utils.HUD_OPEN_SPEED);
            hud.Hide();
            SetState(GAME_STATE.TITLE);
        }
        else
        {
            if(playerAttack) PerformAttack();
            SetState(GAME_STATE.GAME);
        }
        chara.ResetSkill();
        enemy.ResetSkill();
    }
    /// <summary>
    /// Closes the attack gate, queues an attack for the character with the current character count,
    /// and reopens the gate one second later. Until then CheckAttackBuffer dispatches nothing.
    /// </summary>
    public virtual IEnumerator DelayAttack(){
        SetAttackAvailable(false);
        attackBuffer.Push(new AttackBufferCommand(BUFFER_COMMAND_TYPE.ATTACK, chara.transform, hud.grid.characterCount));
        yield return new WaitForSeconds(1);
        SetAttackAvailable(true);
    }


    /// <summary>
    /// True while any attack is queued or while the gate is closed.
    /// </summary>
    public virtual bool IsAttacking()
    {
        bool result = attackBuffer.length > 0 ? true : false;
        if (!result)
        {
            result = !attackAvailable;
        }
        return result;
    }
    

    public virtual void Freeze(bool on)
    {
        chara.SendMessage("Freeze", on);
    }

    public virtual void CheckAttackBuffer()
    {
        // Dispatches one queued attack, and only when the gate is open, a character exists and no
        // impacts are pending.
        if (attackAvailable && attackBuffer.length > 0 && Singleton<Manager>.Instance.chara != null && chara.impactCount == 0)
        {
            // Order comes from sorting the commands, so the first entry after sorting is the one
            // sent, not necessarily the oldest.
            attackBuffer.Sort();
            AttackBufferCommand next = (AttackBufferCommand)attackBuffer.Shift();
            if (next != null && next.@object != null)
            {
                // The gate is closed before UnleashAttack is sent; only SetAttackAvailable reopens
                // it. A shifted command with no object is dropped and leaves the gate open.
                attackAvailable = false;
                next.@object.SendMessage("UnleashAttack", next);
            }
        }
    }
    
    public virtual void OnApplicationQuit()
    {
        Singleton<LoadingManager>.Instance.atlas.replacement = null;
        
        if(StateRecorder.ReloadNeeded()) StateRecorder.Record();
    }
    /// <summary>
    /// Pausing lowers the frame rate to Utils.IDLE_FPS and saves the old rate, and resuming
    /// restores it.
    /// </summary>
    public virtual void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            savedFPS = Application.targetFrameRate;
            Application.targetFrameRate = (int)Utils.IDLE_FPS;
            if (StateRecorder.ReloadNeeded()) StateRecorder.Record();
            GC.Collect();
        }
        else{
            Application.targetFrameRate = (int) savedFPS;
                
        }
        if (StateRecorder.ReloadNeeded()){
            if (pauseStatus)
            {
                // The TimeManager is only paused here if it was not already paused, and paused
                // remembers that. Resuming then only unpauses what this method paused.
                if (!TimeManager.paused)
                {
                    Singleton<TimeManager>.Instance.Pause(true);
                    StateRecorder.Record();
                    paused = true;
                }
                else paused = false;
            }
            else if(paused)
            {
                Singleton<TimeManager>.Instance.Pause(false);
            }
        }
    }
    
    /// <summary>
    /// When the battle has started and the wave is over, input is held while treasure is collected
    /// across gameRoot, where receivers are optional. The coroutine waits 0.8 s only if some
    /// treasure was counted, then requests BATTLE_WIN and clears the treasure count.
    /// </summary>
    public virtual IEnumerator CheckWaveEnd(){

        if (started && wave.IsOver())
        {
            lockUntilNextWave = true;
            gameRoot.BroadcastMessage("GetTreasure", SendMessageOptions.DontRequireReceiver);
            if (hud.waveTreasure > 0) yield return new WaitForSeconds(0.8f);
            SetState(GAME_STATE.BATTLE_WIN);
            hud.waveTreasure = 0;
            lockUntilNextWave = false;
        }
    }
    /// <summary>
    /// Clears quest item flag 2, waits two seconds, then runs the HUD's focus handling with
    /// AUTO_CONTINUE as its callback.
    /// </summary>
    public virtual IEnumerator AutoContinue()
    {
        Singleton<NetManager>.Instance.questItemFlags[2] = false;
        yield return new WaitForSeconds(2);
        hud.callbackOnFocus = HUD_CALLBACK.AUTO_CONTINUE;
        StartCoroutine(hud.OnFocus(true));
    }
    /// <summary>
    /// Reopens or closes the gate that CheckAttackBuffer checks. DelayAttack and Reset use it.
    /// </summary>
    public virtual void SetAttackAvailable(bool on)
    {
        attackAvailable = on;
    }
}
