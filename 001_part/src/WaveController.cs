/*
 * Builds and spawns each enemy wave of a stage and tracks the enemies alive in it. GetNextWave
 * fills the toSpawn queue, either by rebuilding it from the snapshot Dump saved in rt_data when
 * reloading, or by reading the next wave from Stage and, for stage type 1, decoding its header and
 * weighted enemy table. SpawnEnemies then drains that queue through SpawnEnemy, rolls at most one
 * drop and places walking and flying enemies using the formation tables built in Start. KillEnemy,
 * IsOver and IsAboutToEnd work from the enemies array and the counters, and Update eases the
 * static completionDisplay after each new wave.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class WaveController : MonoBehaviour
{
    /// <summary>
    /// enemyRemaining counts descriptors still waiting in toSpawn; enemyAlive counts enemies
    /// spawned and not yet killed.
    /// </summary>
    public int enemyRemaining = 3;
    public int enemyTotal = 3;
    public int enemyKilled;
    public Array wave;
    public int enemyAlive;
    public int count;
    public int skill_rate;
    public Array toSpawn;
    public int enemyCount;
    public float spawnTimer;
    public float spawnInterval = 0.5f;
    /// <summary>
    /// Entry n-1 holds the x and y offsets for a formation of n enemies, for up to five.
    /// </summary>
    private Array hDistrib = new Array();
    private Array vDistrib = new Array();
    private int walkingCount;
    private int flyingCount;
    public EnemyController[] enemies;
    public RuntimeDataEnemy[] rt_data;

    [NonSerialized]
    public static float completionDisplay;
    public float completion;
    private float completionTimer;
    private float completionTimerMax = Utils.WALK_PHASE_SPEED;
    public float completionLast;
    /// <summary>
    /// Set by GetNextWave and read by SpawnEnemies and SpawnEnemy to decide whether snapshot values
    /// are restored.
    /// </summary>
    bool reloading;
    public bool dropped;

    public virtual void Start()
    {
        hDistrib = new Array();
		vDistrib = new Array();
		toSpawn = new Array();
		
		var hroot = new float[1];
		var vroot = new float[1];
		hroot[0] = -2; vroot[0] = 0;
		hDistrib.Add(hroot);
		vDistrib.Add(vroot);
		
		// For example, two enemies of one movement kind are placed at x -1.4 and -2.6, y 0.3 and
		// -0.1.
		hroot = new float[2];
		vroot = new float[2];
		hroot[0] = -1.4f; hroot[1] = -2.6f;
		vroot[0] = 0.3f; vroot[1] = -0.1f;
		hDistrib.Add(hroot);
		vDistrib.Add(vroot);
		
		hroot = new float[3];
		vroot = new float[3];
		hroot[0] = -0.5f; hroot[1] = -1.5f; hroot[2] = -2.5f;
		vroot[0] = 0.55f; vroot[1] = 0.2f; vroot[2] = -0.15f;
		hDistrib.Add(hroot);
		vDistrib.Add(vroot);
		
		hroot = new float[4];
		vroot = new float[4];
		hroot[0] = -0.4f; hroot[1] = -1.2f; hroot[2] = -2.0f; hroot[3] = -2.8f;
		vroot[0] = 0.6f; vroot[1] = 0.3f; vroot[2] = 0.1f; vroot[3] = -0.2f;
		hDistrib.Add(hroot);
		vDistrib.Add(vroot);
		
		hroot = new float[5];
		vroot = new float[5];
		hroot[0] = -0.4f; hroot[1] = -1f; hroot[2] = -1.6f; hroot[3] = -1.2f; hroot[4] = -2.8f;
		vroot[0] = 0.6f; vroot[1] = 0.4f; vroot[2] = 0.2f; vroot[3] = 0; vroot[4] = -0.2f;
		hDistrib.Add(hroot);
		vDistrib.Add(vroot);
		completionDisplay = completion;
    }

    public virtual void Update()
    {
        float temp = TimeManager.deltaTime;
        if (completionTimer > 0)
        {
            // The snapshot only lasts until the next wave starts easing, because it is cleared on
            // every frame of the easing.
            rt_data = null;
            completionTimer -= temp;
            // t falls from 1 to 0, so the display moves from completionLast toward completion.
            completionDisplay = Mathf.SmoothStep(completion, completionLast, completionTimer / completionTimerMax);
            if (!(completionTimer > 0))
            {
                completionDisplay = completion;
            }
        }
    }

    public virtual bool GetNextWave(bool reload)
    {
        reloading = reload;
		// Unshift builds the queue in reverse: rt_data [a,b,c] becomes [c,b,a]. SpawnEnemy stores
		// the first shifted entry at the last index, so each restored enemy lands back in its old
		// slot. Inactive slots become descriptors with id -1.
		if(reloading && rt_data!=null)
		{
			EnemyDescriptor ednew;
			foreach (RuntimeDataEnemy re in rt_data)
			{
				ednew = new EnemyDescriptor();
				if(re.active)
				{
					ednew.id = re.id;
					ednew.drop = (int)re.drop;
					ednew.boss = re.boss? 1: 0;

					ednew = Stage.GetEnemyParams(ednew);
					toSpawn.Unshift(ednew);
				}
				else
				{
					ednew.id = -1;
					toSpawn.Unshift(ednew);
				}
			}
			enemyRemaining = enemyTotal;
			enemies = new EnemyController[enemyTotal];
		}
		else
		{
            Array arr = Stage.GetNextEnemy();

            EnemyAnimTween.ResetDepth();
            EnemyAnim2D.ResetDepth();

            // A reload that has no snapshot keeps its kill count.
            if (!reload)
            {
                enemyKilled = 0;
            }
			
    		if (arr != null)
    		{
				completionLast = completion;
				// For example, enemy index 3 of 12 gives 0.25, and restarting completionTimer
				// starts the easing in Update.
				completion = Stage.GetEnemyIndex() * 1.0f / (Stage.GetEnemyCount() * 1.0f);
                completionTimer = completionTimerMax;
    			// The default layout uses three entries per enemy; stage type 1 overrides these
    			// counts below.
    			enemyRemaining = arr.length / 3;
    			enemyTotal = enemyRemaining;
    			wave = arr;
    			if(Stage.current.type == 1)
    			{	
    				// Type 1 wave layout: count, skill_rate, then four values per enemy kind: id,
    				// level, rate, drop.
    				count = RuntimeServices.UnboxInt32(wave.Shift());
    				skill_rate = RuntimeServices.UnboxInt32(wave.Shift());
					
					// Bit 7 of count flags a boss wave and the low 7 bits give the enemy count;
					// for example, 130 gives boss 1 and count 2.
					int boss = (int)(count >> 7);

					//play boss BGM
					if(boss == 1)
					{
						Singleton<SoundManager>.Instance.PlayBGM("BattleBoss");
						// The delayed boss effect is skipped when completionLast is 0, which is
						// the case on the stage's first wave.
						if (completionLast != 0) StartCoroutine(SetBoss());
					}
					count &= 127;	

    				toSpawn.Clear();
    				
					enemyRemaining = count;
					// enemyCount accumulates across waves until Reset.
					enemyCount += count;
					enemyTotal = enemyRemaining;
					
					enemies = new EnemyController[enemyTotal];
					
					// Read after the two header values are shifted off, so the rest splits into
					// kinds of four values each.
					int types = (int)(wave.length / 4);	
					EnemyDescriptor[] root = new EnemyDescriptor[types];
					
					System.Collections.ArrayList bosses = new System.Collections.ArrayList();
					int cumulative = 0;
					for(int i = 0; i < types; i++)
					{
						root[i] = new EnemyDescriptor();
						root[i].id = (int)wave.Shift();
						root[i].level = RuntimeServices.UnboxInt32(wave.Shift());
						root[i].rate = RuntimeServices.UnboxInt32(wave.Shift());
						root[i] = Stage.GetEnemyParams(root[i]);
						// A rate of 0 marks a boss kind and keeps it out of the weighted table;
						// other rates become running thresholds. For example, rates 3, 0, 5 give
						// thresholds 3 and 8, with cumulative 8.
						if(root[i].rate == 0) bosses.Add(i);
						else
						{
							root[i].rate = root[i].rate + cumulative;
							cumulative = root[i].rate;
						}
						root[i].drop = RuntimeServices.UnboxInt32(wave.Shift());
					}

					// A slot whose index matches a boss kind spawns that kind as a boss. Each
					// other slot rolls an int in [0, cumulative) and takes the first kind whose
					// threshold is above it: with thresholds 3 and 8, rolls 0–2 pick the first
					// kind and 3–7 pick the third.
					for(int i = 0; i < count; i++)
					{
						if(bosses.Contains(i))
						{
							root[i].boss = 1;
							toSpawn.Add(root[i]);
						}
						else
						{
							int rate = UnityEngine.Random.Range(0, cumulative);
							for(int j = 0; j < root.Length; j++)
							{
								if(root[j].rate != 0)
                                if(rate < root[j].rate)
								{
									toSpawn.Add(root[j]);
									break;
								}
							}
						}
					}
					
    			}
    
                // Any non-null wave returns true, whatever the stage type.
                return true;
            }
            else
            {
                enemies = new EnemyController[enemyTotal];
                return false;
            }
		}
        return false;
    }

    public virtual void SpawnEnemies()
    {
        walkingCount = 0;
        flyingCount = 0;

        //spawn enemies and record drops
        float spawnResult = 100;
        // The loop ends because every SpawnEnemy call lowers enemyRemaining, whether it spawns or
        // skips a killed slot.
        while (enemyRemaining > 0)
        {
            if (SpawnEnemy() && !dropped)
            {
                // SpawnEnemy has just stored its enemy at the decremented enemyRemaining.
                // spawnResult starts at 100 and falls by PatternMax for each spawned enemy, and
                // once one drop is assigned, dropped stops further rolls for this wave.
                int dropContent = Stage.PickupDrop((int)(enemies[enemyRemaining].dropRate), Singleton<NetManager>.Instance.CheckFlag(10), spawnResult);
                if (dropContent > 0)
                {
                    dropped = true;
                    enemies[enemyRemaining].dropContent = dropContent;
                }
                spawnResult = spawnResult - Stage.PatternMax((int)(enemies[enemyRemaining].dropRate));
            }
        }
        // Cleared so the next wave can roll a drop again.
        dropped = false;

        //spawn formation depends on flying/walking enemies
        float[] hpool = null;
        float[] vpool = null;
        float[] hpool2 = null;
        float[] vpool2 = null;
        if (flyingCount > 0)
        {
            hpool = (float[])hDistrib[flyingCount - 1];
            vpool = (float[])vDistrib[flyingCount - 1];
        }
        if (walkingCount > 0)
        {
            hpool2 = (float[])hDistrib[walkingCount - 1];
            vpool2 = (float[])vDistrib[walkingCount - 1];
        }

        int notr = 0;
        int notr2 = 0;
        // Walking and flying enemies each use their own formation, filled from the end of the
        // table: three walking enemies get x -2.5, -1.5, -0.5 in loop order.
        for (int i = 0; i < walkingCount + flyingCount; i++)
        {
            if (enemies[i].walking)
            {
                enemies[i].Init(i, reloading, hpool2[walkingCount - notr - 1], vpool2[walkingCount - notr - 1]);
                notr++;
            }
            else
            {
                enemies[i].Init(i, reloading, hpool[flyingCount - notr2 - 1], vpool[flyingCount - notr2 - 1]);
                notr2++;
            }
        }
    }

    public virtual bool SpawnEnemy()
    {
        if (enemyRemaining > 0)
        {
            bool isBoss = false;
            // Takes the front of the queue before the killed-slot check, so a skipped slot still
            // consumes its descriptor.
            EnemyDescriptor param = (EnemyDescriptor)toSpawn.Shift();

            //get enemy view and name
            int view = param.view;
            float delayer = 0;
            if (param.boss == 1)
            {
                isBoss = true;
            }
            spawnTimer = spawnInterval + delayer;
            // enemyTotal - enemyRemaining is the number of slots used so far. For example, with
            // total 3, remaining 3 and one kill, 1 > 0 skips the slot and leaves remaining at 2.
            if (enemyKilled > enemyTotal - enemyRemaining)		//enemy killed
            {
                enemyRemaining--;
				return false;
            }
			
            // view is 1-based in the descriptor: view 4 loads prefab "Enemy4" and sets enemyType
            // to 3.
            view -= 1;
            Singleton<Manager>.Instance.enemyType = view;
            Transform go = null;
            go = Singleton<PrefabPool>.Instance.Instantiate("Enemy" + (view + 1));

            EnemyController e = (EnemyController)go.GetComponent("EnemyController");
            if (e.walking)
                walkingCount++;
            else
                flyingCount++;

            //set details
            e.attribute = (ATTRIBUTE_TYPE)param.attribute;
            e.hp = param.hp;
            e.ResetHp();
            e.attack = param.attack;
            e.defense = param.defense;
            e.attackCounter = param.turn;
            if (param.dropId > 0)
                e.dropList[0].id = param.dropId;

            e.id = param.id;
            e.dropRate = param.drop;
            if (isBoss)
            {
                e.boss = true;
                e.moneyValue = Stage.current.money_boss;
            }
            else
                e.moneyValue = Stage.current.money;
            e.crystalSmall = Stage.current.crystal_small;
            e.crystalMedium = Stage.current.crystal_medium;
            e.crystalBig = Stage.current.crystal_big;
            //for animation 
            e.bossScale = param.scale;
            e.accuracy = skill_rate;
            //put into list
            enemyRemaining--;
            // Stored at the decremented count, so the first enemy spawned takes the last slot.
            enemies[enemyRemaining] = e;
            if (reloading && rt_data != null)
            {
                // When reloading, hp and attack count come back from the snapshot entry at the
                // same index.
                e.hpAmount = rt_data[enemyRemaining].hpAmount;
                e.hpAmountVirtual = e.hpAmount;
                e.atkCount = (int)rt_data[enemyRemaining].atkCount;
            }
            // The first enemy alive becomes the manager's current enemy.
            if (enemyAlive == 0)
                Singleton<Manager>.Instance.enemy = e;

            enemyAlive++;
            return true;
        }
        return false;
    }

    //kill enemy in battle scene
    public virtual EnemyController KillEnemy(EnemyController e)
    {
        // Returns the enemy to target next.
        enemyAlive--;
        enemyKilled++;
        if (enemyAlive > 0)
        {
            EnemyController swap = null;
            int i;
            // Scans from the end, clearing e's slot, and picks the highest-index other enemy still
            // present.
            for (i = enemies.Length - 1; i >= 0; i--)
            {
                if (enemies[i] == null)
                {
                    continue;
                }
                if (enemies[i].Equals(e))
                {
                    enemies[i] = null;
                }
                else if (swap == null)
                {
                    swap = enemies[i];
                }

            }
            return swap;
        }

        // When none are left alive, one more enemy is spawned from the queue; since enemyAlive is
        // 0 at that point, SpawnEnemy makes it the manager's enemy, which is then returned.
        if (enemyRemaining > 0)
        {
            spawnTimer = 0;
            SpawnEnemy();
        }
        return Singleton<Manager>.Instance.enemy;
    }

    //clean all canvas
    public virtual void Reset()
    {
        foreach (EnemyController e in enemies)
        {
            if (e != null)
                Destroy(e.gameObject);
        }
        enemyAlive = 0;
        completion = 0;
        spawnTimer = 0;
        completionTimer = 0;
        enemyCount = 0;
    }

    //returns true if all enemies are dead
    public virtual bool IsOver()
    {
        // The wave is over only when nothing is alive and nothing is queued.
        return enemyAlive <= 0 && enemyRemaining <= 0;
    }

    public virtual bool IsAboutToEnd()
    {
        int sum = 0;
        foreach (var e in enemies)
            if (e != null)
                sum = (int)(sum + e.hpAmount);
        // Can report the end before KillEnemy updates the counters; the running sum is cast to int
        // after each addition, so fractional parts are dropped at every step.
        return sum <= 0 && enemyRemaining == 0;
    }

    public virtual void Broadcast(string message)
    {
        foreach (EnemyController e in enemies)
        {
            if (e != null)
                e.SendMessage(message);
        }
    }

    public virtual void Broadcast(string message, object param)
    {
        foreach (EnemyController e in enemies)
        {
            if (e != null)
                e.SendMessage(message, param);
        }
    }

    /// <summary>
    /// For each id, waits until the loader retrieves "Enemy" plus that id and registers it in the
    /// pool, then does the same for its weapon prefab if one is named; the package is closed only
    /// after the whole list.
    /// </summary>
    public virtual System.Collections.IEnumerator Preload(int[] list)
    {
        EnemyController em = null;
        foreach (int i in list)
        {
			yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData("Enemy" + i));
			em = (EnemyController)(Singleton<LoadingManager>.Instance.loader.LoadData("Enemy" + i) as Transform).GetComponent("EnemyController");
			Singleton<PrefabPool>.Instance.Preload("Enemy" + i, em.transform);

			//load weapons
			if(em.weaponPrefab != String.Empty)
			{
				yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData(em.weaponPrefab));
				Singleton<PrefabPool>.Instance.Preload(em.weaponPrefab, Singleton<LoadingManager>.Instance.loader.LoadData(em.weaponPrefab) as Transform);
			}
        }
		Singleton<LoadingManager>.Instance.loader.ClosePackage();
    }

    public virtual void Dump()
    {
        // One snapshot entry per slot, and only non-null slots are filled in and marked active;
        // GetNextWave reads these entries back when reloading.
        rt_data = new RuntimeDataEnemy[enemies.Length];
        int cou = 0;
        foreach (EnemyController e in enemies)
        {
            rt_data[cou] = new RuntimeDataEnemy();
            if (e != null)
            {
                rt_data[cou].hpAmount = e.hpAmount;
                rt_data[cou].atkCount = e.atkCount;
                rt_data[cou].id = e.id;
                rt_data[cou].drop = e.dropRate;
                rt_data[cou].boss = e.boss;
                rt_data[cou].active = true;
            }
            cou++;
        }
    }

    public virtual System.Collections.IEnumerator SetBoss()
    {
        // After 0.5 s the splatter and sound play, and 1 s later the boss color scheme is applied
        // over 0.5.
        yield return new WaitForSeconds(0.5f);
        Singleton<PrefabPool>.Instance.AddTo("Splatter", Singleton<HudManager>.Instance.hudParent);
        Singleton<SoundManager>.Instance.PlayButton(12);
        yield return new WaitForSeconds(1.0f);
        Colorizer.boss = true;
        Colorizer.Colorize(Colorizer.DefaultColor(), 0.5f);
    }
}
