using UnityEngine;

/// <summary>
/// Same parser as the task table, for the outfit table; rows after the first keep their leading
/// newline.
/// </summary>
public class LoadTaoZhuang : MonoBehaviour {

    /// 解析数据表文件到数组
    string[][] Array = null;
    void Start()
    {
        TextAsset t = Resources.Load("TXT/TaoZhuang", typeof(TextAsset)) as TextAsset;

        string[] lines = t.text.Split(new char[] { '\r' });

        Array = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            Array[i] = lines[i].Split(new char[] { ',' });
        }
    }

    /// <summary>
    /// 根据行列取得该位置的数据
    /// </summary>
    /// <param name="nRow">指定行</param>
    /// <param name="nCol">指定列</param>
    public string GetDataByRowAndCol(int nRow, int nCol)
    {
        if (Array.Length <= 0 || nRow >= Array.Length)
        {
            return string.Empty;
        }
        // Columns are checked against the header row and this row; a shorter row gives empty.
        if (nCol >= Array[0].Length || nCol >= Array[nRow].Length)
        {
            return string.Empty;
        }

        return Array[nRow][nCol];
    }

    /// <summary>
    /// 根据物品Id与目标列名获取值
    /// </summary>
    /// <param name="nId">物品Id</param>
    /// <param name="strName">列名</param>
    public string GetDataByIdAndName(int nId, string strName)
    {
        if (Array.Length <= 0)
        {
            return string.Empty;
        }
        int nLength = Array.Length;
        int nLengthCol = Array[0].Length;
        // Row 0 holds column names; each data id is matched with its leftover newline.
        for (int i = 1; i < nLength; i++)
        {
            //第一列是Id号
            string strTemp = string.Format("\n{0}", nId);
            if (Array[i][0] == strTemp)
            {
                for (int j = 0; j < nLengthCol; j++)
                {
                    //在第一行查找strName位置
                    if (Array[0][j] == strName && j < Array[i].Length)
                    {
                        return Array[i][j];
                    }
                }
            }
        }
        return string.Empty;
    }

    public string GetName(int num)
    {
        // Returns the row's text, its cells joined by commas.
        return string.Join(",", Array[num]);
    }
    /// <summary>
    /// 取得数据表行数
    /// </summary>
    public int GetSize()
    {
        return Array.Length;
    }
}
