/*
 * Shows the player's gold and zuan counts, keeps them current through a BindingWatcher
 * subscription on player data, and forwards role, car and portrait refreshes to the linked panels.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpdateDate : CarUIBase
{
    [SerializeField]
    public Text gold;

    [SerializeField]
    public Text zuan;

    [SerializeField]
    public RoleInfo roleInfo;

    [SerializeField]
    public CarInfo carInfo;
	private PlayerScript playerScript;

    public Image saiche;

	void Awake () {
	}

	void OnDestroy() {
	}

	void Start () {
		playerScript = PlayerScript.GetInstance ();
		MoneyInit ();
	}

	void OnEnable(){
		// Watching in OnEnable and unwatching in OnDisable keeps InfoRefresh from being called
		// while the object is inactive.
		SingletonNoMono<BindingWatcher>.Instance.Watch(BindingDataBase.ClassType.PlayerData, InfoRefresh);
	}

	void OnDisable() {
		SingletonNoMono<BindingWatcher>.Instance.UnWatch (BindingDataBase.ClassType.PlayerData, InfoRefresh);
	}

	void InfoRefresh(object param) {
		MoneyInit ();
	}

	public void MoneyInit()
	{
		// OnEnable runs before Start, so a player-data change can reach here before Start has
		// fetched PlayerScript.
		if (playerScript == null) {
			playerScript = PlayerScript.GetInstance ();
		}
		gold.text = playerScript.gold.ToString();
		zuan.text = playerScript.zuan.ToString();
	}

    public void UpdateRole()
    {
        roleInfo.UpdateShow();
    }

    public void UpdateCar()
    {
        carInfo.UpdateShow();
    }

    public void OnAddGoldButtom()
    {
		UIManager.Instance.GiftClickSingle (9, null);
    }

    public void OnAddZuanButtom()
	{
		UIManager.Instance.GiftClickSingle (12, null);
    }

    public void UpdateImage(int i)
    {
        string path = null;
        // A value of 1 or 2 picks between the two main images.
        if (i == 1)
        {
            path = "DouLong/JueSe/zhanlong-zhu";
        }else if (i == 2)
        {
            path = "DouLong/JueSe/zhanche-zhu";
        }
        saiche.sprite = Resources.Load(path.Trim(), typeof(Sprite)) as Sprite;
    }


}
