/*
 * Backs a friend search screen with an on-screen kana keyboard. Key presses append characters or
 * edit the last one in place, a delete button removes it, and every frame Update enables or
 * disables the delete and search buttons from the current text length. When search is pressed the
 * text is copied to the static key, queued as NetManager input and a friend-search connection is
 * started. The special keys A, B and C route to helpers that rewrite or extend the final
 * character.
 */
using UnityEngine;

[System.Serializable]
public class FriendSearch : MonoBehaviour
{
    /// <summary>
    /// Holds the text submitted by the last search, readable by other screens.
    /// </summary>
    [System.NonSerialized]
    public static string key;
    public UILabel keyWord;
    public UILabel lbl_explain;
    public GenericButton searchButton;
    public GenericButton deleteButton;
    public GenericButton keybord;
    /// <summary>
    /// Mirrors whether the search button is enabled, so SetAvailable is called only when the length
    /// crosses into or out of range rather than every frame.
    /// </summary>
    public bool isAvailable = false;
    /// <summary>
    /// Inclusive length range that enables search; with the defaults, lengths 6 to 12 allow it.
    /// </summary>
    public int minimumLength = 6;
    public int maximumLength = 12;

    public void Start()
    {
    }

    public void OnSet(BUTTON_ACTION act)
    {
    }

    public void OnFocus()
    {
    }

    public void Update()
    {
        int num = keyWord.text.Length;

        // Any text enables delete and hides the explanation label; empty text reverses both.
        if (1 <= num)
        {
            deleteButton.SetAvailable(true);
            lbl_explain.gameObject.SetActive(false);
        }
        else
        {
            deleteButton.SetAvailable(false);
            lbl_explain.gameObject.SetActive(true);
        }

        if (!isAvailable)
        {
            // Example with the defaults: typing the sixth character turns search on; reaching 13
            // characters or deleting back to 5 turns it off again.
            if ((minimumLength <= num) && (num <= maximumLength))
            {
                isAvailable = true;
                searchButton.SetAvailable(true);
            }
        }
        else
        {
            if ((num < minimumLength) || (maximumLength < num))
            {
                isAvailable = false;
                searchButton.SetAvailable(false);
            }
        }
    }

    public void OnButtonPressedQuery(BUTTON_ACTION act)
    {
        // Captured before the result modal is shown and the request started, so the result screen
        // can read the submitted text.
        key = keyWord.text;
        Singleton<ModalManager>.Instance.Show(
            MODAL_TYPE.NOTIFICATION_FRIENDSEARCH_RESULT,
            Singleton<ModalManager>.Instance.window,
            true);

        // The text is queued as input for the FRIEND_SEARCH connection started next.
        Singleton<NetManager>.Instance.input.Add(keyWord.text);
        StartCoroutine_Auto(
            Singleton<HudManager>.Instance.RequestConnection(
                CONNECTION_TYPE.FRIEND_SEARCH,
                HUD_STATE.NONE,
                LOADING_TYPE.NONE));
    }

    public void OnButtonPressedHelp(BUTTON_ACTION act)
    {
        Singleton<ModalManager>.Instance.Show(
            MODAL_TYPE.NOTIFICATION_FRIENDSEARCH_HELP,
            Singleton<ModalManager>.Instance.window,
            true);
    }

    public void OButtonPressedDelete()
    {
        Debug.Log("-- OButtonDelete --");
        int num = keyWord.text.Length;

        // Drops the final character; on empty text nothing changes.
        if (1 <= num)
            keyWord.text = keyWord.text.Substring(0, num - 1);
    }

    public void OnKeyPressed(string word)
    {
        Debug.Log("-- OnKeyPressed --" + word);

        // A, B and C are command keys handled by the helpers below; any other string is appended
        // as typed text.
        if (word == "A")
        {
            Debug.Log("pressed - A");
            convertVoicedSoundMark();
        }
        else if (word == "B")
        {
            Debug.Log("pressed - B");
            convertToLowerChar();
        }
        else if (word == "C")
        {
            Debug.Log("pressed - C");
            addNobasi();
        }
        else
        {
            int num = keyWord.text.Length;

            // Appends only while the length is under 13, so the text can reach 13 characters at
            // most, one past the default maximum, which leaves search disabled.
            if (num < 13)
                keyWord.text = keyWord.text + word;
        }
    }

    public void addNobasi()
    {
        // "ー" is not added as the first character; any other state appends it.
        if (0 < keyWord.text.Length)
        {
            keyWord.text = keyWord.text + "ー";
        }
        else
        {
            Debug.Log(" -// Its First Char. no add - //-");
        }
    }

