/// <summary>
/// Drag directions follow the press and release states, numbered 4 to 7.
/// </summary>
[System.Serializable]
public enum INPUT_STATE
{
	WAIT	= 0,
	PRESS	= 1,
	PRESSED	= 2,
	RELEASE	= 3,
	DRAG_LEFT	= 4,
	DRAG_RIGHT	= 5,
	DRAG_UP	= 6,
	DRAG_DOWN	= 7,
	DOWN	= 8,
	EMPTY	= 9,
	KEEP	= 10,
	UP	= 11,
	DEFAULT	= EMPTY,	// no input
	GAMEOVER	= EMPTY,	// HudManager opens the game-over window on the second such frame
	DECIDABLE	= UP,	// a tap
	MOVE_UP	= DRAG_UP,
	MOVE_DOWN	= DRAG_DOWN,
	MOVE_LEFT	= DRAG_LEFT,
	MOVE_RIGHT	= DRAG_RIGHT,
}
