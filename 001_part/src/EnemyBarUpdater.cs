/*
 * Each frame copies one value of the EnemyController handed to Init into this object's gauge or
 * label, chosen by type: the HP display or the timer as a fill amount, or the attack count as
 * text; Init must run before Update.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBarUpdater : MonoBehaviour {
public ENEMY_GAUGE_TYPE type;
private EnemyController parent;
private UIFilledSprite gauge;
private UILabel label;

public void Init ( Transform obj ) {
	parent = obj.GetComponent<EnemyController>();
}

public void Start () {
	gauge = GetComponent<UIFilledSprite>();
	label = GetComponent<UILabel>();
}

public void Update () {
	if ( type == ENEMY_GAUGE_TYPE.HP ){
		gauge.fillAmount = parent.hpDisplay;

	}else if ( type == ENEMY_GAUGE_TYPE.TIME ){
		gauge.fillAmount = parent.GetTimer();

	}else if ( type == ENEMY_GAUGE_TYPE.COUNTER ){
		label.text = "" + parent.atkCount;
	}
}
}
