/*
 * Parses table text into Unity values and collections. The vector, quaternion and color parsers
 * share ParseFloats and demand an exact count of comma-separated floats. On failure they return
 * false and a default: a zero vector, the identity rotation, or white. The map and list parsers
 * split on caller-given separators and drop empty items.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 字符串解析：配置表里的向量、四元数、颜色、字典和列表
/// </summary>
public static class StringExtension
{
    /// <summary>
    /// "x,y,z"
    /// </summary>
    public static bool ParseVector3(string value, out Vector3 result)
    {
        float[] f = ParseFloats(value, 3);
        // For example, "1,2" has two parts, so this yields Vector3.zero and false.
        result = f == null ? Vector3.zero : new Vector3(f[0], f[1], f[2]);
        return f != null;
    }
    /// <summary>
    /// "x,y,z,w"
    /// </summary>
    public static bool ParseQuaternion(string value, out Quaternion result)
    {
        float[] f = ParseFloats(value, 4);
        // The four values are used as given, without normalizing.
        result = f == null ? Quaternion.identity : new Quaternion(f[0], f[1], f[2], f[3]);
        return f != null;
    }
    /// <summary>
    /// "r,g,b,a"，每项0到1
    /// </summary>
    public static bool ParseColor(string value, out Color result)
    {
        float[] f = ParseFloats(value, 4);
        result = f == null ? Color.white : new Color(f[0], f[1], f[2], f[3]);
        return f != null;
    }
    private static float[] ParseFloats(string value, int count)
    {
        string[] parts = value.Split(',');
        if (parts.Length != count)
        {
            return null;
        }
        float[] result = new float[count];
        for (int i = 0; i < count; i++)
        {
            // One unparseable part rejects the whole string.
            if (!float.TryParse(parts[i], out result[i]))
            {
                return null;
            }
        }
        return result;
    }
    /// <summary>
    /// "key:value|key:value"
    /// </summary>
    public static Dictionary<string, string> ParseMap(string value, char keySeparator, char itemSeparator)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (string item in value.Split(new char[] { itemSeparator }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] pair = item.Split(keySeparator);
            // A later duplicate key overwrites an earlier one, and an item without a key separator
            // maps to an empty value. For example, "a:1|b|a:3" gives a = 3 and b empty.
            result[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;
        }
        return result;
    }
    /// <summary>
    /// "a*b*c"
    /// </summary>
    public static List<string> ParseList(string value, char separator)
    {
        // For example, "a**b" with '*' gives two items, a and b.
        return new List<string>(value.Split(new char[] { separator }, System.StringSplitOptions.RemoveEmptyEntries));
    }
    public static string GetDirectoryName(this string fileName)
    {
        // Extension form of Path.GetDirectoryName.
        return Path.GetDirectoryName(fileName);
    }
}
