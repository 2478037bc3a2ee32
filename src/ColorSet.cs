/*
 * Shared color values: hex codes in square brackets that are placed inline in text to color what
 * follows, plus two RGB vectors for code that needs numeric channels.
 */
using UnityEngine;


public static class ColorSet
{
    public const string Miracle  = "[3ae0da]";
    public const string Gold     = "[ffd02d]";
    /// <summary>
    /// Cash uses the same hex code as Gold.
    /// </summary>
    public const string Cash     = "[ffd02d]";
    public const string Stone    = "[eeeeee]";

    public const string Red      = "[c02754]";
    public const string White    = "[FFFFFF]";
    public const string Green    = "[2ff23c]";
    public const string Yellow   = "[fffd3c]";
    public const string Sky      = "[32e8f3]";
    public const string Blue     = "[3d9dff]";
    public const string PurPle   = "[d927ff]";
    public const string Pink     = "[ff5e9b]";

    /// <summary>
    /// Channels run 0–255, not Unity's 0–1 color range, and match the Gold and Miracle hex codes
    /// digit for digit. These are mutable static fields, not constants.
    /// </summary>
    public static Vector3 ColGold     = new Vector3(255,208 ,45 );
    public static Vector3 ColMiracle  = new Vector3(58 ,224 ,218);
}
