/*
 * Keeps a list of active effect ids with a parallel list of remaining turn counts, and shows one
 * effect at a time, moving to the next every two seconds of TimeManager time. AddEffect appends a
 * new id and shows it. UpdateTurn counts turns down and expires effects through RemoveEffectAt,
 * which also reverts the character's state modifier. Once the list is empty the whole icon object
 * is destroyed.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class EffectIcon : MonoBehaviour
{
public UISprite bg;
public UISprite icon;
public UISprite label;
public string[] code;
public WORDEFFECT_TYPE[] inverseCode;
public int[] energyParticles;
public int playerLimit;
private float timer;
private float duration = 2f;
public Array list;
public Array timers;
public int pointer;

public void Start (){
	if (list == null) list = new Array();
	if (timers == null) timers = new Array();
	timer = duration;
}

public void Update (){
	timer = timer - TimeManager.deltaTime;

	if ( timer <= 0 ){
		timer = duration;
		OnChange();
	}
}

public void UpdateTurn (){
	int index = 0;

	// index only advances when nothing was removed, because RemoveAt shifts the next entry into
	// the current slot.
	while ( index < timers.length ) {
		int t = (int)timers[index];
		// A turn count of zero or less is never decremented, so that effect stays until it is
		// removed by id or by RemoveAll.
		if ( t > 0 ){
			t--;
			timers[index] = t;

			if ( t <= 0 ){
				RemoveEffectAt(index);
				continue;
			}
		}

		index++;
	}
}

public void RemoveAll (){
	while ( timers.length > 0 ) {
		RemoveEffectAt(0);
	}
}

public void SetEffect ( int t ){
	string prefix = "";
	// Ids at or above playerLimit use the "p-" sprite set; for example, playerLimit 5 and t 6 give
	// "p-effect-" + code[6] + "-pop".
	if ( t >= playerLimit ) prefix = "p-";

	bg.spriteName = prefix + "effect-" + code[t] + "-pop";
	icon.spriteName = prefix + "effect-" + code[t] + "-icon";
	icon.MakePixelPerfect();
	label.spriteName = prefix + "effect-" + code[t] + "-name";
	label.MakePixelPerfect();

	if ( energyParticles[t] > -1 ){
		Singleton<Manager>.Instance.chara.Energy(energyParticles[t]);
	}
}


public bool Contain ( int t ){
	foreach( object item in list ) {
		if ( (int)item == t ) return true;
	}
	return false;
}

public void AddEffect ( int t, int d ){
	if (list == null) list = new Array();
	if (timers == null) timers = new Array();

	// An id that is already present is ignored and keeps its old turn count.
	if ( !Contain(t)){
		list.Add(t);
		timers.Add(d);
		pointer = list.length - 1;
		SetEffect((int)list[pointer]);

		timer = duration;
		BroadcastMessage("Reset");
	}
}

public void RemoveEffect ( int t ){
	int index = 0;

	foreach( object item in list ) {
		int i = (int)item;
		if ( i == t ){
			list.RemoveAt(index);
			timers.RemoveAt(index);
			break;
		}

		index++;
	}

	if ( list.length == 0 ){
		GameObject.Destroy(gameObject);
	}
}

public void RemoveEffectAt ( int idx ){
	WordEffectDescriptor descriptor = new WordEffectDescriptor();
	descriptor.type = inverseCode[(int)list[idx]];
	Singleton<Manager>.Instance.chara.AddStateModifier(descriptor, false);

	list.RemoveAt(idx);
	timers.RemoveAt(idx);

	if ( list.length == 0 ){
		GameObject.Destroy(gameObject);
	}
}

public void OnChange (){
	// The last effect gone (the ice broken), the icon goes at the frame's end: nothing to show.
	if ( list.length == 0 ) return;
	if ( pointer < list.length - 1 ) pointer++;
	else pointer = 0;

	SetEffect((int)list[pointer]);
}
}