    public void convertToLowerChar()
    {
        int num = keyWord.text.Length;
        if (0 < num)
        {
            // Only the last character is examined and replaced; the rest of the text is kept as
            // prefix.
            string end = keyWord.text.Substring(num - 1, 1);
            string prefix = keyWord.text.Substring(0, num - 1);

            // Each large form maps to its small form and back, so pressing B twice restores the
            // original, e.g. "つ" becomes "っ" then "つ". Characters with no pair are left as is.
            if (end == "あ") keyWord.text = prefix + "ぁ";
            else if (end == "い") keyWord.text = prefix + "ぃ";
            else if (end == "う") keyWord.text = prefix + "ぅ";
            else if (end == "え") keyWord.text = prefix + "ぇ";
            else if (end == "お") keyWord.text = prefix + "ぉ";
            else if (end == "つ") keyWord.text = prefix + "っ";
            else if (end == "や") keyWord.text = prefix + "ゃ";
            else if (end == "ゆ") keyWord.text = prefix + "ゅ";
            else if (end == "よ") keyWord.text = prefix + "ょ";
            else if (end == "ぁ") keyWord.text = prefix + "あ";
            else if (end == "ぃ") keyWord.text = prefix + "い";
            else if (end == "ぅ") keyWord.text = prefix + "う";
            else if (end == "ぇ") keyWord.text = prefix + "え";
            else if (end == "ぉ") keyWord.text = prefix + "お";
            else if (end == "っ") keyWord.text = prefix + "つ";
            else if (end == "ゃ") keyWord.text = prefix + "や";
            else if (end == "ゅ") keyWord.text = prefix + "ゆ";
            else if (end == "ょ") keyWord.text = prefix + "よ";
            else
            {
                Debug.Log(" -// Its not able to Lower Char.//-");
            }
        }
        else
        {
            Debug.Log(" -// Its First Char. no convert Lower //-");
        }
    }

    public void convertVoicedSoundMark()
    {
        int num = keyWord.text.Length;
        if (0 < num)
        {
            // Same last-character split as convertToLowerChar, so edits apply only to the end of
            // the text.
            string end = keyWord.text.Substring(num - 1, 1);
            string prefix = keyWord.text.Substring(0, num - 1);

            // Each press steps the final kana through a cycle: two-step ones such as "か" to "が"
            // and back, and a three-step cycle for the は row, e.g. "は" to "ば" to "ぱ" and back to
            // "は". Other characters are left unchanged.
            if (end == "か") keyWord.text = prefix + "が";
            else if (end == "き") keyWord.text = prefix + "ぎ";
            else if (end == "く") keyWord.text = prefix + "ぐ";
            else if (end == "け") keyWord.text = prefix + "げ";
            else if (end == "こ") keyWord.text = prefix + "ご";
            else if (end == "さ") keyWord.text = prefix + "ざ";
            else if (end == "し") keyWord.text = prefix + "じ";
            else if (end == "す") keyWord.text = prefix + "ず";
            else if (end == "せ") keyWord.text = prefix + "ぜ";
            else if (end == "そ") keyWord.text = prefix + "ぞ";
            else if (end == "た") keyWord.text = prefix + "だ";
            else if (end == "ち") keyWord.text = prefix + "ぢ";
            else if (end == "つ") keyWord.text = prefix + "づ";
            else if (end == "て") keyWord.text = prefix + "で";
            else if (end == "と") keyWord.text = prefix + "ど";
            else if (end == "は") keyWord.text = prefix + "ば";
            else if (end == "ひ") keyWord.text = prefix + "び";
            else if (end == "ふ") keyWord.text = prefix + "ぶ";
            else if (end == "へ") keyWord.text = prefix + "べ";
            else if (end == "ほ") keyWord.text = prefix + "ぼ";
            else if (end == "ば") keyWord.text = prefix + "ぱ";
            else if (end == "び") keyWord.text = prefix + "ぴ";
            else if (end == "ぶ") keyWord.text = prefix + "ぷ";
            else if (end == "べ") keyWord.text = prefix + "ぺ";
            else if (end == "ぼ") keyWord.text = prefix + "ぽ";
            else if (end == "ぱ") keyWord.text = prefix + "は";
            else if (end == "ぴ") keyWord.text = prefix + "ひ";
            else if (end == "ぷ") keyWord.text = prefix + "ふ";
            else if (end == "ぺ") keyWord.text = prefix + "へ";
            else if (end == "ぽ") keyWord.text = prefix + "ほ";
            else if (end == "だ") keyWord.text = prefix + "た";
            else if (end == "ぢ") keyWord.text = prefix + "ち";
            else if (end == "づ") keyWord.text = prefix + "つ";
            else if (end == "で") keyWord.text = prefix + "て";
            else if (end == "ど") keyWord.text = prefix + "と";
            else if (end == "ざ") keyWord.text = prefix + "さ";
            else if (end == "じ") keyWord.text = prefix + "し";
            else if (end == "ず") keyWord.text = prefix + "す";
            else if (end == "ぜ") keyWord.text = prefix + "せ";
            else if (end == "ぞ") keyWord.text = prefix + "そ";
            else if (end == "が") keyWord.text = prefix + "か";
            else if (end == "ぎ") keyWord.text = prefix + "き";
            else if (end == "ぐ") keyWord.text = prefix + "く";
            else if (end == "げ") keyWord.text = prefix + "け";
            else if (end == "ご") keyWord.text = prefix + "こ";
            else
            {
                // Reached when the last character is not in any cycle; the text is left as it was.
                Debug.Log(" -// Its not able to convertVoicedSoundMark Char.//-");
            }
        }
        else
        {
            Debug.Log(" -// Its First Char. no convertVoicedSoundMark //-");
        }
    }

    public void Main()
    {
    }
}
