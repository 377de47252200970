/*
 * Loads a comma-separated text resource into a grid of rows and cells once in Start, then answers
 * lookups by row and column, by id and header name, or by whole row. Row 0 is the header row that
 * names the columns, and every lookup reads the grid that Start fills, so Start must have run
 * first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LoadRoleName : MonoBehaviour
{
    private string[][] Array;
    // Use this for initialization
    void Start ()
    {
		TextAsset textName = Resources.Load ("TXT/NameNew",typeof(TextAsset)) as TextAsset;
        // Splitting on '\r' alone leaves the '\n' of each CRLF break at the start of every
        // following row.
        string[] lineArray = textName.text.Split('\r');
        Array = new string[lineArray.Length][];
        for (int i = 0; i < lineArray.Length; i++)
        {
            Array[i] = lineArray[i].Split(',');
        }
    }

    public string GetDataByRowAndCol(int nRow, int nCol)
    {
        // The column bound is taken from the header row and this row, so a shorter row gives empty.
        if(Array.Length <= 0 || nRow >= Array.Length)
        {
            return string.Empty;
        }
        if (nCol >= Array[0].Length || nCol >= Array[nRow].Length)
        {
            return string.Empty;
        }
        return Array[nRow][nCol];
    }

    public string GetDataByIdAndName(int nId, string strName)
    {
        if(Array.Length <= 0)
        {
            return string.Empty;
        }
        int nRowCount = Array.Length;
        int nColCount = Array[0].Length;
        for (int nRow = 1; nRow < nRowCount; ++nRow)
        {
            // Because of that leftover '\n', an id of 1002 is matched against a first cell reading
            // "\n1002"; data rows start at 1 to skip the header.
            string strId = string.Format("\n{0}", nId);
            if(Array[nRow][0] == strId)
            {
                for (int nCol = 0; nCol < nColCount; ++nCol)
                {
                    if(Array[0][nCol] == strName && nCol < Array[nRow].Length)
                    {
                        return Array[nRow][nCol];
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

    public int GetSize()
    {
        return Array.Length;
    }
}
