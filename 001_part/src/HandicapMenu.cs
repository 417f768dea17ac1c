/*
 * Lists the restriction rules in the current quest's header and checks whether the player's setup
 * breaks them. handicap picks the kind of rule, and handicap_param gives either a value or a bit
 * mask. Any break leaves the unclear label showing and starts the button as unavailable. The
 * HudManager transition flag is cleared at the end in every case.
 */
using UnityEngine;
using static BinaryLoader;

[System.Serializable]
public class HandicapMenu : MonoBehaviour
{
	public UILabel	rule;
	public UILabel	unclear;
	public GenericButton button;
	
	/// <summary>
	/// Both lists are indexed by bit position in handicap_param.
	/// </summary>
	string[]	attr_list = new string[]{"火", "水", "雷", "木", "闇", "光"};
	string[]	weap_list = new string[]{"剣", "鈍", "槍", "弓", "銃"};
	
	public virtual void Start()
	{	
		rule.text	=	string.Empty;
		bool	result	=	true;
		
		if(Stage.headers[Stage.currentQuest].handicap == 1 ) {
			// The text id is 171 + param - 9, so param 9 gives text 171 and param 10 gives 172;
			// this kind never marks a break.
			rule.text += Text.Fetch(171 + Stage.headers[Stage.currentQuest].handicap_param-9) + "\n";
			unclear.enabled = false;
		}else if(Stage.headers[Stage.currentQuest].handicap == 2) {
			for(int i=0; i < 4; i++) {
				// Bit i picks text 178+i: param 5 (binary 101) adds texts 178 and 180; no check is
				// made here.
				if( ((Stage.headers[Stage.currentQuest].handicap_param >> i) & 1) == 1) rule.text += Text.Fetch(178 + i) + "\n";
			}
		}else if(Stage.headers[Stage.currentQuest].handicap == 3) {
			for(int i=0; i < 6; i++) {
				if( ((Stage.headers[Stage.currentQuest].handicap_param >> i) & 1) == 1) {
					rule.text += Text.Fetch(182).Replace("$", attr_list[i]) + "\n";
					// Attributes are counted from 1, so bit 0 matches attribute 1. The rule is
					// broken if the character, the selected set's spirit unit or the friend has a
					// forbidden attribute.
					if( (int)Singleton<Manager>.Instance.chara.attribute == i+1 ||
						Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[Singleton<HudManager>.Instance.selectedSet].spirit_unit_id].attribute == i+1 ||
						(int)Singleton<NetManager>.Instance.friendData.attribute == i+1 ) result = false;
				}
			}
		}else if(Stage.headers[Stage.currentQuest].handicap == 4) {
			for(int i=0; i < 5; i++) {
				if( ((Stage.headers[Stage.currentQuest].handicap_param >> i) & 1) == 1) {
					rule.text += Text.Fetch(183).Replace("$", weap_list[i]) + "\n";
					// weapon_type is compared with i directly, so bit 0 matches weapon type 0;
					// only the selected set's weapon unit is checked.
					if( Singleton<NetManager>.Instance.db.units()[(int)Singleton<NetManager>.Instance.db.sets()[Singleton<HudManager>.Instance.selectedSet].weapon_unit_id].weapon_type == i)
						result = false;
				}
			}
		}else if(Stage.headers[Stage.currentQuest].handicap == 5) {
			rule.text += Text.Fetch(184).Replace("$", "" + Stage.headers[Stage.currentQuest].handicap_param) + "\n";
			// The player's level must be at least handicap_param.
			if( Singleton<NetManager>.Instance.db.status().level < Stage.headers[Stage.currentQuest].handicap_param) result = false;
		}
		
		// When the rules are kept, the unclear label is hidden; otherwise the button starts
		// unavailable.
		if(result) unclear.enabled = false;
		else button.availabledAtStart = false;
		Singleton<HudManager>.Instance.transition	=	false;
	}
	
	public virtual void Update()
	{
	}
}
