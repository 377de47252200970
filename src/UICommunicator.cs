using System;
using System.Collections.Generic;
using UGUI;
using UnityEngine;

public class UICommunicator : MonoBehaviour
{
	public static UICommunicator instance;

	[HideInInspector]
	public string AddCharsFirst = string.Empty;

	[HideInInspector]
	public string AddCharsSecond = string.Empty;

	[HideInInspector]
	public string AddCharsThird = string.Empty;

	[HideInInspector]
	public string AddCharsFourth = string.Empty;

	[HideInInspector]
	public string AddCharsFifth = string.Empty;

	public static string Phone_IMEI;

	public static string Phone_IMSI;

	public static string Phone_MAC;

	public static string Phone_versionCode;

	public static string Phone_channelid;

	public static string Phone_model;

	public static string Phone_system;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void OnBillingFinish(string str)
	{
		PurchaseManager.Instance.ProcessBill(str);
	}

	public void ActivityGift(string str)
	{
		if (isGiftUseful(str))
		{
			ActionPackageSendCoods(str);
		}
	}

	public void ActionPackageSendCoods(string str)
	{
		string[] array = str.Split(':');
		Dictionary<int, int> dictionary = new Dictionary<int, int>();
		dictionary.Add(int.Parse(array[0]), int.Parse(array[1]));
		PlayerScript instance = PlayerScript.GetInstance();
		foreach (KeyValuePair<int, int> item in dictionary)
		{
			instance.AddItem(item.Key, item.Value);
		}
	}

	private bool isNumeric(string s)
	{
		bool result = true;
		try
		{
			int.Parse(s);
		}
		catch
		{
			result = false;
		}
		return result;
	}

	private bool isGiftUseful(string str)
	{
		string[] array = str.Split(':');
		if (array == null || array.Length != 2 || !isNumeric(array[0]) || !isNumeric(array[1]))
		{
			return false;
		}
		bool result = true;
		switch (int.Parse(array[0]))
		{
		case 1:
		case 2:
		case 3:
		case 11:
		case 12:
		case 1001:
		case 1002:
		case 1003:
		case 1004:
		case 1005:
		case 1006:
			return result;
		default:
			result = false;
			return result;
		}
	}

	public void SetBuyInfo_Start(string str)
	{
		SingletonNoMono<SystemCaller>.Instance.SetBuyInfo_Use = 1;
	}

	public void SetAddcharacters(string str)
	{
		AddCharsFifth = ((str.Length >= 5) ? str.Substring(4, 1) : string.Empty);
		AddCharsFourth = ((str.Length >= 4) ? str.Substring(3, 1) : string.Empty);
		AddCharsThird = ((str.Length >= 3) ? str.Substring(2, 1) : string.Empty);
		AddCharsSecond = ((str.Length >= 2) ? str.Substring(1, 1) : string.Empty);
		AddCharsFirst = ((str.Length >= 1) ? str.Substring(0, 1) : string.Empty);
	}

	public void OpenWebSite(string temp)
	{
		XCOfficialPanel uIManagerPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (uIManagerPanel != null)
		{
			uIManagerPanel.OpenWebSite();
		}
	}

	public void PhoneBaseInformation(string str)
	{
		string[] array = str.Split(',');
		if (array.Length == 7)
		{
			Phone_IMEI = array[0];
			Phone_IMSI = array[1];
			Phone_MAC = array[2];
			Phone_versionCode = array[3];
			Phone_channelid = array[4];
			Phone_model = array[5];
			Phone_system = array[6];
		}
	}

	public void LINKURL(string temp)
	{
		XCOfficialPanel uIManagerPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (uIManagerPanel != null)
		{
			uIManagerPanel.TEST_URL = temp;
		}
	}

	public void CODEURL(string temp)
	{
		XCOfficialPanel uIManagerPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (uIManagerPanel != null)
		{
			uIManagerPanel.CODE_URL = temp;
		}
	}

	public void CHECKURL(string temp)
	{
		XCOfficialPanel uIManagerPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (uIManagerPanel != null)
		{
			uIManagerPanel.CHECK_URL = temp;
		}
	}

	public void GamePause()
	{
		Time.timeScale = 0f;
	}

	public void GameContinue()
	{
		Time.timeScale = 1f;
	}
}
