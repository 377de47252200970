/*
 * Lazily created singleton that builds the car UI when the system initializes. It instantiates the
 * CarUIPanel root, clones each panel prefab under it with a fixed child name, and keeps the root
 * across scene loads. Later calls find a panel again by those names, call Create on it and fill it
 * before Show. PackageFilter narrows gift id lists by gift type, level state and SystemCaller
 * switches. Pressing Escape quits through SystemCaller.
 */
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
			// The lock keeps two threads from both creating an instance on first access.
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
		GameObject uiRoot = UnityEngine.Object.Instantiate(resGameObject.pPrefab);
		// The root must keep the name CarUIPanel, and each panel its given name, because the panel
		// lookups below find them through GameObject.Find and Transform.Find.
		uiRoot.name = "CarUIPanel";
		uiRoot.transform.localPosition = Vector3.zero;
		uiRoot.transform.localRotation = Quaternion.identity;
		uiRoot.transform.localScale = Vector3.one;
		resGameObject.Destroy();
		CreateUIPanel(uiRoot, "DouLongCar/UISetPanel", "UISetPanel");
		CreateUIPanel(uiRoot, "DouLongCar/UIComplaintsPanel", "UIComplaintsPanel");
		CreateUIPanel(uiRoot, "DouLongCar/UIPausePanel", "UIPausePanel");
		CreateUIPanel(uiRoot, "DouLongCar/UIAboutPanel", "UIAboutPanel");
		CreateUIPanel(uiRoot, "DouLongCar/UIShopPanel", "UIShopPanel");
		CreateUIPanel(uiRoot, "DouLongCar/PaiMingPanel", "PaiMingPanel");
		CreateUIPanel(uiRoot, "DouLongCar/UIGiftPanel", "UIGiftPanel");
		CreateUIPanel(uiRoot, "DouLongCar/UILoadingPanel", "UILoadingPanel");
		CreateUIPanel(uiRoot, "Prefabs/UI/NewUIPanel/XCOfficialPanel/XCOfficialPanel", "XCOfficialPanel");
		CreateUIPanel(uiRoot, "Prefabs/UI/NewUIPanel/UipBlock/UipBlock", "UipBlock");
		CreateUIPanel(uiRoot, "DouLongCar/UITipPanel", "UITipPanel");
		UnityEngine.Object.DontDestroyOnLoad(uiRoot);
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
		// A failed load logs and skips only this panel; the remaining panels are still built.
		if (resGameObject == null)
		{
			Debug.LogError("22");
			return;
		}
		GameObject panel = UnityEngine.Object.Instantiate(resGameObject.pPrefab);
		resGameObject.Destroy();
		if (null == panel)
		{
			return;
		}
		panel.name = uiName;
		// Passing false keeps the prefab's local values, which are then reset so the panel sits
		// exactly on its parent.
		panel.transform.SetParent(goParent.transform, false);
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localRotation = Quaternion.identity;
		panel.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Same as GetUIManagerPanel. GameObject.Find returns only active objects, so an inactive or
	/// missing root, or an unknown child name, ends in a NullReferenceException. Create runs on
	/// every call.
	/// </summary>
	public T CreateUIManagerPanel<T>(string namePanel) where T : CarUIBase
	{
		GameObject uiRoot = GameObject.Find("CarUIPanel");
		T panel = uiRoot.transform.Find(namePanel).GetComponent<T>();
		panel.pPageName = typeof(T).ToString();
		panel.Create();
		return panel;
	}

	public T GetUIManagerPanel<T>(string namePanel) where T : CarUIBase
	{
		GameObject uiRoot = GameObject.Find("CarUIPanel");
		T panel = uiRoot.transform.Find(namePanel).GetComponent<T>();
		panel.pPageName = typeof(T).ToString();
		panel.Create();
		return panel;
	}

	/// <summary>
	/// Data is set before the callbacks and Show. With all defaults, it shows a confirm-cancel tip
	/// reading 'Tip' with no callbacks.
	/// </summary>
	public void ShowTip(TipPanel.VoidDelegate Confirm = null, TipPanel.VoidDelegate Cancel = null, TipType tipType = TipType.ConfirmCancle, string TipString = "Tip")
	{
		TipPanel tipPanel = GetUIManagerPanel<TipPanel>("UITipPanel");
		tipPanel.Setdata(tipType, TipString);
		tipPanel.OnTipCancel = Cancel;
		tipPanel.OnTipConfirm = Confirm;
		tipPanel.Show();
	}

	public void GiftClickSingle(int index, Action<bool> _sAction = null)
	{
		OpenLibao giftPanel = GetUIManagerPanel<OpenLibao>("UIGiftPanel");
		giftPanel.Setdata(index, _sAction);
		giftPanel.Show();
	}

	public void GiftClick(int index)
	{
		OpenLibao giftPanel = GetUIManagerPanel<OpenLibao>("UIGiftPanel");
		giftPanel.Setdata(index, null);
		giftPanel.Show();
	}

	public void GiftClickList(List<int> index, Action<bool> _sAction = null, int _ingame = 0)
	{
		List<int> list = PackageFilter(index, 0, _ingame);
		// When the filter leaves nothing, no panel opens, and _sAction, if given, receives true at
		// once.
		if (list.Count > 0)
		{
			OpenLibao giftPanel = GetUIManagerPanel<OpenLibao>("UIGiftPanel");
			if (null != giftPanel)
			{
				giftPanel.Setdata(list, _sAction);
				giftPanel.Show();
			}
		}
		else if (_sAction != null)
		{
			_sAction(true);
		}
	}

	/// <summary>
	/// Keeps ids in input order and skips 0. 'Late' means chooseGuanka &gt;= 3, or chooseGuanka 2
	/// with isVictory_flag set; 'early' covers the rest, so exactly one test applies. Types below 4
	/// are dropped when late if DropB_Function() is 0, and when early if DropA_Function() is 0 with
	/// _ingame 0 or DropE_Function() is 0 with _ingame 1. Type 4 is dropped when
	/// DropFree_Function() is 0, or when early with _ingame 1 and DropE_Function() 0. Types above 4
	/// never pass.
	/// </summary>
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
					// Example: chooseGuanka 2 without victory and _ingame 0 counts as early, so a
					// type 1 gift survives only if DropA_Function() is nonzero.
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

	/// <summary>
	/// Returns true whenever _index is below the count. Only the upper bound is compared, so
	/// negative values also give true.
	/// </summary>
	public bool ListGet(List<int> _list, int _index)
	{
		if (_index >= _list.Count)
		{
			return false;
		}
		return true;
	}
}
