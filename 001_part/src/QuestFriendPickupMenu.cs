/*
 * Friend selection screen. Start adds a title prefab and fires the friend tutorial trigger.
 * SelectFriend commits NetManager's recommended friend and then launches the quest.
 */
using UnityEngine;
using System;

[Serializable]
public class QuestFriendPickupMenu : MonoBehaviour
{
	public Transform pl_title;

	public virtual void Start()
	{
		setTitle();
		TutorialManager.Trigger(TUTO_TRIGGER.FRIEND);
	}

	public virtual void setTitle()
	{
		// The title string sent next has one character per line, so it reads vertically.
		pl_title = Singleton<PrefabPool>.Instance.AddTo("QuestTitle", transform, Vector3.one, Vector3.zero);
		((Component)pl_title).gameObject.SendMessage("setTitle", (object)"助\nっ\n人\n選\n択");
	}

	public virtual void SelectFriend(string id)
	{
		// Order matters here. friendData is looked up in friendList before the list is cleared,
		// then the QUEST action runs and the HUD is marked as in transition.
		Singleton<NetManager>.Instance.selectedFriend = Singleton<NetManager>.Instance.recommendedFriend;
		NetManager instance = Singleton<NetManager>.Instance;
		object obj = Singleton<NetManager>.Instance.friendList[Singleton<NetManager>.Instance.selectedFriend];
		if (!(obj is UnitDescriptor))
		{
			obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnitDescriptor));
		}
		instance.friendData = (UnitDescriptor)obj;
		Singleton<NetManager>.Instance.friendList.Clear();
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.QUEST);
		Singleton<HudManager>.Instance.transition = true;
	}

	public virtual void OnPressBack()
	{
		Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.BACK_TO_DESTINATION);
	}

	public virtual void Main()
	{
	}
}
