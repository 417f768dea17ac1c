/*
 * Queues word effect descriptors and plays them in order. Init or Reset empties the queue and Add
 * appends to it. Load fetches the assets that FX entries need into a table keyed by "Effect" plus
 * the param, so it must finish before those entries run. ExecuteAll then passes each entry to
 * ExecuteFirstPass and waits for one to end before starting the next. Used ids and a hint string
 * are gathered separately for GetUsed and GetHint.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class WordEffect : Singleton<WordEffect>
{
	public Array list;
	public Array used;
	public Transform fx;
	public string hint = string.Empty;
	/// <summary>
	/// Filled by Load and read by the FX case. Keys are "Effect" plus the param, so a param of 3
	/// reads "Effect3".
	/// </summary>
	public Hashtable effects;
	[System.NonSerialized]
	public static bool loading = false;
	//===================
	public virtual IEnumerator ExecuteFirstPass(WordEffectDescriptor effect)
	{
		Transform goaled=null;
		switch(effect.type)
		{
		case WORDEFFECT_TYPE.DAMAGE:
		case WORDEFFECT_TYPE.SHIELD:
		case WORDEFFECT_TYPE.SLOW:
			// One overlay is placed per target, and ALL places one on each non-null enemy in the
			// current wave.
			if(effect.target==WORDEFFECT_TARGET.PLAYER)
			{
				goaled=Singleton<PrefabPool>.Instance.AddTo("OverlayEffect", Singleton<HudManager>.Instance.hudParent, new Vector2(0,0)); 
				PrepareOverlayEffect(effect, goaled);
				goaled.SendMessage("Init", Singleton<Manager>.Instance.chara.centerOfMass);
			}
			else if(effect.target==WORDEFFECT_TARGET.ENEMY)
			{
				goaled=Singleton<PrefabPool>.Instance.AddTo("OverlayEffect", Singleton<HudManager>.Instance.hudParent, new Vector2(0,0)); 
				PrepareOverlayEffect(effect, goaled);
				goaled.SendMessage("Init", Singleton<Manager>.Instance.enemy.centerOfMass);
			}
			else if(effect.target==WORDEFFECT_TARGET.ALL)
			{
				foreach(EnemyController enemy in Singleton<Manager>.Instance.wave.enemies)
				{ 
					if(enemy==null) continue;
					goaled=Singleton<PrefabPool>.Instance.AddTo("OverlayEffect", Singleton<HudManager>.Instance.hudParent, new Vector2(0,0)); 
					PrepareOverlayEffect(effect, goaled);
					goaled.SendMessage("Init", enemy.centerOfMass);
				}
			}
			break;
		case WORDEFFECT_TYPE.FX:
			Vector2 pos=new Vector2();
			if(effect.target==WORDEFFECT_TARGET.PLAYER)
				pos=Singleton<Manager>.Instance.chara.centerOfMass.position;
			else if(effect.target==WORDEFFECT_TARGET.ENEMY)
				pos=Singleton<Manager>.Instance.enemy.centerOfMass.position;
			yield return new WaitForSeconds(0.5f);
			fx=(Transform)Instantiate((Object)effects["Effect"+effect.param]);
			EffectInfo inf=(EffectInfo)fx.GetComponent("EffectInfo");
			inf.SetParams(effect.config);
			fx.parent = Singleton<Manager>.Instance.gameRoot;
			fx.localScale = Vector3.one;
			inf.SetTarget(effect.target);

			break;
		case WORDEFFECT_TYPE.DAMAGE_INTERNAL:
			Singleton<Manager>.Instance.enemy.InflictDamage(effect.param,1.0f);
			yield return new WaitForSeconds(1.0f);
			break;
		case WORDEFFECT_TYPE.STOP:
		case WORDEFFECT_TYPE.PUNISHER:
		case WORDEFFECT_TYPE.REPEATER:
		case WORDEFFECT_TYPE.ABSORBER:
		case WORDEFFECT_TYPE.VAMPIRE:
		case WORDEFFECT_TYPE.PICK:
		case WORDEFFECT_TYPE.COMBO:
		case WORDEFFECT_TYPE.PIERCING:
			Singleton<Manager>.Instance.enemy.AddStateModifier(effect);
			yield return new WaitForSeconds(1.0f);
			break;
		case WORDEFFECT_TYPE.DELAY:

			// The param is in tenths of a second, so a param of 15 pauses the sequence for 1.5
			// seconds.
			yield return new WaitForSeconds(effect.param/10.0f);
			break;
		case WORDEFFECT_TYPE.ADD_SUMMON:
			if(effect.target==WORDEFFECT_TARGET.GROUND)
			{
				if(TutorialManager.activated)
				{
					// During the tutorial both spirits get 100, whatever the param says.
					Singleton<Manager>.Instance.spirit.SetSummon(100);
					Singleton<Manager>.Instance.friendSpirit.SetSummon(100);
				}
				else
				{
					Singleton<Manager>.Instance.spirit.SetSummon(effect.param);
					Singleton<Manager>.Instance.friendSpirit.SetSummon(effect.param);
				}
			}
			break;
		}
	}
	public virtual void Init()
	{
		// The list and the effect table are created together on the first call and cleared on
		// later calls. Used ids survive Init.
		if(list == null)
		{
			list = new Array();
			effects = new Hashtable();
		}
		else
		{
			list.Clear();
			effects.Clear();
		}

		if(used == null) used = new Array();
	}

	public virtual void Reset()
	{
		list.Clear();
		effects.Clear();
		
		StartCoroutine(Singleton<Manager>.Instance.CheckWaveEnd());
	}
	
	public virtual void Add(WordEffectDescriptor we)
	{
		list.Add(we);
	}
	
	public virtual void Use(int id)
	{
		// A linear scan keeps each id once, so using 7 twice stores it a single time.
		foreach(int i in used)
		{
			if(i==id) return;
		}
		used.Add(id);
	}
	
	public virtual bool IsAvailable()
	{
		return list!=null && list.length>0;
	}
	//=======
	public virtual IEnumerator ExecuteAll()
	{
		foreach(WordEffectDescriptor effect in list)
		{
			// Yielding on the started coroutine makes each effect, including its waits, finish
			// before the next one begins.
			yield return StartCoroutine(ExecuteFirstPass(effect));
		}
	}
	//=======
	public virtual void PrepareOverlayEffect(WordEffectDescriptor effect, Transform t)
	{
		string icon="shield";
		if(effect.type == WORDEFFECT_TYPE.SLOW) icon="hourglass";
		else if(effect.type == WORDEFFECT_TYPE.DAMAGE) icon="sword";
		
		UISprite elemIcon=(UISprite)t.FindChild("Icon").GetComponent("UISprite");
		elemIcon.spriteName=icon;
		
		// A negative param turns the arrow upside down and colours it red. It also mirrors the
		// tween's target height, so the arrow moves the other way.
		if(effect.param<0)
		{
			elemIcon=(UISprite)t.FindChild("Arrow").GetComponent("UISprite");
			var tp=(TweenPosition)elemIcon.GetComponent("TweenPosition");
			Vector3 angles = elemIcon.transform.localRotation.eulerAngles;
			angles.z = 180;
			elemIcon.transform.localRotation = Quaternion.Euler( angles );
			elemIcon.color = Color.red;
			tp.to.y = -tp.to.y;
		}				
	}
	//=======
	public virtual Transform GetTarget()
	{
		// Only the first queued effect decides the target, so the list must not be empty. ALL and
		// GROUND both resolve to the enemy's centre.
		WordEffectDescriptor effect = (WordEffectDescriptor)list[0];
		if(effect.target == WORDEFFECT_TARGET.PLAYER)
			return Singleton<Manager>.Instance.chara.centerOfMass;
		else if(effect.target == WORDEFFECT_TARGET.ENEMY || effect.target==WORDEFFECT_TARGET.ALL || effect.target==WORDEFFECT_TARGET.GROUND)
			return Singleton<Manager>.Instance.enemy.centerOfMass;

		else return null;
	}
	
	public virtual object GetHudTarget()
	{
		// Only a GROUND effect points at the summon button, and any other target gives null.
		WordEffectDescriptor effect = (WordEffectDescriptor)list[0];
		if(effect.target == WORDEFFECT_TARGET.GROUND)
			return Singleton<HudManager>.Instance.summonButton.localPosition;
		else return null;
	}
	
	public virtual string GetUsed()
	{
		if(used == null) used = new Array();
		// Joining and then clearing reports each id once. Used ids 3 and 7 give "3,7", and the
		// next call gives nothing.
		string usedids = used.Join(",");
		used.Clear();
		return usedids;
	}
	
	public virtual Array GetHint()
	{
		Array gcs = new Array();
		if(hint!=string.Empty)
		{
			int row = Random.Range(0,Singleton<HudManager>.Instance.grid.rows);
			// Unity's integer Random.Range excludes its upper bound. With 8 columns and a 3-letter
			// hint, col falls in 0 to 4, and the letters fill col through col+2 on one row.
			int col = Random.Range(0,Singleton<HudManager>.Instance.grid.cols-hint.Length);
			
			foreach(char c in hint)
			{
				GridContent gc=new GridContent(c,col,row);
				gcs.Add(gc);
				col++;
			}
		}
		hint = string.Empty;
		return gcs;
	}
	//========
	public virtual IEnumerator Load()
	{
		// The static flag stays true from the start of fetching until after the LOADED
		// notification.
		loading = true;
		foreach(WordEffectDescriptor effect in list)
		{
			if(effect.type == WORDEFFECT_TYPE.FX)
			{
				string key="Effect"+effect.param;
				yield return StartCoroutine(Singleton<LoadingManager>.Instance.loader.RetrieveData(key));
				// Assigning by key keeps one entry when two FX effects in one list share a param.
				effects[key]=Singleton<LoadingManager>.Instance.loader.LoadData(key);
			}
		}
		// The package is closed once, after all fetches. Only then is the manager told that
		// loading has ended.
		Singleton<LoadingManager>.Instance.loader.ClosePackage();
		
		Singleton<Manager>.Instance.OnNotify(NOTIFICATION.LOADED);
		loading = false;
	}
}
