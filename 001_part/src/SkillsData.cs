/*
 * Asset holding a word list and skill descriptors, used to run a skill at a level when its filter
 * matches and to price it.
 */
using UnityEngine;

[System.Serializable]
public class SkillsData : ScriptableObject
{
	public string[] wordList;
	public SkillDescriptor[] skillList;

	public virtual void Execute (int id, SKILL_EXECUTE_FILTERS filter, int level)
	{
		if (id > 0 && skillList [id].filter == filter) {
			skillList [id].Execute (level);
		}
	}
	
	public virtual float GetCost (int id, int level)
	{
		// Id 0 costs nothing; otherwise entry id - 1 is used, e.g. cost 10, levelModifier 2, level
		// 3 gives 4.
		return id == 0 ? 0 : skillList [id - 1].cost - level * skillList [id-1].levelModifier;
	}
}
