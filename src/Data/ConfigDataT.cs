/*
 * Loads a comma-separated table from Resources/Config, named after T, on first access and caches
 * its rows by the integer id in the first column. The cache is static per T, so each type loads
 * once. ReadRow matches header names to public fields of T and converts each cell. ReadRows reuses
 * the same header rule on a caller-supplied cell accessor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 配置表 Resources/Config/类名.txt：第一行是字段名，之后每行一条数据，按第一列的id存入dataMap
/// </summary>
public class ConfigDataT<T> where T : new()
{
    private static Dictionary<int, T> mDataMap = null;

    public static Dictionary<int, T> dataMap
    {
        get
        {
            if (mDataMap == null)
            {
                Load();
            }
            return mDataMap;
        }
    }

    private static void Load()
    {
        mDataMap = new Dictionary<int, T>();
        TextAsset ta = Resources.Load("Config/" + typeof(T).Name, typeof(TextAsset)) as TextAsset;
        // Carriage returns are stripped and empty lines dropped, so blank or trailing lines never
        // become data rows.
        string[] rows = ta.text.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        string[][] cells = new string[rows.Length][];
        for (int i = 0; i < rows.Length; i++)
        {
            cells[i] = rows[i].Split(',');
        }
        for (int i = 1; i < rows.Length; i++)
        {
            // Row 0 is the header and is skipped. A non-numeric first cell makes int.Parse throw,
            // and a repeated id makes Add throw.
            mDataMap.Add(int.Parse(cells[i][0]), ReadRow(delegate (int row, int col)
            {
                // Cells past the end of a short row read as empty, which also ends ReadRow's
                // header loop after the last header cell.
                return col < cells[row].Length ? cells[row][col] : string.Empty;
            }, i));
        }
    }

    /// <summary>
    /// 按顺序读表格的每一行到数组 (第0行是表头)
    /// </summary>
    public static void ReadRows(T[] array, Func<int, int, string> cell)
    {
        for (int i = 0; i < array.Length; i++)
        {
            // Array slot i takes table row i + 1, because row 0 is the header.
            array[i] = ReadRow(cell, i + 1);
        }
    }

    /// <summary>
    /// 按表头的字段名读一行：cell(行, 列)取格子，第0行是表头，表头为空的列结束；没有对应字段的列跳过
    /// </summary>
    private static T ReadRow(Func<int, int, string> cell, int row)
    {
        // Held as object so that, when T is a struct, SetValue writes into this boxed copy rather
        // than into a discarded temporary.
        object data = new T();
        // The cell accessor must return an empty string past the last header column, or this loop
        // never stops.
        for (int col = 0; cell(0, col) != string.Empty; col++)
        {
            FieldInfo field = typeof(T).GetField(cell(0, col).Trim());
            if (field == null)
            {
                continue;
            }
            string value = cell(row, col).Trim();
            field.SetValue(data, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value) : GameCommand.GetValue(value, field.FieldType));
        }
        return (T)data;
    }
}
