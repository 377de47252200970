/*
 * Base for JSON payloads exchanged with the server, converted with Unity's JsonUtility. The
 * subclasses are a response carrying an image URL, a response carrying a result code, and a
 * request body. The request body's fields start from the phone details held in UICommunicator's
 * static fields.
 */
using System;
using UnityEngine;

/// <summary>
/// 网络数据的基类：json和对象互转
/// </summary>
public class HttpDataBase
{
    /// <summary>
    /// json不对时返回null
    /// </summary>
    public static T RawJsonToObject<T>(string json) where T : HttpDataBase
    {
        try
        {
            return JsonUtility.FromJson<T>(json);
        }
        catch (Exception)
        {
            // Any parse exception becomes null, so callers must check for null.
            return null;
        }
    }

    public string ToJson()
    {
        // Serializes the public fields of the object's actual subclass.
        return JsonUtility.ToJson(this);
    }
}

/// <summary>
/// 二维码的返回
/// </summary>
public class CodeData : HttpDataBase
{
    public string imgUrl;
}

/// <summary>
/// 公众号检测的返回：1001、1002、1003为已关注
/// </summary>
public class OfficialData : HttpDataBase
{
    public int Result;
}

/// <summary>
/// 发给服务器的手机信息 (SDK通过UICommunicator.PhoneBaseInformation传来)
/// </summary>
public class UserData : HttpDataBase
{
    /// <summary>
    /// These statics are read when each UserData is constructed, so an instance made before the SDK
    /// reports the values holds whatever the fields held then.
    /// </summary>
    public string imei = UICommunicator.Phone_IMEI;
    public string imsi = UICommunicator.Phone_IMSI;
    public string mac = UICommunicator.Phone_MAC;
    public string versionCode = UICommunicator.Phone_versionCode;
    public string channelld = UICommunicator.Phone_channelid;
    public string model = UICommunicator.Phone_model;
    public string system = UICommunicator.Phone_system;
    //是否已领取礼包：1已领取
    public int isGain = 0;
}
