/// <summary>
/// Notification ids are explicit; add new ones after WORD_EFFECT_LOADED.
/// </summary>
[System.Serializable]
public enum NOTIFICATION
{
	ENEMY_HIT	= 0,
	ENEMY_DESTROYED	= 1,
	PLAYER_HIT	= 2,
	HIDE_SUMMON	= 3,
	SELECTION_AVAILABLE	= 4,
	ENEMY_SPAWNED	= 5,
	GRID_RELOADED	= 6,
	ZOOMIN	= 7,
	ZOOMOUT	= 8,
	WORD_EFFECT_LOADED	= 9,
	ATTACK_FINISH	= 10,
	ATTACK_LAND	= 11,
	ATTACK_PERFORM	= 12,
	BATTLE_END	= 13,
	BEGIN_FEVER	= 14,
	ENEMY_ATTACK	= 15,
	INPUT_UNLOCK	= 16,
	KILLED	= 17,
	LOADED	= ZOOM_TO_TARGET,	// a special word's effects are loaded: the camera goes to its target
	ON_FOCUSED	= BATTLE_END,	// the camera is on the target: the word's effects play
	ON_UNFOCUSED	= BEGIN_FEVER,	// the camera is back: the timer and the grid return
	OPEN_HUD	= 21,
	REFRESH	= 22,
	START_TIMER	= 23,
	WAIT	= 24,
	ZOOM_TO_TARGET	= 25,
	ATTACK	= ATTACK_FINISH,	// each Impact; ATTACK_FINISH waits for impactCount 0
	HIT	= ENEMY_ATTACK,	// after ReceiveAttack: flash and lastEnemyDamage
	POISION	= ENEMY_ATTACK,
}
