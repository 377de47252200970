/*
 * Fills a role detail panel from the shared PlayerScript for the role numbered curPlayer, and
 * handles its deploy and purchase actions. Role numbers start at 1001, so curPlayer - 1001 indexes
 * roleDate and the ownership flags in role; for example, 1003 gives index 2. UpdateShow fetches
 * PlayerScript on first use and must run before the other public methods, which read it without
 * fetching it. After a deploy, a gift purchase or a paid unlock, the panel hides the deploy
 * button's parent once the shown role is owned or active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RoleInfo : MonoBehaviour
{
    [SerializeField]
    public Text roleName;

    [SerializeField]
    public Text date;

    [SerializeField]
    public Text tianFu;

    [SerializeField]
    public Image RoleImage;

    [SerializeField]
    public Image chuzhan;

    [SerializeField]
    public Prompt prompt;

	private PlayerScript playerScript;

	void Start ()
	{
		
	}

    public void UpdateShow()
	{
		if (playerScript == null) {
			playerScript = PlayerScript.GetInstance ();
		}
        roleName.text = playerScript.roleDate[playerScript.curPlayer-1001].name;
        date.text = playerScript.roleDate[playerScript.curPlayer - 1001].roleDes;
        tianFu.text = playerScript.roleDate[playerScript.curPlayer - 1001].tianFuDes;
        UpdateChuZhan();
        UpdateImage();
        UpdateTianFu();       
	}

    private void UpdateTianFu()
    {
        string path = null;
        // Odd role numbers 1001, 1003 and 1005 load one portrait, and even ones load the other.
        switch (playerScript.curPlayer- 1000)
        {
            case 1:
                path = "DouLong/JueSe/zhanshi-3-juese";
                break;
            case 2:
                path = "DouLong/JueSe/zhanshi-2-juese";
                break;

            case 3:
                path = "DouLong/JueSe/zhanshi-3-juese";
                break;
            case 4:
                path = "DouLong/JueSe/zhanshi-2-juese";
                break;

            case 5:
                path = "DouLong/JueSe/zhanshi-3-juese";
                break;
            case 6:
                path = "DouLong/JueSe/zhanshi-2-juese";
                break;
            default:
                break;
        }
        RoleImage.sprite = Resources.Load(path.Trim(), typeof(Sprite)) as Sprite;
    }


    private void UpdateChuZhan()
    {
        // The button's parent is hidden when the shown role is already the saved active role, so
        // only other roles offer the action.
        if (playerScript.saveCurPlayer == playerScript.curPlayer)
        {
            chuzhan.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            chuzhan.transform.parent.gameObject.SetActive(true);
        }       
    }

    private void UpdateImage()
    {
        string path = null;
        if (playerScript.role[playerScript.curPlayer - 1001]) {
            path = "DouLong/JueSe/chuzhan-juese";
        } else {
            path = "DouLong/JueSe/goumaizi-juese";
        }
		chuzhan.sprite = Resources.Load (path.Trim (), typeof(Sprite)) as Sprite;
    }

    public void OnChuZhanButtom()
    {
        Debug.LogError("playerScript.curPlayer="+ playerScript.curPlayer);
        if (playerScript.role[playerScript.curPlayer - 1001])
        {
            playerScript.saveCurPlayer = playerScript.curPlayer;
            playerScript.ChangeCurPlayer(playerScript.curPlayer);
            chuzhan.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // An unowned role from 1002 to 1006 opens the gift offer numbered curPlayer - 1000;
            // 1001 and other numbers do nothing here.
            switch (playerScript.curPlayer)
            {
                case 1002:
					UIManager.Instance.GiftClickSingle (2, delegate(bool flag){
						RoleInfoRefresh();
					});
                    break;
                case 1003:
					UIManager.Instance.GiftClickSingle (3, delegate(bool flag){
						RoleInfoRefresh();
					});
                    break;
                case 1004:
					UIManager.Instance.GiftClickSingle (4, delegate(bool flag){
						RoleInfoRefresh();
					});
                    break;
                case 1005:
					UIManager.Instance.GiftClickSingle (5, delegate(bool flag){
						RoleInfoRefresh();
					});
                    break;
                case 1006:
					UIManager.Instance.GiftClickSingle (6, delegate(bool flag){
						RoleInfoRefresh();
					});
                    break;
                default:
                    break;
            }
        }

    }

    public void RoleInfoRefresh()
    {
        // The gift callback's flag is not read; ownership is checked again instead, so the panel
        // only changes if the purchase actually unlocked the role.
        if (playerScript.role[playerScript.curPlayer - 1001])
        {
			RoleInit.Instance.SetButtonHide ();
            chuzhan.transform.parent.gameObject.SetActive(false);
		}
    }

	public void GouMaiTaozhuang(int price)
	{
		// When UseMoney reports failure, nothing is unlocked or changed.
		if (!playerScript.UseMoney(2, price)) {
			return;
		}
		playerScript.JieSuo(1, playerScript.curPlayer - 1001);
		playerScript.ChangeCurPlayer(playerScript.curPlayer);
		// Setting saveCurPlayer before UpdateChuZhan makes it hide the button, and UpdateImage
		// then shows the owned sprite.
		playerScript.saveCurPlayer = playerScript.curPlayer;
		UpdateChuZhan ();
		UpdateImage ();
	}

}
