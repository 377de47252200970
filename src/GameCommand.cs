/*
 * Game-wide static helpers. They instantiate prefabs under a parent, strip file extensions, read
 * two eight-byte arrays from a native library, and turn strings into typed values. GetValue asks
 * Get_Type to classify the target System.Type. It then parses scalars directly and Unity structs
 * through StringExtension. Supported dictionaries and lists are split into parts, and GetValue
 * calls itself on each part, filling the collection through reflection. The remaining methods have
 * empty or early-return bodies.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Random = UnityEngine.Random;
/*
 * 
 * 走天下项目 c#工具类
 * 
 * */
public class GameCommand
{
    /// <summary>
    /// Categories returned by Get_Type and switched on in GetValue; type_Other and type_null both
    /// make GetValue return null.
    /// </summary>
    public enum ObjectType
    {
        type_string,     //字符串
        type_int,        //整形                 
        type_float,      //浮点型
        type_bool,      //布尔型
        type_Vector3,      //向量型
        type_Quaternion,      //四元数型
        type_Color,     //颜色
        type_Dictionary,    // 字典里
        type_List,          //列表
        type_null,          //空
        type_Other,         //其它
    }

    //这两个方法是动态库函数，来解密密钥
    [DllImport("key")]
    public static extern int GetIndexKey(int i);

    /// <summary>
    /// Both imports resolve against the native library named key and return one int per index;
    /// callers truncate each result to a byte.
    /// </summary>
    [DllImport("key")]
    public static extern int GetResKey(int i);

    /// <summary>
    /// 将prefab映射到父类型 vParent上面
    /// </summary>
    /// <param name="vPrefabPath"></param>
    /// <param name="vParent"></param>
    /// <returns></returns>
    public static Transform InstantiatePrefab(string vPrefabPath, Transform vParent, bool worldPositionStays = true)
    {
        // Resources.Load takes a path relative to a Resources folder and gives null when nothing
        // matches, so the method returns null instead of throwing.
        GameObject prefab = Resources.Load<GameObject>(vPrefabPath);
        if (prefab == null)
            return null;
        prefab = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        RectTransform rect = prefab.GetComponent <RectTransform>();
        // The second argument keeps world position only for objects without a RectTransform, so UI
        // elements keep their local layout when reparented.
        prefab.transform.SetParent(vParent, (null == rect));
        // The local transform is reset after parenting, so the instance sits at the parent's
        // origin with unit scale and no rotation, whatever the parent's own transform.
        prefab.transform.localPosition = Vector3.zero;
        prefab.transform.localScale = Vector3.one;
        prefab.transform.localRotation = Quaternion.identity;
        return prefab.transform;
    }
    /// <summary>
    /// 返回 filename没有扩展加名的路径字符串
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public static string GetFilePathWithoutExtention(string fileName)
    {
        // Only the last dot counts, even when it sits in a folder name. Example: "ui/panel.prefab"
        // becomes "ui/panel", but "dir.v2/file" becomes "dir".
        int dotIndex = fileName.LastIndexOf('.');
        if (dotIndex < 0)
            return fileName;
        return fileName.Substring(0, dotIndex);
    }

    //密码本子
    static List<byte> Nums = new List<byte>();
	/// <summary>
	/// Refills the shared static list with eight values and returns a copied array; the Clear keeps
	/// repeated calls from growing the list.
	/// </summary>
	public static byte[] GetIndexNumber()
	{
		Nums.Clear ();
		for (int i = 0; i < 8; i++) 
		{
			int num = GetIndexKey (i);
			// The cast keeps only the low eight bits of each returned int.
			Nums.Add ((byte)num);
		}
		return Nums.ToArray ();
	}
	 
	/// <summary>
	/// Same loop as GetIndexNumber but with GetResKey and a local list, so no state is shared
	/// between calls.
	/// </summary>
	public static byte[] GetResNumber()
	{
		List<byte> m_Nums = new List<byte> ();
		for (int i = 0; i < 8; i++) 
		{
			int num = GetResKey (i);
			m_Nums.Add ((byte)num);
		}
		return m_Nums.ToArray ();
	}

