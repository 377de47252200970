using System;
using System.Collections.Generic;
using UGUI;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : SystemBase
{
	private static object mLock = new object();

	private static UIManager mInstance;

	private List<CarUIBase> mUIList = new List<CarUIBase>();

	public static UIManager Instance
	{
		get
		{
			lock (mLock)
			{
				if (mInstance == null)
				{
					mInstance = new UIManager();
				}
				return mInstance;
			}
		}
	}

	protected override void OnSystemInit()
	{
		base.OnSystemInit();
		ResGameObject resGameObject = ObjectLoader.LoadGameObject("DouLongCar/CarUIPanel", true);
		GameObject gameObject = UnityEngine.Object.Instantiate(resGameObject.pPrefab);
		gameObject.name = "CarUIPanel";
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
		resGameObject.Destroy();
		CreateUIPanel(gameObject, "DouLongCar/UISetPanel", "UISetPanel");
		CreateUIPanel(gameObject, "DouLongCar/UIComplaintsPanel", "UIComplaintsPanel");
		CreateUIPanel(gameObject, "DouLongCar/UIPausePanel", "UIPausePanel");
		CreateUIPanel(gameObject, "DouLongCar/UIAboutPanel", "UIAboutPanel");
		CreateUIPanel(gameObject, "DouLongCar/UIShopPanel", "UIShopPanel");
		CreateUIPanel(gameObject, "DouLongCar/PaiMingPanel", "PaiMingPanel");
		CreateUIPanel(gameObject, "DouLongCar/UIGiftPanel", "UIGiftPanel");
		CreateUIPanel(gameObject, "DouLongCar/UILoadingPanel", "UILoadingPanel");
		CreateUIPanel(gameObject, "Prefabs/UI/NewUIPanel/XCOfficialPanel/XCOfficialPanel", "XCOfficialPanel");
		CreateUIPanel(gameObject, "Prefabs/UI/NewUIPanel/UipBlock/UipBlock", "UipBlock");
		CreateUIPanel(gameObject, "DouLongCar/UITipPanel", "UITipPanel");
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
	}

	protected override void OnSystemDestroy()
	{
		base.OnSystemDestroy();
		mUIList.Clear();
	}

	protected override void OnUpdate(float deltaTime)
	{
		base.OnUpdate(deltaTime);
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SingletonNoMono<SystemCaller>.Instance.QuitGame();
		}
	}

	private void CreateUIPanel(GameObject goParent, string uiNamePath, string uiName)
	{
		ResGameObject resGameObject = ObjectLoader.LoadGameObject(uiNamePath, true);
		if (resGameObject == null)
		{
			Debug.LogError("22");
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(resGameObject.pPrefab);
		resGameObject.Destroy();
		if (null == gameObject)
		{
			return;
		}
		gameObject.name = uiName;
		gameObject.transform.SetParent(goParent.transform, false);
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale = Vector3.one;
	}

	public T CreateUIManagerPanel<T>(string namePanel) where T : CarUIBase
	{
		GameObject gameObject = GameObject.Find("CarUIPanel");
		T component = gameObject.transform.Find(namePanel).GetComponent<T>();
		component.pPageName = typeof(T).ToString();
		component.Create();
		return component;
	}

	public T GetUIManagerPanel<T>(string namePanel) where T : CarUIBase
	{
		GameObject gameObject = GameObject.Find("CarUIPanel");
		T component = gameObject.transform.Find(namePanel).GetComponent<T>();
		component.pPageName = typeof(T).ToString();
		component.Create();
		return component;
	}

	public void ShowTip(TipPanel.VoidDelegate Confirm = null, TipPanel.VoidDelegate Cancel = null, TipType tipType = TipType.ConfirmCancle, string TipString = "Tip")
	{
		TipPanel uIManagerPanel = GetUIManagerPanel<TipPanel>("UITipPanel");
		uIManagerPanel.Setdata(tipType, TipString);
		uIManagerPanel.OnTipCancel = Cancel;
		uIManagerPanel.OnTipConfirm = Confirm;
		uIManagerPanel.Show();
	}

	public void GiftClickSingle(int index, Action<bool> _sAction = null)
	{
		OpenLibao uIManagerPanel = GetUIManagerPanel<OpenLibao>("UIGiftPanel");
		uIManagerPanel.Setdata(index, _sAction);
		uIManagerPanel.Show();
	}

	public void GiftClick(int index)
	{
		OpenLibao uIManagerPanel = GetUIManagerPanel<OpenLibao>("UIGiftPanel");
		uIManagerPanel.Setdata(index, null);
		uIManagerPanel.Show();
	}

	public void GiftClickList(List<int> index, Action<bool> _sAction = null, int _ingame = 0)
	{
		List<int> list = PackageFilter(index, 0, _ingame);
		if (list.Count > 0)
		{
			if (list.Count > 0)
			{
				OpenLibao uIManagerPanel = GetUIManagerPanel<OpenLibao>("UIGiftPanel");
				if (null != uIManagerPanel)
				{
					uIManagerPanel.Setdata(list, _sAction);
					uIManagerPanel.Show();
				}
			}
		}
		else if (_sAction != null)
		{
			_sAction(true);
		}
	}

	public List<int> PackageFilter(List<int> p_filter, int Offset = 0, int _ingame = 0)
	{
		List<int> list = new List<int>();
		foreach (int item in p_filter)
		{
			if (item != 0)
			{
				if (ConfigDataT<GiftData>.dataMap[item].type < 4)
				{
					if ((PlayerScript.GetInstance().chooseGuanka >= 3 || (PlayerScript.GetInstance().isVictory_flag && PlayerScript.GetInstance().chooseGuanka == 2)) && SingletonNoMono<SystemCaller>.Instance.DropB_Function() == 0)
					{
						continue;
					}
					if ((PlayerScript.GetInstance().chooseGuanka < 2 || (!PlayerScript.GetInstance().isVictory_flag && PlayerScript.GetInstance().chooseGuanka == 2)) && ((SingletonNoMono<SystemCaller>.Instance.DropA_Function() == 0 && _ingame == 0) || (SingletonNoMono<SystemCaller>.Instance.DropE_Function() == 0 && _ingame == 1)))
					{
						continue;
					}
					list.Add(item);
				}
				else if (ConfigDataT<GiftData>.dataMap[item].type == 4)
				{
					if (SingletonNoMono<SystemCaller>.Instance.DropFree_Function() == 0)
					{
						continue;
					}
					if ((PlayerScript.GetInstance().chooseGuanka < 2 || (!PlayerScript.GetInstance().isVictory_flag && PlayerScript.GetInstance().chooseGuanka == 2)) && (SingletonNoMono<SystemCaller>.Instance.DropE_Function() == 0 && _ingame == 1))
					{
						continue;
					}
					list.Add(item);
				}
			}
		}
		return list;
	}

	public bool ListGet(List<int> _list, int _index)
	{
		if (_index >= _list.Count)
		{
			return false;
		}
		return true;
	}
}
