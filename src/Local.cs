/*
 * Static helpers: whole-second timestamps and clock text, parenting under NGUI objects,
 * null-guarded position setters, compact number formatting with letter suffixes, thousands
 * separators, and random picks from ranges, lists and dictionaries.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class Local
{
    /// <summary>
    /// Ticks divided by TicksPerSecond gives whole seconds of local time since DateTime's year-1
    /// origin.
    /// </summary>
    public static long GetNowTicks() { return System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond; }

    public static string GetTimeText(long iTime)
    {
        // Example: 3725 gives hours 1, minute 2, second 5, so "01:02:05"; 125 gives "02:05" with
        // no hour part; 36000 gives "10:00:00".
        int second = (int)(iTime % 60);
        int minute = (int)((iTime / 60) % 60);
        int hours = (int)(iTime / 3600);

        string text = string.Empty;

        if (hours > 0)
        {
            if (hours < 10)
                text = string.Format("{0:00}:", hours);
            else
                text = hours.ToString() + ":";
        }

        text += string.Format("{0:00}:", minute);
        text += string.Format("{0:00}", second);

        return text;
    }

    public static bool AddChildNGUI(GameObject parent, GameObject target)
    {
        if (target != null && parent != null)
        {
            Transform tr = target.transform;
            // After reparenting, the local transform is reset so the target sits at the parent's
            // origin with no rotation or scale.
            tr.parent = parent.transform;
            tr.localPosition = Vector3.zero;
            tr.localRotation = Quaternion.identity;
            tr.localScale = Vector3.one;
            // Only the target's own layer is copied, not its children's.
            target.layer = parent.layer;
            return true;
        }
        return false;
    }

    public static void SetPosition(GameObject go, Vector3 vPos)
    {
        // Unity's bool check on objects also treats destroyed objects as absent.
        if (go) go.transform.position = vPos;
    }

    public static void SetLocalPosition(GameObject go, Vector3 vPos)
    {
        if (go) go.transform.localPosition = vPos;
    }

    public static void SetPosition(GameObject go, Transform trans)
    {
        // These overloads copy the world or local position of the given transform.
        if (go && trans) SetPosition(go, trans.position);
    }

    public static void SetLocalPosition(GameObject go, Transform trans)
    {
        if (go && trans) SetLocalPosition(go, trans.localPosition);
    }

    /// <summary>
    /// Shortens a number with a letter suffix. The first pass divides by 100 and each later one by
    /// 1000, so the kept value carries one extra digit that the format's literal dot sets off as a
    /// decimal. Example: 12345 becomes 123, which prints as "12.3 A"; 123456 prints as "123.4 A".
    /// </summary>
    public static string NumberingText(long fNumber, bool bSpace = true)
    {
        int iCount = 0;
        // Values under 1000 skip the loop and print plainly. For 12345678, the first pass gives
        // 123456 (count 1) and the second gives 123 (count 2), which prints as "12.3 B".
        while (fNumber >= (iCount == 0 ? 1000 : 10000))
        {
            fNumber = fNumber / (iCount == 0 ? 100 : 1000);
            iCount++;
        }
        string strBigNumber = string.Empty;

        if (iCount > 0)
        {
            int iNumber = 96;
            iNumber += iCount;
            // 96 plus the count picks a lowercase letter: a count of 1 gives 'a', 2 gives 'b'.
            // ToUpper at the end makes it a capital.
            char lastword = Convert.ToChar(iNumber);
            
            if(bSpace)
                strBigNumber = fNumber.ToString("#'.'0.# ") + lastword;
            else
                strBigNumber = fNumber.ToString("#'.'0.#") + lastword;
        }
        else
        {
            strBigNumber = fNumber.ToString();
        }
        return strBigNumber.ToUpper();
    }

    /// <summary>
    /// "n0" uses the current culture's group separator and rounds to no decimals.
    /// </summary>
    public static string FloatToNumber(float fNumber) { return string.Format("{0:n0}", fNumber); }
    public static string IntToNumber(int iNumber) { return string.Format("{0:n0}", iNumber); }
    public static string LongToNumber(long iNumber) { return string.Format("{0:n0}", iNumber); }

    /// <summary>
    /// Unity's integer Range excludes the max, so the result lies in _iAdd to _iMax - 1 + _iAdd.
    /// </summary>
    public static int GetRand(int _iMax, int _iAdd = 0) { return UnityEngine.Random.Range(0, _iMax) + _iAdd; }
    public static bool GetProbability(int _iMax, int _iMin)
    {
        if (_iMax <= 0) return false;
        int rd = UnityEngine.Random.Range(0, _iMax);
        // rd lies in 0.._iMax-1 and _iMin is included, so the chance is (_iMin + 1) / _iMax. For
        // (100, 30), 31 of the 100 values return true.
        return rd <= _iMin;
    }

    public static List<TValue> ConvertList<TKey, TValue>(IDictionary<TKey, TValue> _dic)
    {
        // An empty dictionary gives null, not an empty list.
        if (_dic != null && _dic.Count > 0) return _dic.Values.ToList<TValue>();
        return null;
    }

    /// <summary>
    /// Extension method; null or empty input returns default(TValue).
    /// </summary>
    public static TValue RandomValueList<TValue>(this IList<TValue> _list)
    {
        if (_list != null && _list.Count > 0)
        {
            int count = _list.Count;
            return _list[UnityEngine.Random.Range(0, count)];
        }
        return default(TValue);
    }

    public static TValue RandomValueDic<TKey, TValue>(IDictionary<TKey, TValue> _dic)
    {
        // The values are copied into a new list on every call.
        List<TValue> val = _dic.Values.ToList<TValue>();
        int size = _dic.Count;

        return val[UnityEngine.Random.Range(0, size)];
    }

    public static IEnumerable<TValue> RandomValuesDic<TKey, TValue>(IDictionary<TKey, TValue> _dic)
    {
        List<TValue> val = _dic.Values.ToList<TValue>();
        int size = _dic.Count;

        // Never ends on its own, so callers must limit it, for example with Take. The list is
        // built on the first MoveNext and reused for every draw.
        while (true)
        {
            yield return val[UnityEngine.Random.Range(0, size)];
        }
    }
}
