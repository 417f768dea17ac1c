/// <summary>
/// Game loop states. Explicit values keep serialized fields stable if members are reordered.
/// </summary>
[System.Serializable]
public enum GAME_STATE
{
	PAUSED	= 0,
	IDLE	= 1,
	INTRO	= 2,
	WAIT	= 3,
	ATTACK	= 4,
	DAMAGE	= 5,
	DEATH	= 6,
	WALK	= 7,
	NEXT_ENEMY	= 8,
	STORY	= 9,
	ANIMATION	= 10,
	ATTACKER_SETUP	= GAME_OVER,	// the attack buffer hands the character its attack: GAME_OVER runs EnemyDamage
	BATTLE_LOSE	= 12,
	BATTLE_WIN	= 13,
	BOOT	= 14,
	GACHA	= 15,
	GAME	= 16,
	GAME_OVER	= 17,
	NEXT_WAVE	= 18,
	QUEST_SELECT	= 19,
	TEASET	= QUEST_SELECT,	// a battle loaded: the party walks in
	TITLE	= 21,
	START	= GAME,
	RESULT	= BATTLE_LOSE,	// a resumed battle without HP
}
