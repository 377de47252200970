using System.Collections.Generic;

/// <summary>
/// 礼包配置 (Config/GiftData)
/// </summary>
public class GiftData
{
    public int id;
    //类型：1角色 2金币 3钻石 4免费领取
    public int type;
    public string name;
    public string price;
    public string des;
    //礼包内容：PlayerScript.AddItem的类型和数量
    public Dictionary<int, int> items;
}

/// <summary>
/// 有名字的礼包，值是GiftData的id
/// </summary>
public enum GiftType
{
    一元钻石包 = 1,
    两元包裹 = 7,
    五元生存金 = 8,
    图标漫画资源 = 10,
}
