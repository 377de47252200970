/*
 * Receives single-string messages and routes them into game systems. Billing results go to
 * PurchaseManager, and 'id:count' gift strings are checked against a fixed id list and then
 * granted through PlayerScript. A comma list fills the static device fields, and URLs are stored
 * on the XCOfficialPanel fetched through UIManager. One instance survives scene loads, and pause
 * and resume only set Time.timeScale.
 */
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
		// The first instance survives scene changes; any later copy destroys its whole GameObject.
		if (instance == null)
		{
			instance = this;
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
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

	/// <summary>
	/// Grants without any check, so a direct caller must pass a valid 'id:count', since int.Parse
	/// throws on anything else. A single pair is granted.
	/// </summary>
	public void ActionPackageSendCoods(string str)
	{
		string[] parts = str.Split(':');
		Dictionary<int, int> goods = new Dictionary<int, int>();
		goods.Add(int.Parse(parts[0]), int.Parse(parts[1]));
		PlayerScript playerScript = PlayerScript.GetInstance();
		foreach (KeyValuePair<int, int> item in goods)
		{
			playerScript.AddItem(item.Key, item.Value);
		}
	}

	/// <summary>
	/// int.Parse throws on null, empty or non-integer text, so any exception means false.
	/// Surrounding spaces and a leading sign still pass.
	/// </summary>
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

	/// <summary>
	/// Input needs exactly two numeric parts and a listed id. For example, '1001:5' grants five of
	/// item 1001, while '7:5' or '1:2:3' is ignored.
	/// </summary>
	private bool isGiftUseful(string str)
	{
		string[] parts = str.Split(':');
		if (parts == null || parts.Length != 2 || !isNumeric(parts[0]) || !isNumeric(parts[1]))
		{
			return false;
		}
		switch (int.Parse(parts[0]))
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
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// The argument is ignored; every call sets the flag to 1.
	/// </summary>
	public void SetBuyInfo_Start(string str)
	{
		SingletonNoMono<SystemCaller>.Instance.SetBuyInfo_Use = 1;
	}

	/// <summary>
	/// Stores each of the first five characters in its own field. Shorter input leaves the rest
	/// empty: 'ab' sets First to 'a' and Second to 'b'. Characters past the fifth are dropped.
	/// </summary>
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
		XCOfficialPanel officialPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (officialPanel != null)
		{
			officialPanel.OpenWebSite();
		}
	}

	public void PhoneBaseInformation(string str)
	{
		// Only a list of exactly seven parts is taken; any other count leaves every field with its
		// old value. A comma inside a value changes the count.
		string[] parts = str.Split(',');
		if (parts.Length == 7)
		{
			Phone_IMEI = parts[0];
			Phone_IMSI = parts[1];
			Phone_MAC = parts[2];
			Phone_versionCode = parts[3];
			Phone_channelid = parts[4];
			Phone_model = parts[5];
			Phone_system = parts[6];
		}
	}

	public void LINKURL(string url)
	{
		XCOfficialPanel officialPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (officialPanel != null)
		{
			officialPanel.TEST_URL = url;
		}
	}

	public void CODEURL(string url)
	{
		XCOfficialPanel officialPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (officialPanel != null)
		{
			officialPanel.CODE_URL = url;
		}
	}

	public void CHECKURL(string url)
	{
		XCOfficialPanel officialPanel = UIManager.Instance.GetUIManagerPanel<XCOfficialPanel>("XCOfficialPanel");
		if (officialPanel != null)
		{
			officialPanel.CHECK_URL = url;
		}
	}

	public void GamePause()
	{
		// A timeScale of zero halts time-scaled updates. GameContinue restores 1 regardless of any
		// earlier scale.
		Time.timeScale = 0f;
	}

	public void GameContinue()
	{
		Time.timeScale = 1f;
	}
}
