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
}
