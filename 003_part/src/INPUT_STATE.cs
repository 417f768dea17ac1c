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
}
