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
        string[] rows = ta.text.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 1; i < rows.Length; i++)
        {
            mDataMap.Add(int.Parse(rows[i].Split(',')[0]), ReadRow(delegate (int row, int col)
            {
                string[] cells = rows[row].Split(',');
                return col < cells.Length ? cells[col] : string.Empty;
            }, i));
        }
    }

    /// <summary>
    /// 按表头的字段名读一行：cell(行, 列)取格子，第0行是表头，表头为空的列结束；没有对应字段的列跳过
    /// </summary>
    public static T ReadRow(Func<int, int, string> cell, int row)
    {
        object data = new T();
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
