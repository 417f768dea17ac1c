/*
 * Fills a list of friend and candidate rows by cloning a template, and handles picking one of
 * them. AddFriend and AddCandidate each set the name, avatar, last-play and level widgets plus the
 * button message to the player id, then clone the template under the table; they differ only in
 * whether the friend icon is shown and in a tutorial limit on candidates. CloseList finishes the
 * list by broadcasting the modal layer to all rows and laying them out. SelectFriend uses the id
 * carried by a row to pull that player's data from NetManager and move on.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class FriendPickUp : MonoBehaviour
{
    public Transform template;
    public UITable content;
    public UILabel nameLbl;
    public UISprite iconChar;
    public UILabel lastPlay;
    public UILabel level;
    public GenericButton message;
    public UISprite iconFriend;
    /// <summary>
    /// Running suffix for clone names, starting at 1000 and shared by friends and candidates, so
    /// rows are named in creation order.
    /// </summary>
    int counter;

    public FriendPickUp()
    {
        counter = 1000;
    }

    public void Start()
    {
        // Clears the transition flag so the Escape handling in Update works while this list is
        // open.
        Singleton<HudManager>.Instance.transition = false;
    }

    public void Update()
    {
        // Escape closes the modal only when no screen change is under way and no tutorial is
        // active.
        if (!Singleton<HudManager>.Instance.transition && !TutorialManager.activated)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                Singleton<ModalManager>.Instance.Hide();
        }
    }

    public void AddFriend(
        string id,
        string name,
        int lvl,
        int avatar,
        string last)
    {
        nameLbl.text = name;
        iconChar.spriteName = RuntimeServices.op_Addition(string.Empty, avatar);
        lastPlay.text = last;
        level.text = RuntimeServices.op_Addition("Lv ", lvl);
        // The friend icon is what sets a friend row apart from a candidate row, which hides it.
        iconFriend.gameObject.SetActive(true);
        // The row's button will send this player id, which arrives in SelectFriend.
        message.customMessage = id;

        Transform clone = (Transform)Instantiate(template);
        clone.parent = content.transform;
        clone.name = RuntimeServices.op_Addition(string.Empty, counter++);
        clone.localScale = Vector3.one;
        // Only z is changed, placing each row slightly in front of the table while keeping its x
        // and y.
        float z = -0.1f;
        Vector3 localPosition = clone.localPosition;
        localPosition.z = z;
        clone.localPosition = localPosition;
        clone.gameObject.SetActive(true);
    }

    public void AddCandidate(
        string id,
        string name,
        int lvl,
        int avatar,
        string last)
    {
        // In the tutorial only rows named 1000 to 1002 are made: once three rows exist, counting
        // friends too, counter is 1003 and further candidates are skipped.
        if (TutorialManager.activated && counter >= 1003)
            return;
        nameLbl.text = name;
        iconChar.spriteName = RuntimeServices.op_Addition(string.Empty, avatar);
        lastPlay.text = last;
        level.text = RuntimeServices.op_Addition("Lv ", lvl);
        iconFriend.gameObject.SetActive(false);
        message.customMessage = id;

        Transform clone = (Transform)Instantiate(template);
        clone.parent = content.transform;
        clone.name = RuntimeServices.op_Addition(string.Empty, counter++);
        clone.localScale = Vector3.one;

        float z = -0.1f;
        Vector3 localPosition = clone.localPosition;
        localPosition.z = z;
        clone.localPosition = localPosition;

        clone.gameObject.SetActive(true);
    }

    public void CloseList()
    {
        // DontRequireReceiver keeps the broadcast from logging errors for children without a SetID
        // method.
        content.transform.BroadcastMessage("SetID", ModalManager.layer, SendMessageOptions.DontRequireReceiver);
        content.Reposition();
        TutorialManager.Trigger(TUTO_TRIGGER.FRIEND);
    }

    public void SelectFriend(string id)
    {
        Singleton<NetManager>.Instance.selectedFriend = id;
        NetManager netManager = Singleton<NetManager>.Instance;
        // Looked up before friendList is cleared below; afterwards only friendData keeps the
        // chosen player's details.
        object val = Singleton<NetManager>.Instance.friendList[id];
        if (!(val is UnitDescriptor))
            val = RuntimeServices.Coerce(val, typeof(UnitDescriptor));
        netManager.friendData = (UnitDescriptor)val;
        Singleton<NetManager>.Instance.friendList.Clear();
        Singleton<ModalManager>.Instance.Execute(BUTTON_ACTION.FRIEND);
        // Set after the action runs, which blocks the Escape handling in Update during the screen
        // change.
        Singleton<HudManager>.Instance.transition = true;
    }

    public void Main()
    {
    }
}
