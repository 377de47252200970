/*
 * Shows the stats, upgrade cost and deploy or buy state of the car numbered playerScript.curCar,
 * read from the PlayerScript singleton, where car id 1001 maps to slot 0 of carDate, saveCarDate
 * and car. UpdateShow has to run first, because it fetches playerScript, which the other handlers
 * then use without checking for null. It also fills useGold, which OnUpLvButtom spends. Buying a
 * car and the one-step max level both go through prompt.SetInfo with a price. GouMaiTaozhuang and
 * ChengGongUpLv take a price and spend it with UseMoney(2, …), and do nothing if that fails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarInfo : MonoBehaviour
{
	public Text carName;
	public Text scoend;
	public Text carLv;
	public Image zuiGaoSuDuFill;
	public Text suDu;
	public Image nextFill;
	public Image xianzaiFill;
	public Text s;
	public Text gold;
	public Image chuzhan;
	PlayerScript playerScript;
	int carShowLv;

	public GameObject[] xinshou11;
	public GameObject[] xinshou12;
	
	void Start(){
	}
	
	public void UpdateShow(){
		if(playerScript == null){
			playerScript = PlayerScript.GetInstance();
		}
		// Maps the car id to a slot: curCar 1003 reads slot 2.
		carShowLv = playerScript.saveCarDate[playerScript.curCar - 1001].lv;
		carLv.text = carShowLv.ToString();
		carName.text = playerScript.carDate[playerScript.curCar - 1001].name;

		// Top speed is the base startSpeed plus the saved addSpeed. For example, 40 + 10 against a
		// maxSpeed of 100 gives a fill of 0.5.
		float zuiGaoCarSpeed = playerScript.carDate[playerScript.curCar - 1001].startSpeed + playerScript.saveCarDate[playerScript.curCar - 1001].addSpeed;
		suDu.text = zuiGaoCarSpeed.ToString();
		zuiGaoSuDuFill.fillAmount = zuiGaoCarSpeed / playerScript.carDate[playerScript.curCar - 1001].maxSpeed;
		float carTime = playerScript.carDate[playerScript.curCar - 1001].startTime + playerScript.saveCarDate[playerScript.curCar - 1001].addTime;
		float carNextTime = 0;
		// Level 2, speed 50 and time 3 give 200 + 500 + 240 = 940.
		scoend.text = (carShowLv * 100 + zuiGaoCarSpeed * 10 + carTime * 80).ToString();
		// Searches carLvDate for the row with this car's id and the current level + 1, and uses
		// that row's addTime on top of startTime. At level 5, or with no matching row, carNextTime
		// stays 0 and nextFill shows empty.
		if(playerScript.saveCarDate[playerScript.curCar - 1001].lv < 5){
			for(int i = 0; i < playerScript.carLvDate.Length; i++){
				if(int.Parse(playerScript.carLvDate[i].id) == playerScript.curCar && playerScript.saveCarDate[playerScript.curCar - 1001].lv + 1 == playerScript.carLvDate[i].lv){
					carNextTime = playerScript.carDate[playerScript.curCar - 1001].startTime + playerScript.carLvDate[i].addTime;
					break;
				}
			}
		}
		s.text = carTime.ToString();
		nextFill.fillAmount = carNextTime / playerScript.carDate[playerScript.curCar - 1001].maxTime;
		xianzaiFill.fillAmount = carTime / playerScript.carDate[playerScript.curCar - 1001].maxTime;
		UpdateMoney();

		UpdateChuZhan();
		UpdateImage();
	}

	void UpdateChuZhan(){
		// Hides the deploy button's parent when the shown car is already the saved, deployed one.
		if (playerScript.saveCurCar == playerScript.curCar) {
			chuzhan.transform.parent.gameObject.SetActive (false);
		} else {
			chuzhan.transform.parent.gameObject.SetActive (true);
		}
	}

	void UpdateImage(){
		string picName = null;
		if(playerScript.car[playerScript.curCar - 1001]){
			picName = "DouLong/JueSe/chuzhan-juese";
		}
		else{
			picName = "DouLong/JueSe/goumaizi-juese";
		}
		chuzhan.sprite = Resources.Load (picName.Trim(), typeof(Sprite)) as Sprite;
	}
	
	/// <summary>
	/// Cost of the next level, written only by UpdateMoney and spent by OnUpLvButtom.
	/// </summary>
	int useGold;
	void UpdateMoney(){
		// The gold cost panel is shown only for the deployed car below level 5.
		if(playerScript.saveCarDate[playerScript.curCar - 1001].lv < 5 && playerScript.curCar == playerScript.saveCurCar){
			for(int i = 0; i < playerScript.carLvDate.Length; i++){
				if(int.Parse(playerScript.carLvDate[i].id) == playerScript.curCar && 
				   playerScript.saveCarDate[playerScript.curCar - 1001].lv + 1 == playerScript.carLvDate[i].lv){
					this.gold.transform.parent.parent.gameObject.SetActive(true);
					useGold = playerScript.carLvDate[i].gold;
					gold.text = useGold.ToString();
					break;
				}
			}
		} else {
			this.gold.transform.parent.parent.gameObject.SetActive(false);
		}
	}
	
	public Prompt prompt;
	public void OnChuZhanButtom(){
		// An owned car becomes both current and saved. Otherwise the price comes from the last
		// taozhuangInfo entry with this id, or 0 if none matches.
		if (playerScript.car [playerScript.curCar - 1001]) {
			playerScript.saveCurCar = playerScript.curCar;
			playerScript.ChangeCurCar (playerScript.curCar);

			UpdateChuZhan ();
			UpdateMoney ();
		} else {
			int price = 0;
			for(int i = 0; i < playerScript.taozhuangInfo.Length; i++){
				if(playerScript.curCar == playerScript.taozhuangInfo[i].id){
					price = playerScript.taozhuangInfo[i].carPrice;
				}
			} 
			prompt.SetInfo ("是否花费" + price + "钻石进行购买车辆？", price , 2, 0);
		}
	}

	public void GouMaiTaozhuang(int price){
		if (!playerScript.UseMoney (2, price)) {
			return;
		}
		// Unlocks the car, then makes it current and deployed, and refreshes the button, sprite
		// and cost.
		playerScript.JieSuo(2,playerScript.curCar - 1001);
		playerScript.ChangeCurCar (playerScript.curCar);
		playerScript.saveCurCar = playerScript.curCar;
		UpdateChuZhan();
		UpdateImage();
		UpdateMoney();
	}
	
	public void OnUpLvButtom(){
			// A car already at level 5, or too little gold, opens gift panel 9 instead of upgrading;
			// the level is checked first, so a maxed car costs nothing.
			if (carShowLv >= 5 || !playerScript.UseMoney (1, useGold)) {
				UIManager.Instance.GiftClick(9);
				return;
			}
			// Reloads saved data before raising the level by 1 and saves right after. UpdateShow
			// then reads the new level and the next cost.
			playerScript.DateLoad ();
			playerScript.CarUpLv (playerScript.curCar, 1);
			playerScript.DateSave ();
			this.transform.parent.GetComponent<UpdateDate> ().MoneyInit ();	
			UpdateShow();
			// At xinshou_key 11 the key moves to 12, the xinshou11 objects are hidden and the
			// xinshou12 objects are shown.
			if(playerScript.xinshou_key == 11){
				playerScript.SetXinShouKey(12);
				for(int i = 0; i < xinshou11.Length; i++){
					xinshou11[i].SetActive(false);
				}
				for(int i = 0; i < xinshou12.Length; i++){
					xinshou12[i].SetActive(true);
				}
			}
	}
	
	public void OnUpMaxLvButtom(){
		if(carShowLv >= 5){
			TipPanel tip = UIManager.Instance.GetUIManagerPanel<TipPanel> ("UITipPanel");
			tip.Setdata (TipType.Confirm,"已经满级了！");
			tip.Show ();
			return;
		}
		// Below level 5 this asks for a fixed price of 300 with type 4.
		prompt.SetInfo ("是否花费300钻石进行一键满级？", 300, 4, 0);
	}
	public void ChengGongUpLv(int price){
		if (!playerScript.UseMoney (2, price)) {
			return;
		}
		playerScript.DateLoad ();
		// Raises the level by 5 between a load and a save.
		playerScript.CarUpLv (playerScript.curCar, 5);
		playerScript.DateSave ();
		this.transform.parent.GetComponent<UpdateDate> ().MoneyInit ();	
		UpdateShow ();
	}
}
