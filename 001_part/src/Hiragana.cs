/*
 * Builds a static table of character codes covering an inclusive range minus the EXCLUDE list, and
 * draws random picks from that table. Init must run once before Shuffle; otherwise Shuffle reads a
 * table of zeros.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class Hiragana : MonoBehaviour {
    public static int HIRAGANA_START = 12353;
    public static int HIRAGANA_END = 12445;
    public static int KATAKANA_START = Hiragana.HIRAGANA_START + 96;
    /// <summary>
    /// The long-vowel mark ー (U+30FC), which lies outside the hiragana block.
    /// </summary>
    public static int HIRAGANA_DASH = 12540;
    /// <summary>
    /// Entries must be in ascending order and inside the range. Init resumes its search from the
    /// last match, and the table size subtracts EXCLUDE.Length, so an unsorted or out-of-range
    /// entry would make Init write past the end of the table.
    /// </summary>
    public static int[] EXCLUDE = new int[] {12430, 12432, 12433, 12434, 12437, 12438, 12439, 12440, 12441, 12442, 12443};
    public static int HIRAGANA_INTERVAL = Hiragana.HIRAGANA_END - Hiragana.HIRAGANA_START;
    private static int[] hiragana = new int[Hiragana.HIRAGANA_END - Hiragana.HIRAGANA_START + 1 - Hiragana.EXCLUDE.Length];
    
    public static void Init() {
        bool found = false;
        int c = 0;
        int length = Hiragana.EXCLUDE.Length;
        int i = 0;
        for(int n = Hiragana.HIRAGANA_START; n <= Hiragana.HIRAGANA_END; n++) {
            found = false;
            for(int j = c; j < length; j++) {
                if(n == Hiragana.EXCLUDE[j]) {
                    found = true;
                    c = j;
                    break;
                }
            }
            if(found == false) {
                Hiragana.hiragana[i++] = n;
            }
        }
    }
    
    /// <summary>
    /// Picks with replacement, so codes in the result can repeat; an amount of 0 returns an empty
    /// array.
    /// </summary>
    public static int[] Shuffle(int amount) {
        int[] result = new int[amount];
        int index = 0;
        for(int i = 0; i < amount; i++) {
            index = (int)Mathf.Floor(UnityEngine.Random.Range(0, Hiragana.hiragana.Length - 1));
            result[i] = Hiragana.hiragana[index];
        }
        return result;
    }
}
