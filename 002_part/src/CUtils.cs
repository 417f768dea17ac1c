/*
 * Static helpers that decode little-endian values and length-prefixed strings from a byte buffer
 * at a caller-given offset, scale layouts against a 640-pixel-wide design, and compute elastic
 * easing curves. The read methods never advance the offset for the caller, so the caller must add
 * each field's byte size itself. The easing methods take elapsed time, start value, total change
 * and duration.
 */
using UnityEngine;

public class CUtils
{
    private const float TwoPi = 2 * Mathf.PI;

    //byte　signed 属性を考慮
    public static int ReadSignedByte (byte[] buf, int ptr)
    {
        // A top bit of 1 marks a negative value, for example 0xFF gives 255 - 256 = -1.
        return buf [ptr] >> 7 == 1 ? buf [ptr] - 256 : buf [ptr];
    }

    //4bitでパックされたFloat値を読み込む
    public static float ReadPackedFloat (byte[] buf, int ptr)
    {
        // The high nibble is the whole part and the low nibble is tenths, for example 0x25 gives 2
        // + 0.5 = 2.5.
        return (float)((buf [ptr] >> 4) + ((buf [ptr] & 0xF) / 10.0));
    }

    public static short ReadShort (byte[] buf, int ptr)
    {
        return (short)(buf [ptr] + (buf [ptr + 1] << 8));
    }

    public static int ReadInt (byte[] buf, int ptr)
    {
        // Little-endian; shifting the fourth byte by 24 fills the sign bit, so bytes of 0x80 or
        // above give a negative int.
        return buf [ptr] + (buf [ptr + 1] << 8) + (buf [ptr + 2] << 16) + (buf [ptr + 3] << 24);
    }

    public static string ReadString (byte[] buf, int ptr)
    {
        string wRet = string.Empty;
        // A two-byte length prefix counts characters, and each character is one byte.
        int size = ReadShort (buf, ptr);
        ptr = ptr + 2;

        while (size > 0) {
            wRet += System.Convert.ToChar (buf [ptr]);
            ptr++;
            size--;
        }
        return wRet;
    }

    public static string ReadUnicode (byte[] buf, int ptr)
    {
        string wRet = string.Empty;
        string wStr = string.Empty;
        // The prefix counts 16-bit characters, so the body is twice that many bytes.
        int size = ReadShort (buf, ptr);
        ptr = ptr + 2;

        while (size > 0) {
            wStr = string.Empty + System.Convert.ToChar (buf [ptr] + (buf [ptr + 1] << 8));
            if (wStr == "|") {
                wRet += "\n";//改行コードを入れる
            } else {
                wRet += wStr;
            }
            ptr = ptr + 2;
            size--;
        }
        return wRet;
    }

    public static float SCREEN_RATIO ()
    {
        // With the camera viewport covering a 1280-pixel screen, this gives 2.
        return ScreenWidth () / 640f;
    }

    public static float ScreenWidth ()
    {
        return (float)Screen.width * (Camera.main.rect.width);
    }

    //---------- 2014/11/01
    // ボール専用一回のみバウンドする動き
    //change = 変化量
    //--------------------
    public static float BounceIn (float time, float startValue, float changeValue, float duration)
    {
        float a = 1f;
        float p = 1f;

        if (time == 0) {
            return startValue;
        }
        
        if ((time = time / duration) == 1) {
            return startValue + changeValue;
        }
        
        if (p == 0.0f) {
            p = duration * 0.3f;
        }
        
        float s;
        // While the change is no larger than 1 in size, the amplitude stays 1; a larger change
        // becomes the amplitude itself, with a quarter-period phase offset.
        if (a == 0f || (changeValue > 0 && a < changeValue) || (changeValue < 0 && a < -changeValue)) {
            a = changeValue;
            s = p / 4;
        } else {
            s = p / (2 * Mathf.PI) * Mathf.Asin(changeValue / a);
        }
        
        // Time is normalized to 0..1, and the amplitude grows as 2^(10(t-1)), so oscillation
        // builds toward the end.
        return -(a * Mathf.Pow(2,10 * (time -= 1)) * Mathf.Sin((time * duration - s) * (2 * Mathf.PI) / p)) + startValue;
    }

    //--------------------
    // ボール専用一回のみバウンドする動き
    //change = 変化量
    //--------------------
    public static float BounceOut (float time, float startValue, float changeValue, float duration)
    {
        float a = 1;
        float p = 0.5f;
        
        if (time == 0) {
            return startValue;
        }
        
        if ((time /= duration) == 1) {
            return startValue + changeValue;
        }
        
        if (p == 0) {
            p = duration * 0.3f;
        }
        
        float s;
        if (a == 0 || (changeValue > 0 && a < changeValue) || (changeValue < 0 && a < -changeValue)) {
            a = changeValue;
            s = p / 4;
        } else {
            s = p / (2 * Mathf.PI) * Mathf.Asin(changeValue / a);
        }
        
        // The 2^(-10t) factor shrinks the 0.5-period wobble as it settles on start plus change.
        return a * Mathf.Pow(2,-10 * time) * Mathf.Sin((time * duration - s) * (2 * Mathf.PI) / p) + changeValue + startValue;

    }
}
