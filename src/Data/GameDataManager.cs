/*
 * Keeps the player's save as a GameData object, stored as JSON in the persistent data folder. Load
 * reads the file and falls back to a fresh GameData when the read returns an empty string. Save
 * writes the current object and then notifies watchers of the player data class with it.
 * GameData's initializers and constructor hold the new-game values.
 */
using System;
using UnityEngine;

/// <summary>
/// 存档：以json保存在persistentDataPath下，没有存档时是新游戏的数值
/// </summary>
public class GameDataManager : MonoBehaviour
{
    public GameData gameData;

    private string SavePath
    {
        get { return Application.persistentDataPath + "/GameData.json"; }
    }

    public void Load()
    {
        string json = FileUtils.LoadFile(SavePath);
        gameData = json == string.Empty ? new GameData() : JsonUtility.FromJson<GameData>(json);
    }

    public void Save()
    {
        FileUtils.SaveText(SavePath, JsonUtility.ToJson(gameData));
        BindingWatcher.Instance.Notify(BindingDataBase.ClassType.PlayerData, gameData);
    }
}

/// <summary>
/// 存档内容，初始值是新游戏的数值
/// </summary>
[Serializable]
public class GameData
{
    public string playerName = null;
    public int gold = 3000;
    public int zuan = 100;
    /// <summary>
    /// Only the first role and the first car start owned.
    /// </summary>
    public bool[] role = new bool[6] { true, false, false, false, false, false };
    public bool[] car = new bool[6] { true, false, false, false, false, false };
    public int curPlayer = 1001;
    public int curCar = 1001;
    /// <summary>
    /// These are arrays of structs, so every element already exists with zero fields and the
    /// constructor can set ids in place.
    /// </summary>
    public SaveCarDate[] saveCarDate = new SaveCarDate[6];
    public SaveTaskDate[] saveTaskDate = new SaveTaskDate[12];
    //第一关开启，其余关卡锁住
    public bool[] guanKaIsSuo = new bool[20];
    public int xinshou_key = 0;
    public float soundVolume = 1f;
    public bool isMute = false;
    public int danqi = 3;
    public int daodan = 3;
    public int hudun = 3;
    public bool[] Libao_xz_key = new bool[6] { true, true, true, true, true, true };
    public bool[] shopForKey = new bool[30];
    public int WeChatGift = 0;
    public int OfficialPanelOut = 1;
    public int InGameCount = 0;

    public GameData()
    {
        guanKaIsSuo[0] = true;
        for (int i = 0; i < saveCarDate.Length; i++)
        {
            // Element i gets car id 1001 + i, so the six entries cover 1001 to 1006.
            saveCarDate[i].id = 1001 + i;
        }
        for (int i = 0; i < saveTaskDate.Length; i++)
        {
            // Tasks get ids 1 to 12 and all start unfinished.
            saveTaskDate[i].id = i + 1;
            saveTaskDate[i].state = 1;
        }
    }
}
