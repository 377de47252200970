using UnityEngine;

public class LoadCar : MonoBehaviour 
{
	string[][] Array;
	void Start()
	{
		TextAsset ta = Resources.Load("TXT/Car",typeof(TextAsset)) as TextAsset; 
		// Splitting only on '\r' leaves the '\n' of each "\r\n" at the start of every row after
		// the first.
		string[] rows = ta.text.Split(new char[] {'\r'});//支持windows字符串分割 
		Array = new string[rows.Length][]; 
		for(int i = 0; i < rows.Length; i ++){
			Array[i] = rows[i].Split(new char[] { ',' }); 
		}
	}
	/// <summary>
	/// 根据行和列获取字符串。（行，列，都是从0开始）
	/// </summary>
	/// <returns>The data by row and col.</returns>
	/// <param name="nRow">N row.</param>
	/// <param name="nCol">N col.</param>
	public string GetDataByRowAndCol(int nRow, int nCol)
	{
		if (Array.Length <= 0 || nRow >= Array.Length)
		{
			return string.Empty;
		}
		// The column is checked against the header row and this row; a negative index can still
		// throw.
		if (nCol >= Array[0].Length || nCol >= Array[nRow].Length)
		{
			return string.Empty;
		}
		return Array[nRow][nCol];
	}
	
	public string GetDataByIdAndName(int nId, string strName)
	{
		if (Array.Length <= 0)
		{
			return string.Empty;
		}
		
		int nRow = Array.Length;
		int nCol = Array[0].Length;
		
		// 这里0行0列是说明。
		for (int i = 1; i < nRow; i++)
		{
			// Row 0 is the header, and ids carry the leading newline: id 1001 matches a first cell
			// of "\n1001".
			string strFinName = string.Format("\n{0}", nId);
			// 找到指定id 的行。
			if (Array[i][0] == strFinName)
			{
				for (int j = 0; j < nCol; j++)
				{
					if (Array[0][j] == strName && j < Array[i].Length)
					{
						return Array[i][j];
					}
				}
			}
		}
		
		return string.Empty;
	}

	public string GetName(int num){
		return string.Join(",", Array[num]);
	}

	public int GetSize(){
		return Array.Length;
	}
}