    /// <summary>
    /// 根据不同的类型返回对应的值，用于解析抽象数据 的值
    /// </summary>
    /// <param name="value"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static object GetValue( string value, System.Type type)
    {
        Vector3 vec;
        Quaternion qua;
        Color color;
        object retValue = null;
        // The classification drives the parse; int.Parse and float.Parse throw on malformed text
        // and read numbers using the current culture.
        switch( Get_Type( type))
        {
            case ObjectType.type_string:
                retValue = value;
                break;
            case ObjectType.type_int:
                retValue = int.Parse( value);
                break;
            case ObjectType.type_float:
                retValue = float.Parse( value);
                break;
            case ObjectType.type_bool:
                // Convert.ToBoolean accepts only "true" or "false" in any letter case, so text
                // such as "1" throws.
                retValue = System.Convert.ToBoolean( value);
                break;
            case ObjectType.type_Vector3:
                StringExtension.ParseVector3( value, out vec);
                retValue = vec;
                break;
            case ObjectType.type_Quaternion:
                StringExtension.ParseQuaternion( value, out qua);
                retValue = qua;
                break;
            case ObjectType.type_Color:
                StringExtension.ParseColor( value, out color);
                retValue = color;
                break;
            case ObjectType.type_Dictionary:
            {
                // The generic arguments give the key and value types, and each part of the split
                // string is converted by a recursive GetValue call. ParseMap is given ':' and '|'
                // as its separators.
                System.Type[] tTypes = type.GetGenericArguments();
                Dictionary<string, string> strMap = StringExtension.ParseMap( value, ':', '|');
                // The parameterless constructor and Add are found by reflection, so one path
                // serves every dictionary type Get_Type admits. A duplicate key makes Add throw,
                // and the exception surfaces through Invoke.
                object tempObj = type.GetConstructor( System.Type.EmptyTypes).Invoke( null);
                foreach( KeyValuePair<string, string> iter in strMap)
                    type.GetMethod( "Add").Invoke( tempObj, new object[] { GetValue( iter.Key, tTypes[0]), GetValue( iter.Value, tTypes[1])});
                retValue = tempObj;
                break;
            }
            case ObjectType.type_List:
            {
                System.Type tType = type.GetGenericArguments()[0];
                // ParseList is given '*' as its separator, and each element is converted by a
                // recursive GetValue call with the list's element type.
                List<string> strList = StringExtension.ParseList( value, '*');
                object tempObj = type.GetConstructor( System.Type.EmptyTypes).Invoke( null);
                foreach( string tValue in strList)
                    type.GetMethod( "Add").Invoke( tempObj, new object[] { GetValue( tValue, tType)});
                retValue = tempObj;
                break;
            }
            case ObjectType.type_null:
                retValue = null;
                break;
            case ObjectType.type_Other:
                break;
        }
        return retValue;
    }

    /// <summary>
    /// Uses exact type comparisons only. Other generic combinations, such as List&lt;bool&gt; or
    /// Dictionary&lt;int,bool&gt;, and any other type fall to type_Other. A null type reaches its
    /// check only after every comparison has failed.
    /// </summary>
    public static ObjectType Get_Type( System.Type type)
    {
        ObjectType tType = ObjectType.type_Other;
        if(type == typeof( string))
            return ObjectType.type_string;
        else if( type == typeof( int))
            return ObjectType.type_int;
        else if( type == typeof( float))
            return ObjectType.type_float;
        else if( type == typeof( bool))
            return ObjectType.type_bool;
        else if( type == typeof( Vector3))
            return ObjectType.type_Vector3;
        else if( type == typeof( Quaternion))
            return ObjectType.type_Quaternion;
        else if( type == typeof( Color))
            return ObjectType.type_Color;
        else if( type == typeof(Dictionary<int,int>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<int,float>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<int,string>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<float,int>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<float,float>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<float,string>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<string,int>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<string,float>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(Dictionary<string,string>))
            return ObjectType.type_Dictionary;
        else if( type == typeof(List<int>))
            return ObjectType.type_List;
        else if( type == typeof(List<float>))
            return ObjectType.type_List;
        else if( type == typeof(List<string>))
            return ObjectType.type_List;
        else if(type == null)
            return ObjectType.type_null;
        return tType;
    }

    /// <summary>
    /// 根据怪物的Id生成 Value数据
    /// </summary>
    /// <param name="id"></param>
	public static void AddValueByMonsterID(int id)
	{
        // An id of zero exits early; no other work is done in either case.
        if (id == 0)
            return;
	}
    /// <summary>
    /// 添加价值数据根据道具id
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="flyid">飞行方向的id</param>
	public static void AddValueByPropID(int itemId, int flyid = 0)
	{
    }

    /// <summary>
    /// These bodies are empty, so calling them has no effect.
    /// </summary>
    public static void GetGameGlobalData()
    {
    }

    public static void GetDLGameGlobalData()
    {
    }

    public static void PlayBuyInfoVoice(int OnshowRoleID)
    {
    }

    public static void StopBuyInforVoice()
    {
    }
}
