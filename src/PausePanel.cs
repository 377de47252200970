/*
 * Pause overlay. Showing it sets Time.timeScale to 0 and notifies SystemCaller; hiding it sets the
 * scale back to 1 and resumes, so every way out must go through Hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanel : CarUIBase
{
	private CarUIButton CloseGameBtn;
	private CarUIButton BackToGameBtn;
	
	protected override void OnCreate()
	{
		base.OnCreate();
		CloseGameBtn = GetElement<CarUIButton>("Image/CloseGame");
		CloseGameBtn.onBindEventClick(ButtonClick);
		
		BackToGameBtn = GetElement<CarUIButton>("Image/CloseShezhi");
		BackToGameBtn.onBindEventClick(ButtonClick);
	}
	protected override void OnShow()
	{
		base.OnShow();
		Time.timeScale = 0;
		SystemCaller.Instance.PauseGame();
	}
	protected override void OnHide()
	{
		base.OnHide();
		Time.timeScale = 1;
		SystemCaller.Instance.ResumeGame();
		
	}

	/// <summary>
	/// Quitting loads Scene_Main, reports the level as failed, and changes xinshou_key from 3 to 1.
	/// It calls Hide last, which restores the time scale.
	/// </summary>
	private void ButtonClick(GameObject go)
	{
		if (go.name.Equals(CloseGameBtn.name))
		{
			UILoadingPanel _Loading = UIManager.Instance.GetUIManagerPanel<UILoadingPanel>("UILoadingPanel");
			_Loading.SetScene("Scene_Main");
			_Loading.Show();


            SystemCaller.Instance.FailLevel(PlayerScript.GetInstance().chooseGuanka.ToString());

			if(PlayerScript.GetInstance().xinshou_key == 3)//当前处于新手引导关卡
			{
				PlayerScript.GetInstance ().SetXinShouKey (1);		
			}
			Hide();
		}
		else if (go.name.Equals(BackToGameBtn.name))
		{
			SystemCaller.Instance.ResumeGame();
			Hide();
		}
	}
}
