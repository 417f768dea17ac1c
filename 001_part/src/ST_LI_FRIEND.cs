/*
 * Serializable enum of friend list modes; NONE is zero, so unset fields default to it.
 */
using UnityEngine;

[System.Serializable]
public enum ST_LI_FRIEND {
	NONE,
	GETLIST,
	ACCEPTLIST,
	SEEKLIST,
	HELPER_F,
	HELPER_C,
}
