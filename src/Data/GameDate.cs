/*
 * Declares the plain data shapes the game passes around. They cover per-car and per-task save
 * entries, race result rows, and table rows for cars, roles, upgrades, tasks, prices, levels and
 * AI speed ratios. They also include the task types and the tutorial step numbers. They hold
 * fields only; the two save entries are serializable so they can go into the JSON save.
 */
using System;

//存档里每辆车的升级信息，按车辆id-1001排列
[Serializable]
public struct SaveCarDate
{
    /// <summary>
    /// GameData's constructor fills this with 1001 + index, so it matches the entry's position.
    /// </summary>
    public int id;
    public int lv;
    public float addSpeed;
    public float addTime;
}

//存档里每个任务的进度，state：1未完成 2完成 3已领取
[Serializable]
public struct SaveTaskDate
{
    /// <summary>
    /// GameData's constructor numbers tasks 1 to 12 and sets each to state 1.
    /// </summary>
    public int id;
    public int state;
    public int num;
}

//结算界面用的车辆信息
public struct GameCarDate
{
    public int roleId;
    public int carId;
    public string name;
    public int team;
    public int lv;
    public float speed;
    public float time;
}

//车辆属性 (TXT/Car)
public struct CarsDate
{
    public string id;
    public string name;
    public float startSpeed;
    public float maxSpeed;
    public float startTime;
    public float maxTime;
}

//角色信息 (TXT/Role)
public struct RoleDate
{
    public string name;
    public string roleDes;
    public string tianFuDes;
}

//车辆升级信息 (TXT/CarUpLv)
public struct CarLvDate
{
    public string id;
    public int lv;
    public float addSuDu;
    public float addTime;
    public int gold;
}

//车辆升级概率信息 (TXT/CarShowGaiLv)
public struct CarGaiLv
{
}

//任务信息 (TXT/Task)
public struct TaskDate
{
    public int id;
    public string name;
    public string des;
    public int num;
    public int zuanAward;
    public int goldAward;
    public TaskType type;
}

//套装价格 (TXT/TaoZhuang)
public struct TaoZhuangInfo
{
    public int id;
    public int carPrice;
}

//关卡信息 (Config/GuanKa)
public struct GuanKa
{
    public int id;
    public string ditu;
    public string lujinName;
    public string guankaName;
    public string map;
    public int circle;
}

//关卡里野怪车辆的速度比例 (Config/GuanKaCarAI)
public struct GuanKaCarAI
{
    public int id;
    public float car1;
    public float car2;
    public float car3;
    public float car4;
    public float car5;
}

//任务类型
public enum TaskType
{
    QiangHua,       //强化一次
    MaxQiangHua,    //强化到满级
    TongGuan,       //通过关卡
    DiYiMing,       //获得第一名
    ShiYongDaoJu,   //使用道具
    JieSuoJueSe,    //解锁角色
}

//新手引导步骤
public enum XinShouType
{
    JiuQiXinShou = 15,      //领取任务奖励
    MainMenuToFuZhi = 16,   //回到主界面
    TaskToPlay = 17,        //从任务去比赛
    XinshouKaiShi = 18,     //开始比赛
}
