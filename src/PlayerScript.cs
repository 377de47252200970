/*
 * Holds the player's state and the static table data in one object that survives scene loads.
 * Awake registers the first instance, and Start loads the save through GameDataManager, sizes the
 * arrays, fills table data from sibling loader components and ConfigDataT maps, then copies saved
 * values into the public fields. Most mutators keep the same order: reload the save, change the
 * field, write the field into date.gameData, then save, so the field and gameData agree. A few
 * helpers only write gameData and leave saving to their caller. Start must have run before any
 * mutator, since they all go through date.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// Awake sets this to the first component instance; GetInstance creates one with new only when
    /// nothing has been registered yet.
    /// </summary>
    public static PlayerScript instance = null;
    //单例的实现，对需要的地方进行调用
    //进入脚本时，静态变量的初始化
    public static PlayerScript GetInstance()
    {
        if (instance == null)
        {
            instance = new PlayerScript();
        }
        return instance;
    }
    //需要保存的变量
    public string playerName;
    public int gold;
    public int zuan;
    public bool[] role;
    public bool[] car;
    /// <summary>
    /// Indexed by car id minus 1001, so car 1001 is slot 0 and car 1006 is slot 5; CarUpLv and
    /// GameCarDateUpdate use this offset.
    /// </summary>
    public SaveCarDate[] saveCarDate;
    public SaveTaskDate[] saveTaskDate;
    public int curPlayer;
    public int curCar;
    public bool[] guanKaIsSuo;
    //直播奖励发送
    public int WeChatGift
    {
        // No backing field: reads come from gameData, and each write goes into gameData and is
        // saved at once through DateSave.
        set
        {
            date.gameData.WeChatGift = value;
            DateSave();
        }
        get
        {
            return date.gameData.WeChatGift;
        }
    }
    //官方推广界面（直播启动后不再出现
    public int OfficialPanelOut
    {
        set
        {
            date.gameData.OfficialPanelOut = value;

            DateSave();
        }
        get
        {
            return date.gameData.OfficialPanelOut;
        }
    }

    public int InGameCount
    {
        set
        {
            date.gameData.InGameCount = value;
            DateSave();
        }
        get
        {
            return date.gameData.InGameCount;
        }
    }
    /// <summary>
    /// Item counts changed by AddItem and UseItem types 1, 2 and 3 respectively.
    /// </summary>
    public int danqi;
    public int daodan;
    public int hudun;
    //新手引导控制键
    public int xinshou_key;
    //新手引导触发器
    public bool isTriggerDropA;
    /// <summary>
    /// Of these flags, SetXinShouKey sets A, C and E on specific guide transitions.
    /// </summary>
    public bool isTriggerDropB;
    public bool isTriggerDropC;
    public bool isTriggerDropD;
    public bool isTriggerDropE;
    //加载场景的名字
    public string loadingname;
    //记录选择关卡
    public int chooseGuanka;
    //结束关卡用的选择关卡
    public int gamekey;
    //关卡信息
    public GuanKa[] checkpointInfo;
    //角色信息
    public RoleDate[] roleDate;
    //车辆属性信息
    public CarsDate[] carDate;
    //车辆升级信息
    public CarLvDate[] carLvDate;
    //车辆升级概率信息
    public CarGaiLv[] carGaiLv;
    //任务信息
    public TaskDate[] taskDate;
    //二维数组储存名字
    public string[][] roleName;
    //套装信息
    public TaoZhuangInfo[] taozhuangInfo;
    //关卡按照索引取得车辆AI信息
    public GuanKaCarAI[] carAI;
    //结算界面用车辆记录信息
    public GameCarDate[] gameCarDate;
    //当前游戏轮数
    public int circle;
    //当前记录
    public int saveCurPlayer;
    public int saveCurCar;
    //控制新手，阿译是主界面的动作
    public bool XinshouAction_key;
    //返回和复活键
    public bool backorGame;
    //声音
    public float soundVolume = 1f;
    public bool isMute = true;
    //礼包使用
    public bool[] libao_xz_key = new bool[6];
    public bool TC_libao2;
    public bool TC_libao7;
    //购物
    public bool[] shopForKey = new bool[30];
    /// <summary>
    /// These hold text such as "true", "false" or "1", and Start sets them to fixed values rather
    /// than reading them from the save.
    /// </summary>
    public string SDK_LibaoA;
    public string SDK_LibaoB;
    public string SDK_LibaoC;
    public string SDK_LibaoD;
    public string SDK_ShowLibao;
    public string SDK_ButtonKey;

    //单机联机判定
    public bool _IsDanji;

    //关卡胜利判定
    public bool isVictory_flag = false;
    //数据保存脚本
    public GameDataManager date;
    //唤醒时初始化数据
    void Awake()
    {
        // Only the first instance becomes the singleton; any later copy is still kept across scene
        // loads but is not registered.
        if (instance == null)
        {
            instance = this;
        }
        GameObject.DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        // date must be fetched and loaded first, because every block below reads date.gameData.
        date = gameObject.GetComponent<GameDataManager>();
        //加载游戏存档
        date.Load();
        //开始加载信息
        {
            //关卡是否锁的判定
            guanKaIsSuo = new bool[20];
            //关卡信息初始化
            checkpointInfo = new GuanKa[20];
            //角色信息初始化
            roleDate = new RoleDate[6];
            //车辆信息初始化
            carDate = new CarsDate[6];
            //车辆升级信息初始化
            carLvDate = new CarLvDate[30];
            //车辆保存信息初始化
            saveCarDate = new SaveCarDate[6];
            //游戏结算界面车辆信息初始化
            gameCarDate = new GameCarDate[6];
            //车辆概率信息初始化
            carGaiLv = new CarGaiLv[6];
            //任务信息初始化
            taskDate = new TaskDate[12];
            // One save slot per task, so index i in taskDate and saveTaskDate refers to the same
            // task; CarUpLv and SetTaskSaveInfo rely on this pairing.
            saveTaskDate = new SaveTaskDate[taskDate.Length];
            //角色是否解锁初始化
            role = new bool[6];
            //车辆是否解锁初始化
            car = new bool[6];
            //名字数组初始化
            roleName = new string[215][];
            //套装信息初始化
            taozhuangInfo = new TaoZhuangInfo[6];
            //车辆动作AI信息初始化
            carAI = new GuanKaCarAI[20];
        }
        //从表格读取信息，第0行是表头
        {
            // The row and column lookups passed here read tables that the loaders build in their
            // own Start; LoadTaskInfo and LoadTaoZhuang return empty text for a row or column past
            // the end.
            ConfigDataT<CarsDate>.ReadRows(carDate, GetComponent<LoadCar>().GetDataByRowAndCol);
            ConfigDataT<RoleDate>.ReadRows(roleDate, GetComponent<LoadRole>().GetDataByRowAndCol);
            ConfigDataT<CarLvDate>.ReadRows(carLvDate, GetComponent<LoadCarUpLv>().GetDataByRowAndCol);
            ConfigDataT<TaskDate>.ReadRows(taskDate, GetComponent<LoadTaskInfo>().GetDataByRowAndCol);
            ConfigDataT<TaoZhuangInfo>.ReadRows(taozhuangInfo, GetComponent<LoadTaoZhuang>().GetDataByRowAndCol);
            LoadRoleName loadRoleName = GetComponent<LoadRoleName>();
            for (int i = 0; i < roleName.Length; i++)
            {
                // Slot i reads row i+1 so the header row is skipped; its columns 0, 1 and 2 become
                // the three name parts GetRoleName picks from.
                roleName[i] = new string[] { loadRoleName.GetDataByRowAndCol(i + 1, 0), loadRoleName.GetDataByRowAndCol(i + 1, 1), loadRoleName.GetDataByRowAndCol(i + 1, 2) };
            }
            for (int i = 0; i < checkpointInfo.Length; i++)
            {
                // Both maps are keyed from 1, so slot i takes key i+1; the 20 slots read keys 1 to
                // 20.
                checkpointInfo[i] = ConfigDataT<GuanKa>.dataMap[i + 1];
                carAI[i] = ConfigDataT<GuanKaCarAI>.dataMap[i + 1];
            }
        }
        //开始读取信息
        {
            //保存车辆信息
            for (int i = 0; i < date.gameData.saveCarDate.Length; i++)
            {
                // These copy loops run over the saved arrays' lengths, so those arrays may be no
                // longer than the sizes set above: 6 cars, 12 tasks, 6 roles, 6 cars and 20
                // levels.
                saveCarDate[i].id = date.gameData.saveCarDate[i].id;
                saveCarDate[i].lv = date.gameData.saveCarDate[i].lv;
                saveCarDate[i].addSpeed = date.gameData.saveCarDate[i].addSpeed;
                saveCarDate[i].addTime = date.gameData.saveCarDate[i].addTime;
            }
            for (int i = 0; i < date.gameData.saveTaskDate.Length; i++)
            {
                saveTaskDate[i].id = date.gameData.saveTaskDate[i].id;
                saveTaskDate[i].state = date.gameData.saveTaskDate[i].state;
                saveTaskDate[i].num = date.gameData.saveTaskDate[i].num;
            }
            for (int i = 0; i < date.gameData.role.Length; i++)
            {
                role[i] = date.gameData.role[i];
            }
            for (int i = 0; i < date.gameData.car.Length; i++)
            {
                car[i] = date.gameData.car[i];
            }
			loadingname=null;

            curPlayer = date.gameData.curPlayer;
            curCar = date.gameData.curCar;
            //读取玩家名字
            playerName = date.gameData.playerName;
            //循环读取关卡是否锁的情况
            for (int i = 0; i < date.gameData.guanKaIsSuo.Length; i++)
            {
                guanKaIsSuo[i] = date.gameData.guanKaIsSuo[i];
            }
            //体验引导状态
            xinshou_key = date.gameData.xinshou_key;
            //读取玩家金币
            gold = date.gameData.gold;
            //读取玩家钻石
            zuan = date.gameData.zuan;

            //记录当前玩家为存档
            saveCurPlayer = curPlayer;
            saveCurCar = curCar;

            soundVolume = date.gameData.soundVolume;
            isMute = date.gameData.isMute;

            danqi = date.gameData.danqi;
            daodan = date.gameData.daodan;
            hudun = date.gameData.hudun;
            XinshouAction_key = false;
            gamekey = 0;

            // A save with no name gets a random one, set one second later by SetNameLater, which
            // also saves it.
            if (playerName == null)
            {
                StartCoroutine(SetNameLater());
            }
            for (int i = 0; i < libao_xz_key.Length; i++)
            {
                // libao_xz_key has 6 entries and shopForKey has 30, so the saved arrays must be at
                // least that long.
                libao_xz_key[i] = date.gameData.Libao_xz_key[i];
            }
            for (int i = 0; i < shopForKey.Length; i++)
            {
                shopForKey[i] = date.gameData.shopForKey[i];
            }
			// These flags are reset on every start instead of being read from the save.
			TC_libao2 = true;
			TC_libao7 = true;
            _IsDanji = true;
            backorGame = true;
            SDK_LibaoA = "false";
            SDK_LibaoB = "false";
            SDK_LibaoC = "false";
            SDK_LibaoD = "false";
            SDK_ShowLibao = "true";
            SDK_ButtonKey = "1";
        }

    }
    IEnumerator SetNameLater()
    {
        //不延迟会导致加载不出来2017年6月5日14:18:12
        yield return new WaitForSeconds(1);
        // GetRoleName needs roleName, which Start has already filled by this point.
        ChangePlayerName(GetRoleName());
    }
    //加载数据
    public void DateLoad()
    {
        date.Load();
    }
    //保存数据
    public void DateSave()
    {
        date.Save();
    }

    /// <summary>
    /// Marks gift slot id as used by storing false and saves it; id must be 0 to 5.
    /// </summary>
    public void SetLiBaoKey(int id)
    {
        DateLoad();
        libao_xz_key[id] = false;
        //保存礼包领取状态
        date.gameData.Libao_xz_key[id] = libao_xz_key[id];
        DateSave();
    }

    /// <summary>
    /// Marks shop slot id as bought and saves it; id must be 0 to 29.
    /// </summary>
    public void SetShopKey(int id)
    {
        DateLoad();
        shopForKey[id] = true;
        date.gameData.shopForKey[id] = shopForKey[id];
        DateSave();
    }
    //设置新手引导控制键
    public void SetXinShouKey(int key)
    {
        // The previous key is read from gameData before DateLoad, so lastxinshou is whatever
        // gameData held when the call began.
        int lastxinshou = date.gameData.xinshou_key;
        DateLoad();
        xinshou_key = key;
        date.gameData.xinshou_key = xinshou_key;
        int nextxinshou = date.gameData.xinshou_key;
		Debug.LogError("temp1 = "+lastxinshou+" temp2 = "+nextxinshou);
        // Going from 0 to 1 starts the guide and sets C, from 3 to 10 sets A, and from 18 to 19
        // ends the guide. Any key of 20 or more sets E. For example, calling with 19 while at 18
        // ends the guide, and E stays as it was.
        if (lastxinshou == 0 && nextxinshou == 1)
        {
            SingletonNoMono<SystemCaller>.Instance.StartGuide();
            isTriggerDropC = true;

        }

        if (lastxinshou == 3 && nextxinshou == 10)
        {
            isTriggerDropA = true;

        }

        if (lastxinshou == 18 && nextxinshou == 19)
        {
            SingletonNoMono<SystemCaller>.Instance.EndGuide();
        }
        if (xinshou_key >= 20)
        {
            isTriggerDropE = true;
        }
        DateSave();
    }
    //改变玩家名字
    public void ChangePlayerName(string name)
    {
        DateLoad();
        playerName = name;
        date.gameData.playerName = playerName;
        DateSave();
    }
    //改变当前角色
    public void ChangeCurPlayer(int id)
    {
        DateLoad();
        curPlayer = id;
        date.gameData.curPlayer = curPlayer;
        DateSave();
    }
    //改变当前车辆
    public void ChangeCurCar(int id)
    {
        DateLoad();
        curCar = id;
        date.gameData.curCar = curCar;
        DateSave();
    }
    //关卡是否锁
    public void GuanKaKey(bool or)
    {
        //最后一关不存
        if (chooseGuanka == 20)
        {
            return;
        }
        // chooseGuanka is used directly as the index into 20 slots, so 0 to 19 are stored and 20
        // returns early above.
        DateLoad();
        guanKaIsSuo[chooseGuanka] = or;
        date.gameData.guanKaIsSuo[chooseGuanka] = guanKaIsSuo[chooseGuanka];
        DateSave();
    }
    //改变金钱
    public void AddMoney(int type,int num)
    {
        // Type 1 is gold and type 2 is zuan; any other type changes and saves nothing. A negative
        // num lowers the balance.
        if (type == 1)
        {
            DateLoad();
            gold += num;
            date.gameData.gold = gold;
            DateSave();
        }
        if(type == 2)
        {
            DateLoad();
            zuan += num;
            date.gameData.zuan = zuan;
            DateSave();
        }
    }

    public bool UseMoney(int type, int num)
    {
        if (type == 1)
        {
            // The balance check uses the in-memory value before the reload. For example, with gold
            // 100, UseMoney(1, 150) returns false and saves nothing, while UseMoney(1, 40) leaves
            // 60 and returns true. Any type other than 1 or 2 returns false.
            if (gold < num)
            {
                return false;
            }
            else
            {
                DateLoad();
                gold -= num;
                date.gameData.gold = gold;
                DateSave();
                return true;
            }
        }
        else if (type == 2)
        {
            if (zuan < num)
            {
                return false;
            }
            else
            {
                DateLoad();
                zuan -= num;
                date.gameData.zuan = zuan;
                DateSave();
                return true;
            }
        }
        else
        {
            return false;
        }
    }

    public void JieSuo(int i,int id)
    {
        // i chooses the table: 1 unlocks role[id] and 2 unlocks car[id]. Unlocking car slot 3 also
        // unlocks slots 4 and 5, and all three are saved together.
        if (i == 1)
        {
            DateLoad();
            role[id] = true;
            date.gameData.role[id] = role[id];
            DateSave();
        }
        if (i == 2)
        {
            DateLoad();
            car[id] = true;
            date.gameData.car[id] = car[id];
            //石化坦克只用第四个孔的时候
            if(id == 3)
            {
                car[4] = true;
                date.gameData.car[4] = car[4];

                car[5] = true;
                date.gameData.car[5] = car[5];
            }
            DateSave();
        }
    }
    //车辆升级存档
    public void CarUpLv(int id,int lv)
    {
        // lv 1 means one step up. It finds the table row for this car whose level is the current
        // level plus one and applies that row's bonuses; for example, car 1002 at level 2 takes
        // the 1002 row with lv 3. Only gameData is updated here, and DateSave is not called.
        if(lv == 1)
        {
            for (int i = 0; i < carLvDate.Length; i++)
            {
                if (int.Parse(carLvDate[i].id) == id)
                {
                    // The table's id column is text, hence int.Parse; the save slot is the car id
                    // minus 1001.
                    if (saveCarDate[id - 1001].lv + 1 == carLvDate[i].lv)
                    {
                        saveCarDate[id - 1001].lv++;
                        saveCarDate[id - 1001].addSpeed = carLvDate[i].addSuDu;
                        saveCarDate[id - 1001].addTime = carLvDate[i].addTime;
                        date.gameData.saveCarDate[id - 1001].lv = saveCarDate[id - 1001].lv;
                        date.gameData.saveCarDate[id - 1001].addSpeed = saveCarDate[id - 1001].addSpeed;
                        date.gameData.saveCarDate[id - 1001].addTime = saveCarDate[id - 1001].addTime;
                        //累加任务
                        if(saveCarDate[id - 1001].lv == 1)
                        {
                            for (int j = 0; j < taskDate.Length; j++)
                            {
                                if (taskDate[j].type == TaskType.QiangHua)
                                {
                                    // Progress of 1 means this upgrade was already counted, so the
                                    // search stops without counting again.
                                    if(saveTaskDate[j].num == 1)
                                    {
                                        break;
                                    }
                                    SetTaskSaveInfo(taskDate[j].type, 1);
                                    break;
                                }
                            }
                        }
                        else if(saveCarDate[id - 1001].lv == 5)
                        {
                            for (int j = 0; j < taskDate.Length; j++)
                            {
                                if (taskDate[j].type == TaskType.MaxQiangHua)
                                {
                                    if (saveTaskDate[j].num == 1)
                                    {
                                        break;
                                    }
                                    SetTaskSaveInfo(taskDate[j].type, 1);
                                    break;
                                }
                            }
                        }
                        // Stops after the first matching row, so one call raises the car by at
                        // most one level.
                        break;
                    }
                }
            }

        }
        else if(lv == 5)
        {
            // lv 5 jumps straight to the level-5 row and counts each upgrade task, of either type,
            // whose progress is not yet 1.
            for (int i = 0; i < carLvDate.Length; i++)
            {
                //当为 放马过来时，直接存5级
                if (int.Parse(carLvDate[i].id) == id)
                {
                    if (carLvDate[i].lv == 5)
                    {
                        saveCarDate[id - 1001].lv = 5;
                        saveCarDate[id - 1001].addSpeed = carLvDate[i].addSuDu;
                        saveCarDate[id - 1001].addTime = carLvDate[i].addTime;
                        date.gameData.saveCarDate[id - 1001].lv = saveCarDate[id - 1001].lv;
                        date.gameData.saveCarDate[id - 1001].addSpeed = saveCarDate[id - 1001].addSpeed;
                        date.gameData.saveCarDate[id - 1001].addTime = saveCarDate[id - 1001].addTime;

                        //累加任务
                        for (int j = 0; j < taskDate.Length; j++)
                        {
                            if (taskDate[j].type == TaskType.MaxQiangHua || taskDate[j].type == TaskType.QiangHua)
                            {
                                if(saveTaskDate[j].num != 1)
                                SetTaskSaveInfo(taskDate[j].type, 1);
                            }
                        }
                        break;
                    }
                }
            }
        }
    }
    //游戏结算界面车辆信息
    public void GameCarDateUpdate(int i ,int roleId,int carId,int lv,string name,int team)
    {
        // Car ids above 1004 are clamped to 1004 before any lookup.
        if (carId > 1004)
            carId = 1004;
        // Slot 0 is the player. It uses curPlayer, curCar and the saved level, ignoring the passed
        // roleId, carId and lv, and its speed and time are the car's base values plus the saved
        // bonuses.
        if (i == 0)
        {
            gameCarDate[0].roleId = curPlayer;
            gameCarDate[0].carId = curCar;
            gameCarDate[0].name = name;
            gameCarDate[0].team = team;
            gameCarDate[0].lv = saveCarDate[curCar - 1001].lv;
            gameCarDate[0].speed = saveCarDate[curCar - 1001].addSpeed + carDate[curCar - 1001].startSpeed;
            gameCarDate[0].time = saveCarDate[curCar - 1001].addTime + carDate[curCar - 1001].startTime;
        }
        // i from 1 to 9 writes slot i. Speed and time come from the level-table row matching carId
        // and lv, and stay unchanged if no row matches. gameCarDate has 6 slots, so i must be
        // below 6.
        if (i != 0 && i != -1&&i<10)
        {
            gameCarDate[i].roleId = roleId;
            gameCarDate[i].carId = carId;
            gameCarDate[i].name = name;
            gameCarDate[i].team = team;
            gameCarDate[i].lv = lv;
            for(int j = 0; j < carLvDate.Length; j++)
            {
                if (int.Parse(carLvDate[j].id) == carId)
                {
                    if (carLvDate[j].lv == lv)
                    {
                        gameCarDate[i].speed = carDate[carId - 1001].startSpeed + carLvDate[j].addSuDu;
                        gameCarDate[i].time = carDate[carId - 1001].startTime + carLvDate[j].addTime;
                        break;
                    }
                }
            }
        }
        // i of 10 or more writes slot i-10 for an AI car, and only speed is set. Speed is the
        // player's car's base speed plus carId's level-1 bonus, times this slot's rate in the
        // current level's AI row. For example, base 10, bonus 2 and rate 0.9 give 10.8. Slots
        // outside 1 to 5 get rate 0.
        if (i >= 10)
        {
            gameCarDate[i - 10].roleId = roleId;
            gameCarDate[i - 10].carId = carId;
            gameCarDate[i - 10].name = name;
            gameCarDate[i - 10].team = team;
            gameCarDate[i - 10].lv = lv;
            float rate = 0;
            for (int j = 0; j < carAI.Length; j++)
            {
                if (carAI[j].id == chooseGuanka)
                {
                    //计算用野怪取得用的索引
                    switch (i - 10)
                    {
                        case 1:
                            rate = carAI[j].car1;
                            break;
                        case 2:
                            rate = carAI[j].car2;
                            break;
                        case 3:
                            rate = carAI[j].car3;
                            break;
                        case 4:
                            rate = carAI[j].car4;
                            break;
                        case 5:
                            rate = carAI[j].car5;
                            break;
                        default :
                            break;
                    }
                    // The base speed is looked up by curCar, the player's car, rather than by
                    // carId.
                    float baseSpeed = 0; for (int j1 = 0; j1 < carDate.Length; j1++)
                    {
                        if (int.Parse(carDate[j1].id) == curCar)
                        {
                            baseSpeed = carDate[j1].startSpeed;
                            break;
                        }
                    }
                    float levelOneSpeed = 0;
                    for (int j1 = 0; j1 < carLvDate.Length; j1++)
                    {
                        //取得1级的加成
                        if (int.Parse(carLvDate[j1].id) == carId)
                        {
                            if (carLvDate[j1].lv == 1)
                            {
                                levelOneSpeed = carLvDate[j1].addSuDu;
                                break;
                            }
                        }
                    }
                    gameCarDate[i - 10].speed = (baseSpeed + levelOneSpeed) * rate;
                    Debug.Log(gameCarDate[i - 10].speed+"    id:"+carId+"    比例："+rate);
                    break;
                }
            }
        }
    }
    //累计任务 
    public void SetTaskSaveInfo(TaskType type,int num)
    {
        // Only the first task of this type advances, by one. When progress reaches the task's
        // target, state 1 becomes 2. gameData is updated but not saved here.
        for (int i = 0; i < taskDate.Length; i++)
        {
            //相同型
            if (taskDate[i].type == type)
            { 
                saveTaskDate[i].num += 1;
                date.gameData.saveTaskDate[i].num = saveTaskDate[i].num;
                if (saveTaskDate[i].num >= taskDate[i].num)
                {
                    if (saveTaskDate[i].state == 1)
                    {
                        saveTaskDate[i].state = 2;
                        date.gameData.saveTaskDate[i].state = saveTaskDate[i].state;
                    }
                }
                break;
            }
        }
    }
    //领取任务
    public void SetTaskState(int id,int state)
    {
        // Matches by task id rather than by index, and only the first match changes; the caller
        // must save.
        for (int i = 0; i < saveTaskDate.Length; i++)
        {
            if (saveTaskDate[i].id == id)
            {
                saveTaskDate[i].state = state;
                date.gameData.saveTaskDate[i].state = saveTaskDate[i].state;
                break;
            }
        }
    }
    //获得昵称
    public string GetRoleName()
    {
        // Each part comes from its own random row, so the three parts usually come from different
        // rows. The integer Random.Range excludes its upper bound, so every index stays within
        // roleName, and Trim strips surrounding whitespace from each cell.
        string name = null;
        int i = UnityEngine.Random.Range(0, roleName.Length);
        name += roleName[i][0].Trim();

        i = UnityEngine.Random.Range(0, roleName.Length);
        name += roleName[i][1].Trim();

        i = UnityEngine.Random.Range(0, roleName.Length);
        name += roleName[i][2].Trim();

        return name;
    }
    //获得当前关卡轮数
    public int GetCircle(int id)
    {
        // Returns the circle count of the level with this id, or 0 when no level matches.
        for (int i = 0; i < checkpointInfo.Length; i++)
        {
            if (checkpointInfo[i].id == id)
            {
                return checkpointInfo[i].circle;
            }
        }
        return 0;
    }
    /// <summary>
    /// SetVolume, SetMute, AddItem and UseItem call date directly, but keep the same load, set and
    /// save order.
    /// </summary>
    public void SetVolume(float volume)
    {
        date.Load();
        soundVolume = volume;
        date.gameData.soundVolume = soundVolume;
        date.Save();
    }
    public void SetMute(bool mute)
    {
        date.Load();
        isMute = mute;
        date.gameData.isMute = isMute;
        date.Save();
    }
    public void AddItem(int type,int num)
    {
        date.Load();
        // Types 1 to 3 are items, 11 is gold and 12 is zuan. Types 1001 to 1006 make that id the
        // current role and car and unlock it, and all but 1001 also mark a shop slot. Those calls
        // save on their own; the final Save stores the rest. Unknown types log an error and still
        // save.
        switch (type)
        {
            case 1:
                danqi += num;
                date.gameData.danqi = danqi;
                break;
            case 2:
                daodan += num;
                date.gameData.daodan = daodan;
                break;
            case 3:
                hudun += num;
                date.gameData.hudun = hudun;
                break;
            case 11:
                gold += num;
                date.gameData.gold = gold;
                break;
            case 12:
                zuan += num;
                date.gameData.zuan = zuan;
                break;
            case 1001:
                AddRole_MainPanel(type);
                break;
            case 1002:
                SetShopKey(5);
                AddRole_MainPanel(type);
                break;
            case 1003:
                SetShopKey(8);
                AddRole_MainPanel(type);
                break;
            case 1004:
                SetShopKey(9);
                AddRole_MainPanel(type);
                break;
            case 1005:
                SetShopKey(10);
                AddRole_MainPanel(type);
                break;
            case 1006:
                SetShopKey(11);
                AddRole_MainPanel(type);
                break;
            default:
                Debug.LogError("未知调用");
                break;

        }
        date.Save();
    }
    public void UseItem(int type, int num=1)
    {
        date.Load();
        // Types other than 1 to 3 change nothing but still reload and save.
        if (type == 1)
        {
            danqi -= num;
            date.gameData.danqi = danqi;
        }
        else if(type == 2)
        {
            daodan -= num;
            date.gameData.daodan = daodan;
        }
        else if(type == 3)
        {
            hudun -= num;
            date.gameData.hudun = hudun;
        }
        date.Save();
    }

    public void AddRole_MainPanel(int id)
    {
        AddRole(id);
        // Init runs after the unlock so that it sees the new current role and car.
        RoleInit.Instance.Init();
    }
    public void AddRole(int id)
    {
        // id is a role or car id starting at 1001. It becomes the current player and car, and slot
        // id-1001 is unlocked in both tables; for example, id 1004 unlocks car slots 3, 4 and 5.
        ChangeCurPlayer(id);
        ChangeCurCar(id);
        JieSuo(2, id-1001);
        JieSuo(1, id - 1001);
    }

}
