/*
 * Checks the player profile from a new game on: the defaults, the name drawn from the roleName
 * table, the money, item, unlock, setting, level and tutorial setters with their change
 * notifications, and that Host.Boot brings those values back. Further checks cover car upgrades
 * crediting tasks, per-slot race data derived from the car and level tables, the lookup rules the
 * table loaders share, and SDK strings delivered to the UICommunicator object through SendMessage.
 * Run drives simulated time and input from text commands, and Printed looks for console lines.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The profile, its save and the data tables.
public class ProfileTests : GameTest
{
    [Fact]
    public void NewGameDrawsANameAndEveryChangeSurvivesARestart()
    {
        // These starting values are the base for the sums checked after the reboot below.
        Assert.Equal((3000, 100, 1001, 1001, 0), (Player.gold, Player.zuan, Player.curPlayer, Player.curCar, Player.saveCarDate[0].lv));
        Assert.Null(Player.playerName);
        // No name exists at start; one appears only after just over a second of simulated time, as
        // three characters whose first is the trimmed first column of some roleName row.
        Run("wait 1.1");
        string name = Player.playerName;
        Assert.Equal(3, name.Length);
        Assert.Contains(name.Substring(0, 1), Player.roleName.Select(r => r[0].Trim()));

        int heard = 0;
        // heard counts PlayerData notifications; the setters below make 26 calls and 24 are heard,
        // so not every call raises one.
        BindingWatcher.Instance.Watch(BindingDataBase.ClassType.PlayerData, p => heard++);
        Player.AddMoney(1, 100);
        Player.AddMoney(2, 5);
        // With 105 zuan held, spending 1000 is refused and returns false.
        Assert.False(Player.UseMoney(2, 1000));
        Assert.True(Player.UseMoney(1, 50));
        // Kinds 1, 2 and 3 take danqi, daodan and hudun from 3 to 13, and kinds 11, 12 and 99
        // together account for the extra 10 gold and 10 zuan seen after the reboot.
        foreach (int kind in new[] { 1, 2, 3, 11, 12, 99 }) Player.AddItem(kind, 10);
        // Spends one daodan, leaving 12.
        Player.UseItem(2);
        // JieSuo(1, n) sets role index n, so role 2 becomes true beside the default role 0.
        Player.JieSuo(1, 2);
        Player.JieSuo(2, 3);
        Player.ChangeCurPlayer(1003);
        Player.ChangeCurCar(1004);
        Player.SetVolume(0.5f);
        Player.SetMute(true);
        Player.SetLiBaoKey(2);
        Player.SetShopKey(7);
        Player.chooseGuanka = 5;
        // GuanKaKey unlocks the level at index chooseGuanka, here index 5.
        Player.GuanKaKey(true);
        Player.chooseGuanka = 20;
        Player.GuanKaKey(true);
        // Tutorial steps raise flags: step 10 sets isTriggerDropA, step 19 ends the guide through
        // the SDK, and isTriggerDropE waits for step 20.
        Player.SetXinShouKey(3);
        Player.SetXinShouKey(10);
        Assert.True(Player.isTriggerDropA);
        Player.SetXinShouKey(18);
        Player.SetXinShouKey(19);
        Assert.True(Printed("SDK> EndGuide()"));
        Assert.False(Player.isTriggerDropE);
        Player.SetXinShouKey(20);
        Assert.True(Player.isTriggerDropE);
        Assert.Equal(24, heard);

        // Every value below must have been saved by the setters themselves to be there after
        // Host.Boot.
        Host.Boot();
        Assert.Equal(name, Player.playerName);
        // Gold is 3000 + 100 − 50 + 10 = 3060 and zuan 100 + 5 + 10 = 115.
        Assert.Equal((3060, 115, 13, 12, 13, 1003, 1004), (Player.gold, Player.zuan, Player.danqi, Player.daodan, Player.hudun, Player.curPlayer, Player.curCar));
        Assert.Equal(new[] { true, false, true, false, false, false }, Player.role);
        Assert.Equal(new[] { true, false, false, true, true, true }, Player.car);
        Assert.Equal((0.5f, true, false, true, true, 20), (Player.soundVolume, Player.isMute, Player.libao_xz_key[2], Player.shopForKey[7], Player.guanKaIsSuo[5], Player.xinshou_key));
    }

    [Fact]
    public void UpgradesCreditTheirTasksOnceAndRaceDataFollowsTheTables()
    {
        // Each CarUpLv(id, n) raises that car's level by n; two single upgrades of 1001 give level
        // 2 with 20 added speed and 1 added time.
        Player.CarUpLv(1001, 1);
        Player.CarUpLv(1001, 1);
        Player.CarUpLv(1002, 1);
        Assert.Equal((2, 20f, 1f), (Player.saveCarDate[0].lv, Player.saveCarDate[0].addSpeed, Player.saveCarDate[0].addTime));
        // The first upgrade task is credited once and completed (state 2), though three upgrades
        // happened.
        Assert.Equal((1, 2), (Player.saveTaskDate[0].num, Player.saveTaskDate[0].state));
        Player.CarUpLv(1003, 5);
        Player.CarUpLv(1004, 5);
        Assert.Equal((5, 50f), (Player.saveCarDate[2].lv, Player.saveCarDate[2].addSpeed));
        // Reaching level 5 credits the second task, while the first stays at 1.
        Assert.Equal((1, 1, 2), (Player.saveTaskDate[0].num, Player.saveTaskDate[1].num, Player.saveTaskDate[1].state));
        // Level 5 is the cap: a further upgrade leaves it at 5.
        Player.CarUpLv(1003, 1);
        Assert.Equal(5, Player.saveCarDate[2].lv);

        // SetTaskSaveInfo finds the task by type; DiYiMing sits at index 5 and one first place
        // completes it, while ShiYongDaoJu at index 7 needs more than one use and stays at state
        // 1.
        Player.SetTaskSaveInfo(TaskType.DiYiMing, 1);
        Assert.Equal((1, 2), (Player.saveTaskDate[5].num, Player.saveTaskDate[5].state));
        Player.SetTaskSaveInfo(TaskType.ShiYongDaoJu, 1);
        Assert.Equal((1, 1), (Player.saveTaskDate[7].num, Player.saveTaskDate[7].state));
        // SetTaskState takes the task id, one above its index, so 8 addresses index 7; state 3
        // survives a save and load.
        Player.SetTaskState(8, 3);
        Player.DateSave();
        Player.DateLoad();
        Assert.Equal((3, 1), (Player.date.gameData.saveTaskDate[7].state, Player.date.gameData.saveTaskDate[7].num));

        // Zero role and car fall back to the current 1001s; speed 140 and time 4 are the car's 120
        // and 3 plus the level-2 bonuses of 20 and 1.
        Player.GameCarDateUpdate(0, 0, 0, 0, "我", 1);
        Assert.Equal((1001, 1001, 2, 140f, 4f), (Player.gameCarDate[0].roleId, Player.gameCarDate[0].carId, Player.gameCarDate[0].lv, Player.gameCarDate[0].speed, Player.gameCarDate[0].time));
        Player.GameCarDateUpdate(2, 1002, 1006, 3, "对手", 2);
        Assert.Equal((1004, 170f, 5.5f), (Player.gameCarDate[2].carId, Player.gameCarDate[2].speed, Player.gameCarDate[2].time));
        Player.chooseGuanka = 2;
        // For an AI car the speed is 120 plus 10 for level 1, scaled by the carAI row of the
        // chosen level (index chooseGuanka − 1), compared to three decimals.
        Player.GameCarDateUpdate(13, 1003, 1002, 1, "野怪", 4);
        Assert.Equal(Player.gameCarDate[3].speed, (120 + 10) * Player.carAI[1].car3, 3);
        // GetCircle gives laps per level: 2 for level 1, 3 for level 2, and 0 for a level not in
        // the table.
        Assert.Equal((2, 3, 0), (Player.GetCircle(1), Player.GetCircle(2), Player.GetCircle(99)));
    }

    [Fact]
    public void EachLoaderReadsItsTable()
    {
        GameObject player = Find("PlayerScript");
        // The six loaders share one contract, so each is checked through the same three delegates.
        var loaders = new (System.Func<int, string, string> byId, System.Func<int, int, string> cell, System.Func<int> size)[]
        {
            (player.GetComponent<LoadCar>().GetDataByIdAndName, player.GetComponent<LoadCar>().GetDataByRowAndCol, player.GetComponent<LoadCar>().GetSize),
            (player.GetComponent<LoadRole>().GetDataByIdAndName, player.GetComponent<LoadRole>().GetDataByRowAndCol, player.GetComponent<LoadRole>().GetSize),
            (player.GetComponent<LoadCarUpLv>().GetDataByIdAndName, player.GetComponent<LoadCarUpLv>().GetDataByRowAndCol, player.GetComponent<LoadCarUpLv>().GetSize),
            (player.GetComponent<LoadCarGaiLv>().GetDataByIdAndName, player.GetComponent<LoadCarGaiLv>().GetDataByRowAndCol, player.GetComponent<LoadCarGaiLv>().GetSize),
            (player.GetComponent<LoadTaskInfo>().GetDataByIdAndName, player.GetComponent<LoadTaskInfo>().GetDataByRowAndCol, player.GetComponent<LoadTaskInfo>().GetSize),
            (player.GetComponent<LoadTaoZhuang>().GetDataByIdAndName, player.GetComponent<LoadTaoZhuang>().GetDataByRowAndCol, player.GetComponent<LoadTaoZhuang>().GetSize),
        };
        // Sizes count the header row, which is row 0.
        int[] sizes = { 7, 7, 31, 7, 13, 7 };
        for (int i = 0; i < loaders.Length; i++)
        {
            var (byId, cell, size) = loaders[i];
            int id = int.Parse(cell(1, 0));
            Assert.Equal("id", cell(0, 0));
            Assert.Equal(sizes[i], size());
            // byId finds the row whose first column equals id and returns the column whose header
            // matches the name.
            Assert.Equal(cell(1, 1), byId(id, cell(0, 1)));
            // Unknown ids or column names and any row or column past the table give an empty
            // string rather than an error.
            Assert.Equal("", byId(5555, cell(0, 1)));
            Assert.Equal("", byId(id, "nothing"));
            Assert.Equal("", cell(size(), 0));
            Assert.Equal("", cell(1, 99));
        }
        Assert.Equal("烈焰号", player.GetComponent<LoadCar>().GetDataByIdAndName(1002, "name"));
        LoadRoleName names = player.GetComponent<LoadRoleName>();
        Assert.Equal((216, "xing", ""), (names.GetSize(), names.GetDataByRowAndCol(0, 0), names.GetDataByRowAndCol(1, 3)));
        // Player.roleName drops the header row, so its entry 214 is the loader's row 215.
        Assert.Equal(names.GetDataByRowAndCol(215, 2), Player.roleName[214][2]);
        // GetName answers the row's text.
        Assert.Equal(("xing,zhong,ming", "id,name,des,num,zuanAward,goldAward,type", "\n1002,200"),
            (names.GetName(0), player.GetComponent<LoadTaskInfo>().GetName(0), player.GetComponent<LoadTaoZhuang>().GetName(2)));
    }

    [Fact]
    public void SdkCallbacksReachTheProfileAndTheGame()
    {
        GameObject communicator = Find("UICommunicator");
        // Gifts arrive as kind:count; among the checked values only "12:350" changes anything,
        // taking zuan from 100 to 450, while danqi stays at its starting 3.
        foreach (string gift in new[] { "12:350", "7:1", "x:1", "12", "1:2:3" }) communicator.SendMessage("ActivityGift", gift);
        Assert.Equal((450, 3), (Player.zuan, Player.danqi));
        communicator.SendMessage("SetBuyInfo_Start", "");
        Assert.Equal(1, SystemCaller.Instance.SetBuyInfo_Use);
        communicator.SendMessage("SetAddcharacters", "abc");
        UICommunicator c = UICommunicator.instance;
        // Each character fills one AddChars field in order; fields beyond the string's length stay
        // empty.
        Assert.Equal(("a", "b", "c", "", ""), (c.AddCharsFirst, c.AddCharsSecond, c.AddCharsThird, c.AddCharsFourth, c.AddCharsFifth));
        // Fields 0, 4 and 6 of the comma-separated string become IMEI, channel and system; the
        // two-field string that follows leaves them as they were.
        communicator.SendMessage("PhoneBaseInformation", "imei,imsi,mac,12,ch,model,android");
        communicator.SendMessage("PhoneBaseInformation", "x,y");
        Assert.Equal(("imei", "ch", "android"), (UICommunicator.Phone_IMEI, UICommunicator.Phone_channelid, UICommunicator.Phone_system));
        // GamePause and GameContinue set Time.timeScale to 0 and back to 1.
        communicator.SendMessage("GamePause");
        Assert.Equal(0, Time.timeScale);
        communicator.SendMessage("GameContinue");
        Assert.Equal(1, Time.timeScale);
    }
}
