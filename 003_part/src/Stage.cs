/*
 * Decodes a stage byte blob and holds the current quest's progress in static state. Init reads two
 * one-byte-length strings and a quest count, then one header per quest; each record starts with a
 * short giving its length, which lets the code skip a whole record. Load walks that blob again to
 * reach currentQuest and decodes the full record, adjusting the colour thresholds and flattening
 * the waves into arrays. GetNextEnemy and GetNextQuest then move through them. A separate enemies
 * table, indexed by CreateIndexes, must exist before Load reads any waves, and the patterns table
 * feeds the drop rolls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Stage
{
	[System.NonSerialized]
	public static byte[] patterns = null;
	
	[System.NonSerialized]
	public static byte[] enemies = null;
	
	[System.NonSerialized]
	public static Hashtable enemyIndexes = null;
	
	/// <summary>
	/// Kept from Init so that Load can seek back into the blob.
	/// </summary>
	[System.NonSerialized]
	private static byte[] data = null;

    [System.NonSerialized]
	public static QuestDescriptor[] headers = null;

    [System.NonSerialized]
	public static QuestDescriptor current = null;
	
	[System.NonSerialized]
	public static int currentStage = 0;
	
    [System.NonSerialized]
	public static int currentQuest = 0;

    [System.NonSerialized]
	public static int currentEnemy = 0;

	[System.NonSerialized]
	public static Hashtable netscore = null;

	/// <summary>
	/// Added to each raw colour weight in Load before any doubling.
	/// </summary>
	[System.NonSerialized]
	public static float increaseColorRate = 0;

    [System.NonSerialized]
	static ArrayList enemyList = null;

	[System.NonSerialized]
	public static float timer;

    [System.NonSerialized]
	static int quest_count = 0;

	[System.NonSerialized]
	public static string background = "";
	[System.NonSerialized]
	public static string opening = "";

	public static void Init(byte[] d)
	{
		enemyList = new ArrayList();
		data = d;
		int ptr = 0;
		background = Utils.ReadString(data, ptr);
		// Strings are stored as a length byte followed by the text, so the pointer skips the
		// length plus one.
		ptr += data[ptr] + 1;
		opening = Utils.ReadString(data, ptr);
		ptr += data[ptr] + 1;
		quest_count = data[ptr ++];
		
		headers = new QuestDescriptor[quest_count];
		for(int i=0;i<quest_count;i++)
		{
			headers[i] = LoadHeader(ptr);
			// The record's leading short is its full length, which moves the pointer to the next
			// header.
			ptr += Utils.ReadShort(data, ptr);
		}
	}
	
	public static QuestDescriptor LoadHeader(int ptr)
	{
		QuestDescriptor q = new QuestDescriptor();
		// These two steps skip the record's two-byte length.
		++ ptr;
		++ ptr;
		q.id = Utils.ReadInt(data, ptr);
		ptr += 4;
		q.name = Utils.ReadUnicode(data, ptr);
		// The name's count byte gives a number of two-byte characters, so a five-character name
		// takes 11 bytes.
		ptr += 2 * data[ptr] + 1;
		q.time = Utils.ReadShort(data, ptr);
		ptr += 2;
		q.difficulty = data[ptr ++];
		q.ap = data[ptr ++];
		q.category = data[ptr ++];
		q.genre = data[ptr ++];
		q.type = data[ptr ++];
		q.handicap = data[ptr ++];
		q.handicap_param = data[ptr ++];
		q.condition = Utils.ReadInt(data, ptr);
		ptr += 4;
		q.chapter = data[ptr ++];
		q.episode = data[ptr ++];
		q.reward_type = data[ptr ++];
		q.reward_id = Utils.ReadShort(data, ptr);
		ptr += 2;
		q.reward_amount = Utils.ReadInt(data, ptr);
		ptr += 4;
		q.prob_red = data[ptr ++];
		// The colour fields are stored as running thresholds, in the same way as Settings.Init
		// builds its defaults.
		q.prob_yellow = q.prob_red + data[ptr ++];
		q.prob_purple = q.prob_yellow + data[ptr ++];
		q.prob_green = q.prob_purple + data[ptr ++];
		q.exp = Utils.ReadShort(data, ptr);
		ptr += 2;
		q.money = Utils.ReadShort(data, ptr);
		ptr += 2;
		q.money_boss = Utils.ReadShort(data, ptr);
		ptr += 2;
		q.crystal_small = data[ptr ++];
		q.crystal_medium = data[ptr ++];
		q.crystal_big = data[ptr ++];
		q.opening = Utils.ReadString(data, ptr);
		ptr += data[ptr] + 1;
		q.ending = Utils.ReadString(data, ptr);
		ptr += data[ptr] + 1;
		q.hidden = (data[ptr ++] == 1);
		return q;
	}
	
	

	public static void Load(bool reload, bool questItem)
	{
		netscore = null;
		enemyList.Clear();
		
		// A quest index of -1 builds a blank descriptor with no waves and no time instead of
		// reading the blob.
		if(currentQuest == -1)
		{
			current = new QuestDescriptor();
			current.time = 0;
			current.difficulty = 0;
			current.waves = null;
			// On a reload, currentEnemy keeps its value, so play resumes at the same wave.
			if(!reload)
				currentEnemy = 0;
			timer = 0;
		}
		else
		{
			// This skips the two strings and the count byte, then every earlier record by its
			// length, using the same layout that Init reads.
			int ptr = 0;
			ptr += data[ptr] + 1;
			ptr += data[ptr] + 1;
			++ ptr;
	
			for(int i=0;i<currentQuest;i++)
				ptr += Utils.ReadShort(data, ptr);
				
			++ ptr;
			++ ptr;
			
			current = new QuestDescriptor();
			current.id = Utils.ReadInt(data, ptr);
			ptr += 4;
			current.name = Utils.ReadUnicode(data, ptr);
			ptr += 2 * data[ptr] + 1;
			current.time = Utils.ReadShort(data, ptr);
			ptr += 2;
			current.difficulty = data[ptr ++];
			current.ap = data[ptr ++];
			current.category = data[ptr ++];
			current.genre = data[ptr ++];
			current.type = data[ptr ++];
			current.handicap = data[ptr ++];
			current.handicap_param = data[ptr ++];
			current.condition = Utils.ReadInt(data, ptr);
			ptr += 4;
			current.chapter = data[ptr ++];
			current.episode = data[ptr ++];
			current.reward_type = data[ptr ++];
			current.reward_id = Utils.ReadShort(data, ptr);
			ptr += 2;
			current.reward_amount = Utils.ReadInt(data, ptr);
			ptr += 4;
			
			float coef = 1;
			if(questItem)
				coef = 2f;
			
			// For example, a raw red of 5 with a rate of 1 and a quest item gives (5 + 1) × 2 =
			// 12. If handicap bit 0 is set, red becomes 0 and its band is empty.
			current.prob_red = (int)((data[ptr ++] + increaseColorRate) * coef) ;
			if(((current.handicap_param >> 0) & 1) == 1)
				current.prob_red = 0;
			current.prob_yellow = (int)(current.prob_red + (data[ptr ++] + increaseColorRate) * coef) ;
			// Bits 1 to 3 empty their colour's band by setting the threshold equal to the previous
			// one.
			if(((current.handicap_param >> 1) & 1) == 1)
				current.prob_yellow = current.prob_red;
			current.prob_purple = (int)(current.prob_yellow + (data[ptr ++] + increaseColorRate) * coef) ;
			if(((current.handicap_param >> 2) & 1) == 1)
				current.prob_purple = current.prob_yellow;
			current.prob_green = (int)(current.prob_purple + (data[ptr ++] + increaseColorRate) * coef) ;
			if(((current.handicap_param >> 3) & 1) == 1)
				current.prob_green = current.prob_purple;
			
			current.exp = Utils.ReadShort(data, ptr);
			ptr += 2;
			current.money = Utils.ReadShort(data, ptr);
			ptr += 2;
			current.money_boss = Utils.ReadShort(data, ptr);
			ptr += 2;
			current.crystal_small = data[ptr ++];
			current.crystal_medium = data[ptr ++];
			current.crystal_big = data[ptr ++];
			current.opening = Utils.ReadString(data, ptr);
			ptr += data[ptr] + 1;
			current.ending = Utils.ReadString(data, ptr);
			ptr += data[ptr] + 1;
			current.hidden =(data[ptr ++] == 1);
			// Each wave holds an enemy count, two header bytes, then a two-byte id and three bytes
			// per enemy, all added to one flat array. A wave with two enemies therefore holds 2 +
			// 2 × 4 = 10 entries.
			int waveCount = data[ptr ++];
			current.waves = new UnityScript.Lang.Array[waveCount];
			for(int i=0;i<waveCount;i++)
			{
				current.waves[i] = new UnityScript.Lang.Array();
				int enemyCount = data[ptr ++];
				current.waves[i].Add(data[ptr ++]);
				current.waves[i].Add(data[ptr ++]);
				for(int j=0;j<enemyCount;j++)
				{
					int eid = Utils.ReadShort(data, ptr); 
					ptr += 2;
					
					current.waves[i].Add(eid);
					// This needs enemyIndexes from CreateIndexes; each mapped value is added once.
					if(!enemyList.Contains(GetEnemyId(eid)))
						enemyList.Add(GetEnemyId(eid));
					
					current.waves[i].Add(data[ptr ++]);
					current.waves[i].Add(data[ptr ++]);
					current.waves[i].Add(data[ptr ++]);
				}
			}
		
			if(!reload)
				currentEnemy = 0;
			timer = current.time;
		}
	}

	public static UnityScript.Lang.Array GetNextEnemy()
	{
		UnityScript.Lang.Array res = null;
		// Returns null once every wave has been handed out.
		if(currentEnemy < current.waves.Length)
        {
            res = current.waves[currentEnemy];
            currentEnemy ++;
        }
		return res;
	}
	
	/// <summary>
	/// Moving past the last quest resets both counters to 0 and returns false.
	/// </summary>
	public static bool GetNextQuest()
	{
	 	currentQuest ++;
		if(currentQuest < quest_count) 
			return true;
		else
		{
			currentStage = 0;
			currentQuest = 0;
			return false;
		}
	}

	public static int GetQuestCount()=>quest_count;

	public static int GetEnemyCount()=>current.waves.Length;

	public static int GetEnemyIndex()=>currentEnemy;

	public static void ResetNetScore()
	{
		if(netscore==null)
			netscore=new Hashtable();
		else
			netscore.Clear();
	}

	/// <summary>
	/// The scores are keyed by the quest's header id; a missing key yields null from the Hashtable.
	/// </summary>
	public static object GetNetScore(int quest)=>netscore[headers[quest].id];
	
	public static int[] GetEnemyList() {
		enemyList.Sort();
		int[] result = new int[enemyList.Count];
		int i=0;
		foreach(int x in enemyList) {
			result[i++]=x;	
		}
		return result;
	}

	public static object PickupBonus()
	{
		// Because the tests use >, a roll equal to a threshold belongs to that colour. With
		// thresholds 5, 7, 12 and 17, rolls 0 to 5 give FIRE, 6 to 7 THUNDER, 8 to 12 WATER, 13 to
		// 17 TREE, and higher rolls give the boxed -1.
		int pick = Random.Range(0, 100);
		if(pick > (current!=null?current.prob_red:Settings.defaultProbaRed))
		{
			if(pick > (current!=null?current.prob_yellow:Settings.defaultProbaYellow))
			{
				if(pick > (current!=null?current.prob_purple:Settings.defaultProbaPurple))
				{
					if(pick > (current!=null?current.prob_green:Settings.defaultProbaGreen))
						return -1;
					else
						return BONUS_TYPE.TREE;
				}
				else
					return BONUS_TYPE.WATER;
			}
			else
				return BONUS_TYPE.THUNDER;
		}
		else
			return BONUS_TYPE.FIRE;
	}

	public static object PickupBonusColorOnly()
	{
		// The roll is limited to the range from 0 to the green threshold, so it lands in one of
		// the colour bands.
		float pick = Random.Range(0f, current!=null?current.prob_green:Settings.defaultProbaGreen);
		if(pick > (current!=null?current.prob_red:Settings.defaultProbaRed))
		{
			if(pick > (current!=null?current.prob_yellow:Settings.defaultProbaYellow))
			{
				if(pick > (current!=null?current.prob_purple:Settings.defaultProbaPurple))
				{
					if(pick > (current!=null?current.prob_green:Settings.defaultProbaGreen))
						return -1;
					else
						return BONUS_TYPE.TREE;
				}
				else
					return BONUS_TYPE.WATER;
			}
			else
				return BONUS_TYPE.THUNDER;
		}
		else
			return BONUS_TYPE.FIRE;
	}

    public static float PatternMax(int pattern)
    {
		float sum=0;
        // Each pattern, counted from 1, holds patternStride shorts in hundredths; with a stride of
        // 10, pattern 2 starts at byte 20. The result is the total of all its chances.
        for(int i = Settings.patternStride - 1; i >= 0; i --)
		    sum += Utils.ReadShort(patterns, (pattern - 1) * Settings.patternStride * 2 + i * 2) * 1f / 100;

		return sum;
	}
	
	public static int PickupDrop(int pattern, bool questItem, float chances)
	{
		float pick = Random.Range(0f, chances);
		float cumul=0;
		float bottom=0;
		float val = 0;
		// Slots are walked from highest to lowest, and the slot number (i + 1) is returned once
		// the running total reaches the roll; 0 means nothing dropped.
		for(int i = Settings.patternStride - 1; i >= 0; i --)
		{
			val = Utils.ReadShort(patterns, (pattern - 1) * Settings.patternStride * 2 + i * 2) * 1f / 100;
			// With a quest item, slots 5 and up count double, and the extra is taken back from the
			// lower nonzero slots. For example, a slot-5 value of 3 adds 6 and leaves 3 to repay;
			// a slot-4 value of 2 adds nothing and leaves 1; a slot-3 value of 4 then adds 3.
			if(questItem && i >=5){
				cumul+=val*2;
				bottom+=val;
			}
			else if(questItem && i < 5 && val > 0 && bottom > 0){
				if(bottom>val)
					bottom-=val;
				else{
					cumul+=val-bottom;
					bottom=0;
				}
			}
			else
				cumul+=val;
			
			if(pick <= cumul  )
				return i + 1;
		}
		
		return 0;
	}

	public static void CreateIndexes()
	{
		enemyIndexes = new Hashtable();
		// Byte 0 of the enemies table is the record size, and records start at byte 1, each
		// beginning with a two-byte id that maps to its offset.
		int ptr = 1;
		while(ptr < enemies.Length)
		{
			enemyIndexes.Add(Utils.ReadShort(enemies, ptr), ptr);
			ptr += enemies[0];
		}
	}

	public static EnemyDescriptor GetEnemyParams(EnemyDescriptor e)
	{
		int id=(int)enemyIndexes[e.id];
		// Record layout after the id: attribute 1 byte, hp 4, attack 2, defense 2, turn 1, dropId
		// 2, view 2, scale 1.
		id += 2;
		e.attribute = enemies[id++];
		e.hp = Utils.ReadInt(enemies, id);
		id += 4;
		e.attack = Utils.ReadShort(enemies, id);
		id += 2;
		e.defense = Utils.ReadShort(enemies, id);
		id += 2;
		e.turn = enemies[id ++];
		e.dropId = Utils.ReadShort(enemies, id);
		id += 2;
		e.view = Utils.ReadShort(enemies, id);
		id += 2;
		
		// Scale is stored as a percentage, so 150 becomes 1.5.
		e.scale = enemies[id ++] * 1f / 100;
		return e;
	}

	public static int GetEnemyId(int id)
	{
		id = (int)enemyIndexes[id];
		// Offset 14 is the field that GetEnemyParams stores as view, so the ids that Load collects
		// are view values.
		id += 14;
		return Utils.ReadShort(enemies, id);
	}
}
