/*
 * Holds the last race's ranking rows in one shared list, which GameManager clears and refills
 * fastest first at race end.
 */
using System.Collections.Generic;

/// <summary>
/// 全局信息：比赛结束后的排名
/// </summary>
public class GlobalInfo : SingletonNoMono<GlobalInfo>
{
    public List<PaiMingForInfo> PaiMingList = new List<PaiMingForInfo>();
}

/// <summary>
/// 一行排名：名字和用时
/// </summary>
public class PaiMingForInfo
{
    public string Name;
    public string Minute;
    public string Second;
    public string MillSec;
}
